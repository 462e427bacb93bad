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
    }
}
