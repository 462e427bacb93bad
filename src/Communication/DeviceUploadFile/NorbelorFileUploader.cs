/*
 * Prepares an .srec file for upload to a USBSerialDevice over the Norbelor protocol.
 * LoadFileToUpload checks, in this order, for a non-empty name, an existing file, a .srec
 * extension in any letter case, a successful SrecHexParser parse and a valid
 * SrecUploadFileParsedData. The first check that fails sets ErrorMessage to a localized string
 * followed by the file name and returns false. Only when every check passes does it compute
 * NumberOfPackets and build the sender that the base StartUpload needs.
 */
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication;
using CytaDor.Utilities.Communication.Srec;
using System.IO;

namespace CytaDor.Communication.DeviceUploadFile
{
    public class NorbelorFileUploader : FileUploader
    {
        private int _deviceConfigurationAddress;
        /// <summary>
        /// configurationAddress defaults to zero and tells the parsed data which record address
        /// holds the configuration line.
        /// </summary>
        public NorbelorFileUploader(USBSerialDevice device, int configurationAddress = 0x0)
            : base(device)
        {
            _protocolMessageSize = (int)device.NorbelorMessageSize;
            // Eleven bytes of each message count as protocol overhead, matching the 11 subtracted
            // from the message size when the parsed data splits the payload into packets.
            _protocolMessageUsedBytes = 11;
            _deviceConfigurationAddress = configurationAddress;
        }

        public override bool LoadFileToUpload(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                if (File.Exists(fileName))
                {
                    FileInfo file = new FileInfo(fileName);
                    if (!string.IsNullOrEmpty(file.Extension) && file.Extension.ToLower() == ".srec")
                    {
                        SrecHexParser parser = new SrecHexParser();

                        parser.LoadFile(fileName);

                        if (parser.CorrectFile)
                        {
                            // The parser's lines are copied into this object by FillMemoryList,
                            // which both validates the file and prepares the bytes and CRC that
                            // later messages use.
                            SrecUploadFileParsedData parsedData = new SrecUploadFileParsedData(fileName, _deviceConfigurationAddress);

                            CorrectFile = parsedData.FillMemoryList(parser);

                            if (CorrectFile)
                            {
                                // The packet count is computed from the same message size and
                                // overhead values set in the constructor.
                                NumberOfPackets = parsedData.GetProtocolExpectedPacketCount(_protocolMessageSize, _protocolMessageUsedBytes);
                                _sender = CreateUploadFileSender(parsedData);
                            }
                            else
                            {
                                ErrorMessage = OptionManager.GetOptionFormString("MissingConfigurationRecord") + " " + fileName;
                            }
                        }
                        else
                        {
                            ErrorMessage = OptionManager.GetOptionFormString("ParsingSrecFileError") + " " + fileName;
                            CorrectFile = false;
                        }
                    }
                    else
                    {
                        ErrorMessage = OptionManager.GetOptionFormString("UnsupportedFileExtension") + " " + fileName;
                        CorrectFile = false;
                    } 
                }
                else
                {
                    ErrorMessage = OptionManager.GetOptionFormString("FileNotExist") + " " + fileName;
                    CorrectFile = false;
                }
            }
            else
            {
                ErrorMessage = OptionManager.GetOptionFormString("FilenameNullOrEmpty") + " " + fileName;
                CorrectFile = false;
            }
            return CorrectFile;
        }

        protected override MessagesListSender CreateUploadFileSender(ParsedData parsedData)
        {
            // Device is cast back to USBSerialDevice; in this class it only comes from the
            // constructor, which accepts that type. The sender also receives the localized failure
            // and completion texts.
            return new NorbelorFileUploadSender(Device as USBSerialDevice, parsedData.CreateMessagesList(Device as USBSerialDevice),
                OptionManager.GetOptionFormString("UploadFileFailed"), OptionManager.GetOptionFormString("UploadFileComplete"));
        }
    }
}
