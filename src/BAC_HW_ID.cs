namespace CytaDor
{
    /// <summary>
    /// Hardware id codes; S7 is the default in SpecialXDeviceConfigParam.
    /// </summary>
    public class BAC_HW_ID
    {
        public const byte S7 = 0;
        public const byte BAC_V5 = 1;
        public const byte S8 = 2;
        public const byte S9 = 3;
        /// <summary>
        /// The source gives no code for these; they follow S9, so that no two hardware types read
        /// the same from Bac.HardwareType.
        /// </summary>
        public const byte GarraTix = 4;
        public const byte ALP1 = 5;
        public const byte ALP1TW = 6;
        public const byte ALP2TW = 7;
    }
}
