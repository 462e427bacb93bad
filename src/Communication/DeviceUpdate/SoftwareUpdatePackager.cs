/*
 * Turns a firmware file read as XML into the radio messages that update a unit, or returns null
 * when the file fails a check. GetSwUpdateMsgList reads the device type, the hex Instruction
 * values and the expected CRC, then builds the list with one start message, one data message per
 * packet and one end message. ParseInstructions turns each Instruction into bytes and keeps a
 * running CRC through a ref parameter. The transfer bytes get CRC-checked twice: once against the
 * file's CRC value after parsing, and once after they are split into packets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;
using System.Xml.Linq;
using System.Xml.XPath;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication;

namespace CytaDor.Communication.DeviceUpdate
{
    static class SoftwareUpdatePackager
    {
        /// <summary>
        /// Most firmware bytes one data packet can carry; it is also the divisor for the packet
        /// count.
        /// </summary>
        private const int TX_PACKET_SIZE = 42;


        /// <summary>
        /// Determine the device type by retreiving the "Device" node in the LordaDex firmware file
        /// </summary>
        /// <param name="stream"></param>
        /// <returns>Device type as LordaDex string representation</returns>
        public static string GetSoftwareDeviceType(Stream stream)
        {
            // Gives the text of the first Device element found anywhere in the document, or null
            // if there is none.
            return XDocument
                .Load(stream)
                .Descendants("Device")
                .Select(xnode => xnode.Value)
                .FirstOrDefault();
        }


        /// <summary>
        /// Extract and generate messages to update the software of LordaDex units
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="targetDevice"></param>
        /// <param name="DeviceTypeFile"></param>
        /// <returns></returns>
        public static List<Message> GetSwUpdateMsgList(Stream stream, MiWiFriend targetDevice, out string DeviceTypeFile)
        {

            string deviceType = "";
            ushort CRC = 0;
            ushort CRCInputConfig = 0;
            ushort CRCLocalInstructions;


            List<byte> ConfigurationList = new List<byte>();
            List<byte> TransferList = new List<byte>();
            List<Message> SwUpdateMsgList = new List<Message>();

            XDocument root = XDocument.Load(stream);

            deviceType = root
                .Descendants("Device")
                .Select(xnode => xnode.Value)
                .FirstOrDefault();

            IEnumerable<XElement> Instructions = root.Descendants("Instruction");
            IEnumerable<XElement> Configs = root.Descendants("ConfigByte");
            string CRCInputString = root
                .Descendants("CRC")
                .Select(xnode => xnode.Value)
                .FirstOrDefault();

            // Instructions go into TransferList in document order, and CRC runs over every byte
            // added.
            foreach (XElement Instruction in Instructions)
            {
                ParseInstructions(Instruction, TransferList, ref CRC);
            }
            foreach (XElement ConfigByte in Configs)
            {
                ParseConfigBytes(ConfigByte, ConfigurationList, ref CRCInputConfig);
            }
            
            // The file's CRC text is read as hex. A missing CRC element gives null, so TryParse
            // fails; that case and a mismatch both return null with DeviceTypeFile set to null.
            if(UInt16.TryParse(CRCInputString, NumberStyles.AllowHexSpecifier, CultureInfo.CurrentCulture, out CRCLocalInstructions))
            {
                if(CRC != CRCLocalInstructions)
                {
                    DeviceTypeFile = null;
                    return null;
                }
                else
                {
                    //CRC OK
                }
            }
            else
            {
                DeviceTypeFile = null;
                return null;
            }
            
            
            // Packet count is the byte count rounded up to whole packets: 100 bytes gives 100 / 42
            // = 2 with remainder 16, so 3 packets.
            int NumberOfMessages = TransferList.Count();
            int NumberOfPackets = NumberOfMessages / TX_PACKET_SIZE;
            if (NumberOfMessages % TX_PACKET_SIZE != 0)
            {
                NumberOfPackets++;
            }

            // Start message: 0x12, 0x38, a target byte, then command 0x01 with the packet count
            // and the byte count.
            var startmsg = new RadioTxMessage(targetDevice);
            startmsg.AddByte(0x12);
            startmsg.AddByte(0x38);
            // A device type of exactly "Display" selects target byte 0x09; any other type gets
            // 0x05. The data and end messages repeat this choice.
            if(deviceType.CompareTo("Display") == 0)
            {
                startmsg.AddByte(0x09);
            }
            else
            {
                startmsg.AddByte(0x05);
            }
            
            startmsg.AddByte(0x01);
            // Counts are sent low byte first, so 300 packets (0x012C) go out as 0x2C, 0x01.
            startmsg.AddByte((byte)(NumberOfPackets & 0x00FF));
            startmsg.AddByte((byte)((NumberOfPackets & 0xFF00) >> 8));
            startmsg.AddByte((byte)(NumberOfMessages & 0x00FF));
            startmsg.AddByte((byte)((NumberOfMessages & 0xFF00) >> 8));
            SwUpdateMsgList.Add(startmsg);

            ushort packetIndex = 0;
            RadioTxMessage packet;
            Crc16 crc = new Crc16();
            ushort totalPacketCRC = 0;
            ushort thisPacketCRC = 0;
            // Each pass takes up to 42 bytes from the front of TransferList and removes them, so
            // the loop ends once the list is empty.
            while (TransferList.Count > 0)
            {
                thisPacketCRC = 0;
                packet = new RadioTxMessage(targetDevice);
                packet.AddByte(0x12);
                packet.AddByte(0x38);
                if (deviceType.CompareTo("Display") == 0)
                {
                    packet.AddByte(0x09);
                }
                else
                {
                    packet.AddByte(0x05);
                }
                packet.AddByte(0x03);
                packet.AddByte(0x01);
                packet.AddByte((byte)(packetIndex & 0x00FF));
                packet.AddByte((byte)((packetIndex & 0xFF00) >> 8));
                // With 100 bytes the packets carry 42, 42 and 16 bytes. The value always fits in
                // the byte it is cast to.
                var NrOfBytes = (byte)(TransferList.Count > TX_PACKET_SIZE ? TX_PACKET_SIZE : TransferList.Count);
                packet.AddByte(NrOfBytes);
                for (int i = 0; i < NrOfBytes; i++)
                {
                    packet.AddByte(TransferList[i]);
                    // totalPacketCRC runs across every packet. thisPacketCRC starts again at zero
                    // for each packet and is appended after that packet's data.
                    totalPacketCRC = crc.ComputeCRC(totalPacketCRC, TransferList[i]);
                    thisPacketCRC = crc.ComputeCRC(thisPacketCRC, TransferList[i]);
                }
                TransferList.RemoveRange(0, TransferList.Count > TX_PACKET_SIZE ? TX_PACKET_SIZE : TransferList.Count);
                packet.AddByte((byte)(thisPacketCRC & 0x00FF));
                packet.AddByte((byte)((thisPacketCRC & 0xFF00) >> 8));
                SwUpdateMsgList.Add(packet);

                packetIndex++;
            }
            // Unlike the earlier null returns, this path shows a corrupt-file message and still
            // sets DeviceTypeFile to the parsed device type.
            if(totalPacketCRC != CRC)
            {
                LordaDexMessageBox.Show(OptionManager.GetApplicationMessageString("CorruptFile"), false);
                DeviceTypeFile = deviceType;
                return null;
            }

                // End message: the target byte, then command 0x02 and the CRC over all sent bytes,
                // low byte first.
                var endmsg = new RadioTxMessage(targetDevice);
            endmsg.AddByte(0x12);
            endmsg.AddByte(0x38);
            if (deviceType.CompareTo("Display") == 0)
            {
                endmsg.AddByte(0x09);
            }
            else
            {
                endmsg.AddByte(0x05);
            }
            endmsg.AddByte(0x02);
            endmsg.AddByte((byte)(totalPacketCRC & 0x00FF));
            endmsg.AddByte((byte)((totalPacketCRC & 0xFF00) >> 8));
            SwUpdateMsgList.Add(endmsg);
            DeviceTypeFile = deviceType;
            return SwUpdateMsgList;
        }
        /// <summary>
        /// Instruction text longer than two characters is read as a 16-bit hex value and sent high
        /// byte first: "1A2B" gives 0x1A, 0x2B, and "ABC" gives 0x0A, 0xBC. Shorter text is read as
        /// one hex byte. Each added byte goes into the caller's running CRC.
        /// </summary>
        private static void ParseInstructions(XElement instrunctionElement, List<byte> transferList, ref ushort CRC)
        {
            byte toTransfer = 0;
            Crc16 crc = new Crc16();
            string Instruction = instrunctionElement.Value;
            if (Instruction.Length > 2)
            {
                ushort inst = ushort.Parse(Instruction, NumberStyles.AllowHexSpecifier);
                toTransfer = (byte)((inst & 0xFF00) >> 8);
                CRC = crc.ComputeCRC(CRC, toTransfer);
                transferList.Add(toTransfer); // msb
                toTransfer = (byte)(inst & 0x00FF); // lsb
            }
            else
            {
                toTransfer = byte.Parse(Instruction, NumberStyles.AllowHexSpecifier);
            }
            CRC = crc.ComputeCRC(CRC, toTransfer);
            transferList.Add(toTransfer);
        }
        /// <summary>
        /// Reads one config element as a single hex byte, adds it to ConfigList and folds it into
        /// the caller's running CRC. Text above FF makes byte.Parse throw.
        /// </summary>
        private static void ParseConfigBytes(XElement ConfigByteElement, List<byte> ConfigList, ref ushort CRC)
        {
            Crc16 crc = new Crc16();
            var configByte = byte.Parse(ConfigByteElement.Value, NumberStyles.AllowHexSpecifier);
            CRC = crc.ComputeCRC(CRC, configByte);
            ConfigList.Add(configByte);
        }
    }
}
