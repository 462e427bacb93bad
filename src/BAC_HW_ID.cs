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
        /// Second names for the same hardware-profile byte, in the order the code lists them: a BAC
        /// reports only 0-3 (Bac.cs), so these take those codes.
        /// </summary>
        public const byte GarraTix = 0;
        public const byte ALP1 = 1;
        public const byte ALP1TW = 2;
        public const byte ALP2TW = 3;
    }
}
