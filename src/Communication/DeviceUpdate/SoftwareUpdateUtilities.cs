using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using CytaDor.Devices;
using CytaDor.Forms;
using Ionic.Zip;
using NLog;

namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// Checks and starts the firmware update of a radio unit (BAC, its display or a HUD) from a
    /// .bsf file (XML GarraTixFirmwareFile with its Device) or an .inm package (a zip holding
    /// BacSw.bsf and DduSw.bsf), as HexFileCreator writes them.
    /// </summary>
    public static class SoftwareUpdateUtilities
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Builds the update messages from the .bsf stream; the returned sender reports a failure
        /// on Start when the file is rejected (for example a wrong CRC).
        /// </summary>
        public static SwSender UpdateUnit(Stream stream, Device device, OptionsFormInteraction interaction)
        {
            string deviceTypeFile;
            return new SwSender(device, SoftwareUpdatePackager.GetSwUpdateMsgList(stream, device as MiWiFriend, out deviceTypeFile), interaction);
        }

        /// <summary>
        /// An .inm package gets an InmUpdater, anything else a BsfUpdater.
        /// </summary>
        public static ISoftwareUpdater GetUpdater(string filePath)
        {
            if (string.Equals(Path.GetExtension(filePath), ".inm", StringComparison.OrdinalIgnoreCase))
            {
                return new InmUpdater();
            }
            return new BsfUpdater();
        }

        /// <summary>
        /// True when the file is a valid package or .bsf for the unit: an .inm package for a BAC,
        /// a "BAC" or "Display" .bsf for a BAC, a "HUD" .bsf for a HUD.
        /// </summary>
        public static bool ValidateSwFile(string filePath, MiWiFriend device)
        {
            if (device == null)
            {
                return false;
            }
            if (ValidateInmFile(filePath))
            {
                return device.IsBac();
            }
            if (ValidateBsfFile(filePath))
            {
                string deviceTypeFile;
                using (Stream stream = File.OpenRead(filePath))
                {
                    deviceTypeFile = SoftwareUpdatePackager.GetSoftwareDeviceType(stream);
                }
                return device.IsBac() ? (deviceTypeFile == "BAC" || deviceTypeFile == "Display") : (device.IsHud() && deviceTypeFile == "HUD");
            }
            return false;
        }

        /// <summary>
        /// Asks the unit whether it may be updated (a sensor with log data asks the user first).
        /// </summary>
        public static async Task<bool> CanStartSoftwareUpdate(MiWiFriend device)
        {
            return device != null && await new CanUpdateCheck(device).CanUpdate();
        }

        public static bool ValidateBsfFile(string filePath)
        {
            try
            {
                if (!string.Equals(Path.GetExtension(filePath), ".bsf", StringComparison.OrdinalIgnoreCase) || !File.Exists(filePath))
                {
                    return false;
                }
                using (Stream stream = File.OpenRead(filePath))
                {
                    return IsFirmwareFile(stream);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                return false;
            }
        }

        public static bool ValidateInmFile(string filePath)
        {
            try
            {
                if (!string.Equals(Path.GetExtension(filePath), ".inm", StringComparison.OrdinalIgnoreCase) || !File.Exists(filePath) || !ZipFile.IsZipFile(filePath))
                {
                    return false;
                }
                using (ZipFile zip = ZipFile.Read(filePath))
                {
                    foreach (string entryName in new[] { "BacSw.bsf", "DduSw.bsf" })
                    {
                        if (!zip.ContainsEntry(entryName))
                        {
                            return false;
                        }
                        using (Stream stream = zip[entryName].OpenReader())
                        {
                            if (!IsFirmwareFile(stream))
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// True for XML whose root is GarraTixFirmwareFile and that names its Device; a stream that
        /// is not XML throws.
        /// </summary>
        private static bool IsFirmwareFile(Stream stream)
        {
            XDocument document = XDocument.Load(stream);
            return document.Root.Name == "GarraTixFirmwareFile" && document.Root.Element("Device") != null;
        }
    }
}
