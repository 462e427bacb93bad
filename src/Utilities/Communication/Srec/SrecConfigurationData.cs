namespace CytaDor.Utilities.Communication.Srec
{
    /// <summary>
    /// The configuration header of an S-record software file: the data record found at
    /// ConfigurationAddress, read by SrecParsedData.ReadConfigurationLine, plus the file it came
    /// from.
    /// </summary>
    public class SrecConfigurationData
    {
        public SrecConfigurationData(int configurationAddress)
        {
            ConfigurationAddress = configurationAddress;
        }

        public int ConfigurationAddress { get; set; }
        public string FileName { get; set; }

        public byte HeaderVersion { get; set; }
        public byte HardwareType { get; set; }

        public byte HardwareRevisionCompatibilityDevelopment { get; set; }
        public byte HardwareRevisionCompatibilityMinor { get; set; }
        public byte HardwareRevisionCompatibilityMajor { get; set; }

        public byte SoftwareVersionDevelopment { get; set; }
        public byte SoftwareVersionMinor { get; set; }
        public byte SoftwareVersionMajor { get; set; }

        /// <summary>
        /// Least significant part first: development, minor, major.
        /// </summary>
        public byte[] GetHardwareRevisionArrayLittleEndian()
        {
            return new byte[] { HardwareRevisionCompatibilityDevelopment, HardwareRevisionCompatibilityMinor, HardwareRevisionCompatibilityMajor };
        }

        /// <summary>
        /// Least significant part first: development, minor, major.
        /// </summary>
        public byte[] GetSoftwareVersionArrayLittleEndian()
        {
            return new byte[] { SoftwareVersionDevelopment, SoftwareVersionMinor, SoftwareVersionMajor };
        }
    }
}
