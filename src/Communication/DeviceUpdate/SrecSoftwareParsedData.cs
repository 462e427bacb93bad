using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Utilities.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication.Srec;
using CytaDor.Devices;

namespace CytaDor.Communication.DeviceUpdate
{
    public class SrecSoftwareParsedData : SrecParsedData
    {
        /// <summary>
        /// CRC-16 of the byte image; it stays 0 until CalculateCRC runs after a successful
        /// FillMemoryList.
        /// </summary>
        private ushort _crc = 0;

        public SrecSoftwareParsedData(string fileName, int configurationAddress) : base(fileName, configurationAddress) {}


        /// <summary>
        /// Returns true only when a termination record was reached and a configuration record was
        /// read. That result is also stored in CorrectFile. The early returns give false without
        /// setting CorrectFile.
        /// </summary>
        public override bool FillMemoryList(SrecHexParser parser)
        {
            bool returnValue = false;
            bool configFound = false;
            SrecHexFileLine line = parser.GetLine(1);        // Line 0 has the header record in this case and is not required for the journey.
            if (line != null && line.RecordType.ContainsAny("S1", "S2", "S3"))
            {
                _memoryByteList.AddRange(line.GetDataBytes());
                // The address is kept as hex without leading zeros (0x8000 becomes "8000");
                // GetNorbelorMessages pads it to eight digits.
                FirstAddressToWrite = line.Address.ToString("X");
            }
            else
            {
                logger.Error("Fist line is null or is not an expected record type");
                return returnValue;
            }

            SrecHexFileLine lastDataLine = line;
            for (int i = 2; i < parser.FileList.Count(); i++)
            {
                line = parser.GetLine(i);
                if (line == null)
                {
                    logger.Error("Wrong file format found at line " + i);
                    return false;
                }

                if (line.RecordType.ContainsAny("S1", "S2", "S3"))
                {
                    // The configuration record is not added to the image and does not update
                    // lastDataLine, so its address range is filled with 0xFF by the gap step of
                    // the next data record.
                    if(line.Address == ConfigurationData.ConfigurationAddress)
                    {
                        configFound = ReadConfigurationLine(line);
                    }
                    else
                    {
                        // some of the software addresses are not continous and therefor we 
                        // first need to fill the gaps
                        for (int j = line.Address - lastDataLine.Address; j - lastDataLine.DataNumBytes > 0; j--)
                        {
                            // This runs (line.Address - lastDataLine.Address -
                            // lastDataLine.DataNumBytes) times. For example, a 16-byte record at
                            // 0x1000 followed by a record at 0x1020 adds 32 - 16 = 16 padding
                            // bytes, and contiguous records add none.
                            _memoryByteList.Add(0xFF);
                        }

                        _memoryByteList.AddRange(line.GetDataBytes());
                        // Only records whose bytes went into the image move lastDataLine forward,
                        // so gaps are always measured from the last stored data.
                        lastDataLine = line;
                    }
                }
                else if (line.RecordType.ContainsAny("S7", "S8", "S9"))
                {
                    // A termination record ends the walk and any later lines are ignored. If none
                    // is found, returnValue stays false and no length or CRC is set.
                    returnValue = true;
                    break;
                }
            }

            if (returnValue)
            {
                DownloadLength = _memoryByteList.Count;
                // DownloadLength and the CRC both cover the 0xFF gap bytes as well as the record
                // data.
                CalculateCRC();
            }

            // Both a termination record and a configuration record are needed for the file to
            // count as correct.
            CorrectFile = returnValue & configFound;
            return CorrectFile;
        }



