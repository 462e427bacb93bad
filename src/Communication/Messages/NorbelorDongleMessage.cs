/*
 * Specialises the base Norbelor message for the dongle link, which uses fixed-size frames: before
 * the CRC is taken the body is padded with 0xFF up to 22 bytes, and the two CRC bytes are written
 * and read in the opposite order from the base class. Because CheckValidity in the base calls the
 * overridden FillMessageData and IsMessageChecksumValid, parsing and validity checks also see the
 * padded body.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CytaDor.Devices;
using CytaDor.Utilities.Communication;

namespace CytaDor.Communication.Messages
{
    public class NorbelorDongleMessage : NorbelorMessage
    {
        private const int MESSAGE_LENGTH = 22 + 2; // 22 bytes of data followed by 2 bytes CRC

        protected override void FillMessageData()
        {
            messageData.Clear();
            messageData.Add(MessageType);
            messageData.Add(SequenceNumber);
            messageData.Add(CommandSizeByte);
            messageData.AddRange(PayloadSizeAsByteArray);

            if (CommandSizeInt > 0)
            {
                messageData.AddRange(Command);
            }
            if (PayloadSizeInt > 0)
            {
                messageData.AddRange(Payload);
            }
            // Padding only grows the body; a header plus command and payload longer than 22 bytes
            // is left as is. Example: 5 header bytes plus a 3-byte command give 8 bytes, so 14
            // bytes of 0xFF are added.
            while (messageData.Count < MESSAGE_LENGTH - 2)
            {
                messageData.Add(0xFF);
            }
        }
        protected override void CalculateCRC()
        {
            FillMessageData();

            ushort crc = CytaDor.Utilities.Communication.Crc16.CreateCRC16(messageData.ToArray(), 0x8408); // Calculate the CRC

            Crc16 = NorbelorBitConverter.GetBytesBigEndian(crc).ToArray();
        }

        protected override bool IsMessageChecksumValid(List<byte> message)
        {
            bool isValideMessage = false;
            byte[] toCeck = message.GetRange(0, message.Count - 2).ToArray();
            byte[] crcArray = message.GetRange(message.Count - 2, 2).ToArray();
            // Reversed before decoding to undo the GetBytesBigEndian order that CalculateCRC
            // writes.
            Array.Reverse(crcArray);

            ushort crcResult = CytaDor.Utilities.Communication.Crc16.CreateCRC16(toCeck, 0x8408);
            ushort crc = NorbelorBitConverter.ToUInt16(crcArray);

            if (crcResult == crc)
            {
                isValideMessage = true;
            }

            return isValideMessage;
        }

        public NorbelorDongleMessage(USBSerialDevice device) : base(device)
        {

        }

        /// <summary>
        /// Reply types of the dongle: the NorbelorProtocol Ack, Unsupported and Error bytes, which
        /// NorbelorListDataSender reads too.
        /// </summary>
        public new static class MessageTypes
        {
            public const byte Ack = Protocols.NorbelorProtocol.Ack;
            public const byte Nack = Protocols.NorbelorProtocol.Unsupported;
            public const byte Error = Protocols.NorbelorProtocol.Error;
        }
    }
}
