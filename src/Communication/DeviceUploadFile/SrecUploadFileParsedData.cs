/*
 * Turns a parsed S-record file into the Norbelor upload message sequence. FillMemoryList must run
 * first. It appends each line's text plus a newline as ASCII to _memoryByteList, up to and
 * including the first S7, S8 or S9 termination record. It also reads the configuration from a data
 * record at the configuration address, and on success sets DownloadLength and the CRC32 of those
 * bytes. CreateMessagesList then wraps the bytes in start, file information, data transfer, end
 * and verify commands, with the data split by GetNorbelorMessages into numbered packets.
 */
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication;
using CytaDor.Utilities.Communication.Srec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CytaDor.Communication.DeviceUploadFile
{
    public class SrecUploadFileParsedData : SrecParsedData
    {
        private uint _crc;

        public SrecUploadFileParsedData(string fileName, int configurationAddress) : base(fileName, configurationAddress)
        {
        }

        public override bool FillMemoryList(SrecHexParser parser)
        {
            bool validInt = false;
            bool validConf = false;

            for (int i = 0; i < parser.FileList.Count(); i++)
            {
                var line = parser.GetLine(i);
                // The uploaded image is the file text itself, not decoded binary, so the bytes and
                // the CRC depend on Environment.NewLine; lines after the termination record are
                // left out.
                string fileLine = parser.FileList[i] + Environment.NewLine; //get the string form of the SRec file again inc newline
                _memoryByteList.AddRange(Encoding.ASCII.GetBytes(fileLine)); //add to CRC calculation
                // A line that GetLine cannot parse ends the method with false, without setting
                // CorrectFile, DownloadLength or the CRC.
                if (line != null)
                {
                    if (line.RecordType.ContainsAny("S1", "S2", "S3"))
                    {
                        // If several data records sit at the configuration address, the last one
                        // read decides validConf.
                        if (line.Address == ConfigurationData.ConfigurationAddress)
                        {
                            validConf = ReadConfigurationLine(line);
                        }
                    }
                    else if (line.RecordType.ContainsAny("S7", "S8", "S9"))
                    {
                        validInt = true;
                        break;
                    }
                }
                else
                {
                    logger.Error("Wrong file format found at line " + i);
                    return false;
                }
            }

            // Without a readable configuration record, fixed default hardware and software values
            // are used instead, so a missing configuration alone does not fail the load.
            if (!validConf)
            {
                ConfigurationData.HardwareType = 11;
                ConfigurationData.HardwareRevisionCompatibilityMajor = 1;
                ConfigurationData.HardwareRevisionCompatibilityMinor = 0;
                ConfigurationData.HardwareRevisionCompatibilityDevelopment = 0;
                ConfigurationData.SoftwareVersionMajor = 0;
                ConfigurationData.SoftwareVersionMinor = 10;
                ConfigurationData.SoftwareVersionDevelopment = 0;
            }
            // Only a file that reaches a termination record is accepted. For example, two taken
            // lines of 20 and 12 characters with a two-character newline give a DownloadLength of
            // 22 + 14 = 36.
            if (validInt)
            {
                DownloadLength = _memoryByteList.Count;
                CalculateCRC();
            }
            CorrectFile = validInt;
            return CorrectFile;
        }

        public override List<Message> CreateMessagesList(USBSerialDevice device)
        {
            List<Message> tempMsgList = new List<Message>();
            var dataMessages = GetNorbelorMessages(device);

            // The order here is the sequence sent: start, file type, size, CRC, software version,
            // hardware type, hardware version, packet count, transfer start, data, end and verify.
            tempMsgList.Add(NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_START]));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommandWithPayload(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_INFO_FILE_TYPE], (byte)FileTypes.UPDATE));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommandWithPayload(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_INFO_FILE_SIZE], NorbelorBitConverter.GetBytesLittleEndian(DownloadLength).ToArray()));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommandWithPayload(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_INFO_FILE_CRC], NorbelorBitConverter.GetBytesLittleEndian(_crc).ToArray()));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommandWithPayload(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_INFO_SOFTWARE_VERSION], ConfigurationData.GetSoftwareVersionArrayLittleEndian()));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommandWithPayload(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_INFO_HARDWARE_TYPE], ConfigurationData.HardwareType));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommandWithPayload(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_INFO_HARDWARE_VERSION], ConfigurationData.GetHardwareRevisionArrayLittleEndian()));
            // The packet count is the number of data messages built above, cast to ushort.
            tempMsgList.Add(NorbelorMessageHelper.CreateCommandWithPayload(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_INFO_NUMBER_PACKAGES], NorbelorBitConverter.GetBytesLittleEndian((ushort)dataMessages.Count).ToArray()));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_DATA_TRANSFER_START]));
            tempMsgList.AddRange(dataMessages);
            tempMsgList.Add(NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_END]));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_VERIFY_START]));
            tempMsgList.Add(NorbelorMessageHelper.CreateCommand(device, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_VERIFY_DONE]));

            return tempMsgList;
        }

        private List<Message> GetNorbelorMessages(USBSerialDevice norbelorDevice)
        {
            List<byte> tempByteList = new List<byte>(_memoryByteList);
            List<Message> dataMsgList = new List<Message>();

            // Each packet's payload is the message size minus the 11 overhead bytes, passed
            // through RoundDownToClosestEven; if that gives 52, then 120 bytes become packets of
            // 52, 52 and 16.
            int maxPayloadSize = Utilities.Math.RoundDownToClosestEven((int)norbelorDevice.NorbelorMessageSize - 11);
            // Packet indices start at 1 and are sent little-endian before each payload.
            ushort packetIndex = 1;

            while (tempByteList.Count > 0)
            {
                // The comparison is strict, so a remainder exactly equal to maxPayloadSize is sent
                // as the final packet; an empty byte list yields no data messages.
                if (tempByteList.Count > maxPayloadSize)
                {
                    dataMsgList.Add(NorbelorMessageHelper.CreateUploadFileDataPackage(norbelorDevice, NorbelorBitConverter.GetBytesLittleEndian(packetIndex).ToArray(), tempByteList.GetRange(0, maxPayloadSize).ToArray()));
                    tempByteList.RemoveRange(0, maxPayloadSize);
                    packetIndex++;
                    // The modulo wraps the index: 65534 increments to 65535, and 65535 % 65535
                    // gives 0, so index 0 follows 65534.
                    packetIndex = (ushort)(packetIndex % ushort.MaxValue);
                }
                else
                {
                    dataMsgList.Add(NorbelorMessageHelper.CreateUploadFileDataPackage(norbelorDevice, NorbelorBitConverter.GetBytesLittleEndian(packetIndex).ToArray(), tempByteList.GetRange(0, tempByteList.Count).ToArray()));
                    break;
                }
            }
            return dataMsgList;
        }

        protected override void CalculateCRC()
        {
            Crc32 calc = new Crc32();
            // The CRC covers exactly the bytes that GetNorbelorMessages splits into packets,
            // starting from calc.Seed.
            _crc = calc.ComputeCrc(calc.Seed, _memoryByteList.ToArray());
        }
    }
}
