/*
 * Base for received Spirocom frames. It adds checks that the raw frame in messageData is exactly
 * 36 bytes long and that its trailing CRC matches the first 34 bytes.
 */
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities.Communication;
using System;
using System.Linq;
using System.Collections.Generic;

namespace CytaDor.Communication.Messages.SpirocomMessages
{
    public class RxSpirocomMessage : RadioRxMessage
    {
        public RxSpirocomMessage() : base()
        {
        }

        public RxSpirocomMessage(List<byte> data, Dongle parentDongle)  : base(data, parentDongle)
        {

        }

        public RxSpirocomMessage(EUIObject senderEUI, Dongle senderDongle) : base(senderEUI, senderDongle)
        {

        }

        public RxSpirocomMessage(EUIObject senderEUI, byte[] dataArray, Dongle senderDongle) : base(senderEUI, dataArray, senderDongle)
        {

        }

        public RxSpirocomMessage(EUIObject senderEUI, byte[] dataArray, byte sequenceNumber, Dongle senderDongle) : base(senderEUI, dataArray, sequenceNumber, senderDongle)
        {

        }

        // Check if received CRC is correct
        public bool IsChecksumValid()
        {
            // Reversing the whole frame puts its last two bytes first in swapped order, so on a
            // little-endian platform BitConverter reads the CRC high byte first, which is how it
            // was written.
            byte[] receivedCrcSwapped = this.messageData.ToArray();
            byte[] messageToBeCrced = new byte[34];

            // Copying 34 bytes throws on a shorter frame; IsValid checks the length before calling
            // this method.
            Array.Copy(receivedCrcSwapped, messageToBeCrced, 34);

            Array.Reverse(receivedCrcSwapped);

            if (Crc16.CreateCRC16(messageToBeCrced, 33800) == BitConverter.ToUInt16(receivedCrcSwapped, 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsValid()
        {
            bool isValid = false;
            // A null messageData, or any length other than 36, fails here without computing the
            // CRC.
            if (this.messageData?.Count == (int)SpircomFormatter.DeviceRequestMessageLength)
            {
                isValid = this.IsChecksumValid();
            }
            else
            {
                isValid = false;
            }

            return isValid;
        }
    }
}
