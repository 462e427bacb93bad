/*
 * A decoded Spirocom configuration reply. It holds ack and nack flags, the command bytes, the
 * payload and the received CRC, and can look up the device type the payload reports.
 */
using System.Collections.Generic;

using CytaDor.Devices;

namespace CytaDor.Communication.Messages.SpirocomMessages
{
    public class RxConfigurationMessage : RxSpirocomMessage
    {
        private const byte DeviceTypeMessageIndex = 4;

        public bool IsAck { get; set; }
        public bool IsNack { get; set; }
        public List<byte> Command { get; set; }
        /// <summary>
        /// Overriding Payload with its own storage keeps it apart from messageData, which holds the
        /// whole received frame.
        /// </summary>
        public override List<byte> Payload { get; set; }
        public ushort Crc { get; set; }

        public RxConfigurationMessage()
        {
        }

        public RxConfigurationMessage(List<byte> data, Dongle parentDongle)  : base(data, parentDongle)
        {
        }

        public RxConfigurationMessage(EUIObject senderEUI, Dongle senderDongle) : base(senderEUI, senderDongle)
        {

        }

        public RxConfigurationMessage(EUIObject senderEUI, byte[] dataArray, Dongle senderDongle) : base(senderEUI, dataArray, senderDongle)
        {

        }

        public RxConfigurationMessage(EUIObject senderEUI, byte[] dataArray, byte sequenceNumber, Dongle senderDongle) : base(senderEUI, dataArray, sequenceNumber, senderDongle)
        {

        }

        public MiwiDeviceTypes GetIncomingDeviceType()
        {
            // Payload index 4 decides the type: 0x00 and 0xff give SpiroCom, 0x01 gives InCom, and
            // anything else gives Undefined. A null payload or one shorter than 5 bytes throws.
            // When SpiroMessages fills Payload from frame byte 11 onward, this index is frame byte
            // 15.
            switch (Payload[DeviceTypeMessageIndex])
            {
                case 0x00:
                    {
                        return MiwiDeviceTypes.SpiroCom;
                    }
                case 0x01:
                    {
                        return MiwiDeviceTypes.InCom;
                    }
                case 0xff:
                    {
                        // SpiroCom dongle
                        return MiwiDeviceTypes.SpiroCom;
                    }
            }

            return MiwiDeviceTypes.Undefined;
        }
    }
}