        // This creates all the messages in a list to present to the USB port. 
        // The order is very important and the first and last messages should not
        // be affecteded. 
        public override List<Message> CreateMessagesList(USBSerialDevice targetDongle)
        {
            List<Message> messageList = new List<Message>();

            // The data packages are built first because their count is sent in the NUMBER_PACKAGES
            // message before them.
            List<Message> internalMessageList = GetNorbelorMessages(targetDongle);

            messageList.Add(NorbelorMessageHelper.CreateCommand(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_START])); // 0
            messageList.Add(NorbelorMessageHelper.CreateCommandWithPayload(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_HARDWARE_TYPE], ConfigurationData.HardwareType)); // 1
            messageList.Add(NorbelorMessageHelper.CreateCommandWithPayload(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_HARDWARE_VERSION], ConfigurationData.GetHardwareRevisionArrayLittleEndian())); // 2
            messageList.Add(NorbelorMessageHelper.CreateCommandWithPayload(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_SOFTWARE_VERSION], ConfigurationData.GetSoftwareVersionArrayLittleEndian())); // 3
            // The package count is sent as a little-endian ushort.
            messageList.Add(NorbelorMessageHelper.CreateCommandWithPayload(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_NUMBER_PACKAGES], NorbelorBitConverter.GetBytesLittleEndian((ushort)internalMessageList.Count).ToArray())); // 4
            messageList.Add(NorbelorMessageHelper.CreateCommandWithPayload(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_DOWNLOAD_LENGTH], NorbelorBitConverter.GetBytesLittleEndian(DownloadLength).ToArray())); // 5
            messageList.Add(NorbelorMessageHelper.CreateCommandWithPayload(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_CONFIGURATION_PROGRAM_CRC], NorbelorBitConverter.GetBytesLittleEndian(_crc).ToArray())); // 6
            messageList.Add(NorbelorMessageHelper.CreateCommand(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_PROGRAM_START])); // 7

            // The data packages follow PROGRAM_START in address order, exactly as
            // GetNorbelorMessages built them.
            for (int i = 0; i < internalMessageList.Count; i++)
            {
                messageList.Add(internalMessageList[i]);
            }

            // END is followed by VERIFY and then VERIFY_DONE, which close the sequence.
            messageList.Add(NorbelorMessageHelper.CreateCommand(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_END])); 

            messageList.Add(NorbelorMessageHelper.CreateCommand(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_VERIFY])); 
            messageList.Add(NorbelorMessageHelper.CreateCommand(targetDongle, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_VERIFY_DONE])); 

            return messageList;
        }

        /// <summary>
        /// Splits a copy of the byte image into data packages. Each package carries a little-endian
        /// packet number, a 4-byte little-endian address and a slice of the image. The address
        /// moves forward by the package size after each full package.
        /// </summary>
        private List<Message> GetNorbelorMessages(USBSerialDevice norbelorDevice)
        {
            List<byte> remainingBytes = new List<byte>(_memoryByteList);
            List<Message> messageList = new List<Message>();
            // The payload size is the device message size minus 16, rounded down to an even
            // number; for example, a size of 65 gives 49 and then 48.
            int sizeofEachPackage = (int)norbelorDevice.NorbelorMessageSize - 17 + 1;
            sizeofEachPackage = CytaDor.Utilities.Math.RoundDownToClosestEven(sizeofEachPackage);


            List<byte> address = new List<byte>();

            ushort packetNumber = 0;
            string firstAddress = FirstAddressToWrite;
            while(FirstAddressToWrite.Length < 8)   // the S-record address is 32-bit / 8 hex digits
            {
                // For example, "8000" becomes "00008000".
                FirstAddressToWrite = "0" + FirstAddressToWrite;
            }

            while (remainingBytes.Count > 0)
            {
                address.Clear();
                // The eight hex digits are read as four big-endian bytes and then reversed, so
                // "00008000" gives 00 00 80 00 and then 00 80 00 00.
                for (int i = 0; i < FirstAddressToWrite.Length; i+=2)
                {
                    address.Add(byte.Parse(FirstAddressToWrite.Substring(i, 2).ToString(), System.Globalization.NumberStyles.AllowHexSpecifier));
                }
                address.Reverse();

                // The comparison is strict, so an image of exactly one package size goes to the
                // else branch as a single final package.
                if (remainingBytes.Count > sizeofEachPackage)
                {
                    Message messageToAdd = NorbelorMessageHelper.CreateSwUpdateDataPackage(norbelorDevice, 
                                                                                              NorbelorBitConverter.GetBytesLittleEndian(packetNumber).ToArray(), 
                                                                                              address.ToArray(),
                                                                                              remainingBytes.GetRange(0, sizeofEachPackage).ToArray());
                    messageList.Add(messageToAdd);

                    remainingBytes.RemoveRange(0, sizeofEachPackage);
                    packetNumber++;
                    // With this modulo, packet numbers run from 0 to 0xFFFE and then start again
                    // at 0.
                    packetNumber %= 0xFFFF;

                    UInt32 addr32 = Convert.ToUInt32(FirstAddressToWrite, 16);
                    // The next package address is the current one plus the payload size; for
                    // example, 0x00008000 + 48 gives "00008030".
                    addr32 += (UInt32)sizeofEachPackage; 
                    // FirstAddressToWrite is rewritten here and restored before the method
                    // returns.
                    FirstAddressToWrite = addr32.ToString("X8");
                }
                else
                {
                    messageList.Add(NorbelorMessageHelper.CreateSwUpdateDataPackage(norbelorDevice, 
                                                                                       NorbelorBitConverter.GetBytesLittleEndian(packetNumber).ToArray(),
                                                                                       address.ToArray(),
                                                                                       remainingBytes.GetRange(0, remainingBytes.Count).ToArray()));
                    break;
                }
            }

            // Restoring the value means a second call to CreateMessagesList builds packages from
            // the same start address.
            FirstAddressToWrite = firstAddress;
            return messageList;
        }

        protected override void CalculateCRC()
        {
            // The CRC covers every byte of the image, padding included, and uses 0x8408 as the
            // helper's parameter.
            _crc = Crc16.CreateCRC16(_memoryByteList.ToArray(), 0x8408);
        }        
    }
}
