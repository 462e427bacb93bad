using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using NLog;

namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// Reads an .inmsp configuration file, as EcbSettings.GenerateConfiguration writes it: one
    /// Message element per Norbelor message, its bytes as hex text. Every message must be a valid
    /// Norbelor message for the device (null when there is no device, e.g. when only checking the
    /// file), and the file must hold at least one.
    /// </summary>
    public class ConfigurationData
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private USBSerialDevice _device;

        public ConfigurationData(string fileName, USBSerialDevice device)
        {
            SourceFileName = Path.GetFileName(fileName);
            _device = device;
        }

        public string SourceFileName { get; }
        public bool CorrectFile { get; private set; }
        public string ErrorMessage { get; private set; } = "";
        public List<Message> Messages { get; } = new List<Message>();

        public bool LoadFile(string fileName)
        {
            try
            {
                using (Stream stream = File.OpenRead(fileName))
                {
                    return LoadFile(stream);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                ErrorMessage = OptionManager.GetOptionFormString("ParsingConfigurationFileError") + " " + fileName;
                CorrectFile = false;
                return false;
            }
        }

        public bool LoadFile(Stream stream)
        {
            Messages.Clear();
            CorrectFile = false;
            try
            {
                foreach (XElement messageElement in XDocument.Load(stream).Descendants("Message"))
                {
                    // The hex converter returns the bytes last first, so they are reversed back,
                    // as EcbSettings does when it loads a configuration file.
                    byte[] messageBytes = Utility.convertHexStringToByteArray(messageElement.Value);
                    Array.Reverse(messageBytes);
                    NorbelorMessage message = new NorbelorMessage(_device);
                    if (!message.CreateMessageFromList(messageBytes.ToList()))
                    {
                        ErrorMessage = OptionManager.GetOptionFormString("ParsingConfigurationMessageError") + ": " + messageElement.Value;
                        logger.Error(ErrorMessage);
                        Messages.Clear();
                        return false;
                    }
                    Messages.Add(message);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                ErrorMessage = OptionManager.GetOptionFormString("ParsingConfigurationFileError") + " " + SourceFileName;
                Messages.Clear();
                return false;
            }

            if (Messages.Count == 0)
            {
                ErrorMessage = OptionManager.GetOptionFormString("PleaseSelectAValidConfigurationFileNoMessages");
                return false;
            }

            CorrectFile = true;
            return true;
        }
    }
}
