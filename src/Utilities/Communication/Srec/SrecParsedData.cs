using System.Globalization;

namespace CytaDor.Utilities.Communication.Srec
{
    /// <summary>
    /// Parser for Motorola S-Record (.srec) firmware files.
    /// </summary>
    public abstract class SrecParsedData : ParsedData
    {
        /// <summary>
        /// Each concrete parser supplies its own checksum routine; this base class never calls it
        /// itself.
        /// </summary>
        protected abstract void CalculateCRC();

        /// <summary>
        /// The configuration address is handed to the base class, which decides which line is
        /// treated as the configuration line.
        /// </summary>
        public SrecParsedData(string fileName, int configurationAddress)
            : base(fileName, configurationAddress)
        {
            // The estimate counts two extra packages beyond the nine actually sent, so progress
            // reporting stays close to complete when the file is also opened by the DDU.
            _estimatedConfigurationPackages = 11;   // The actually number of configuration packages is 9 - however, we add 2 to cover the case where the DDU has to open the SREC file also (e.g. Discovery progress is slightly lower otherwise).
        }

        #region ReadConfigurationLine

        /// <summary>
        /// Read a line of type 3 from the srec-file and save the values in ConfigurationData 
        /// </summary>
        /// <param name="hexLine">A line of type 3 sent as a parameter</param>
        protected override bool ReadConfigurationLine(SrecHexFileLine hexLine)
        {
            // Any parse failure, including a data field too short for Substring, is logged and
            // turned into false rather than thrown.
            try
            {
                bool success = false;

                //Check Configuration file version number
                ConfigurationData.HeaderVersion = byte.Parse(hexLine.Data.Substring(0, 2), NumberStyles.AllowHexSpecifier);
                // The first hex byte of the data field selects the layout of the rest of the line,
                // so it must be parsed before any other field.
                switch (ConfigurationData.HeaderVersion)
                {
                    // Versions 1 and 2 share one layout; an unknown version leaves success false
                    // so the caller sees a failed read.
                    case 1:
                    case 2:
                        success = ReadConfigurationLineVersion1(hexLine);
                        break;
                    case 3:
                        success = ReadConfigurationLineVersion3(hexLine);
                        break;
                    default:
                        logger.Error("Error parsing Configuration Line from Srec file; Version not supported");
                        break;
                }

                return success;
            }
            catch (System.Exception e)
            {
                logger.Error("Error parsing Configuration Line from srec file");
                logger.Error(e);
                return false;
            }
        }


        /// <summary>
        /// Read a line of type 3 from the srec-file and save the values in ConfigurationData 
        /// Note. Used for HeaderVersion = 1 and 2
        /// </summary>
        /// <param name="hexLine">A line of type 3 sent as a parameter</param>
        private bool ReadConfigurationLineVersion1(SrecHexFileLine hexLine)
        {
            try
            {
                // Version 1/2 layout: byte 1 is hardware type, byte 2 is hardware minor, bytes 3
                // to 5 are software development, minor and major.
                ConfigurationData.HardwareType = byte.Parse(hexLine.Data.Substring(2, 2), NumberStyles.AllowHexSpecifier);

                // This layout carries only a minor hardware compatibility value, so development
                // and major are forced to zero to avoid stale values from an earlier parse.
                ConfigurationData.HardwareRevisionCompatibilityDevelopment = 0x00;
                ConfigurationData.HardwareRevisionCompatibilityMinor = byte.Parse(hexLine.Data.Substring(4, 2), NumberStyles.AllowHexSpecifier);
                ConfigurationData.HardwareRevisionCompatibilityMajor = 0x00;

                // Software version bytes sit at hex offsets 6, 8 and 10, two characters each; for
                // example "0102030A0B0C" gives development 0x03, minor 0x0A and major 0x0B.
                ConfigurationData.SoftwareVersionDevelopment = byte.Parse(hexLine.Data.Substring(6, 2), NumberStyles.AllowHexSpecifier);
                ConfigurationData.SoftwareVersionMinor = byte.Parse(hexLine.Data.Substring(8, 2), NumberStyles.AllowHexSpecifier);
                ConfigurationData.SoftwareVersionMajor = byte.Parse(hexLine.Data.Substring(10, 2), NumberStyles.AllowHexSpecifier);

                return true;
            }
            catch (System.Exception e)
            {
                logger.Error("Error parsing Configuration Line from srec file");
                logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Read a line of type 3 from the srec-file and save the values in ConfigurationData 
        /// </summary>
        /// <param name="hexLine">A line of type 3 sent as a parameter</param>
        private bool ReadConfigurationLineVersion3(SrecHexFileLine hexLine)
        {
            try
            {
                // Version 3 layout adds development and major hardware compatibility, which shifts
                // every software version byte two bytes later than in version 1/2.
                ConfigurationData.HardwareType = byte.Parse(hexLine.Data.Substring(2, 2), NumberStyles.AllowHexSpecifier);

                ConfigurationData.HardwareRevisionCompatibilityDevelopment = byte.Parse(hexLine.Data.Substring(4, 2), NumberStyles.AllowHexSpecifier);
                ConfigurationData.HardwareRevisionCompatibilityMinor = byte.Parse(hexLine.Data.Substring(6, 2), NumberStyles.AllowHexSpecifier);
                ConfigurationData.HardwareRevisionCompatibilityMajor = byte.Parse(hexLine.Data.Substring(8, 2), NumberStyles.AllowHexSpecifier);

                // The line needs at least 16 hex characters; a shorter line throws in Substring
                // and the method returns false.
                ConfigurationData.SoftwareVersionDevelopment = byte.Parse(hexLine.Data.Substring(10, 2), NumberStyles.AllowHexSpecifier);
                ConfigurationData.SoftwareVersionMinor = byte.Parse(hexLine.Data.Substring(12, 2), NumberStyles.AllowHexSpecifier);
                ConfigurationData.SoftwareVersionMajor = byte.Parse(hexLine.Data.Substring(14, 2), NumberStyles.AllowHexSpecifier);

                return true;
            }
            catch (System.Exception e)
            {
                logger.Error("Error parsing Configuration Line from srec file");
                logger.Error(e);
                return false;
            }
        }
        #endregion

    }
}
