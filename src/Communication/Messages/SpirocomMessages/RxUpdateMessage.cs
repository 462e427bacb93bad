/*
 * A decoded Spirocom update reply. It carries the update sequence number, the state byte, the
 * payload and the CRC, and records whether the reply belongs to a software update or a voice
 * update.
 */
using System.Collections.Generic;

namespace CytaDor.Communication.Messages.SpirocomMessages
{
    public class RxUpdateMessage : RxSpirocomMessage
    {
        private enum UpdateMessageType { Undefined, Voice, SoftwareUpdate };
        /// <summary>
        /// One field backs both flags, so they can never both be true, and the last true assignment
        /// wins.
        /// </summary>
        private UpdateMessageType _updateMessageType = UpdateMessageType.Undefined;

        public ushort UpdateSequenceNumber { get; set; }
        public byte SoftwareUpdateState { get; set; }
        /// <summary>
        /// Has its own storage, separate from messageData, which keeps the whole frame.
        /// </summary>
        public override List<byte> Payload { get; set; }
        public ushort Crc { get; set; }
        public bool IsSoftwareUpdateMessage
        {
            get
            {
                return this._updateMessageType == UpdateMessageType.SoftwareUpdate;
            }

            set
            {
                // Assigning false resets the type to Undefined even when the message was marked as
                // a voice update. So setting IsVoiceUpdateMessage to true and then
                // IsSoftwareUpdateMessage to false leaves neither flag true.
                if (value)
                {
                    this._updateMessageType = UpdateMessageType.SoftwareUpdate;
                }
                else
                {
                    this._updateMessageType = UpdateMessageType.Undefined;
                }
            }
        }
        public bool IsVoiceUpdateMessage
        {
            get
            {
                return this._updateMessageType == UpdateMessageType.Voice;
            }

            set
            {
                // Works like IsSoftwareUpdateMessage: true marks a voice update and replaces a
                // software marking, while false clears whichever type was set.
                if (value)
                {
                    this._updateMessageType = UpdateMessageType.Voice;
                }
                else
                {
                    this._updateMessageType = UpdateMessageType.Undefined;
                }
            }
        }

        public RxUpdateMessage()
        {
        }

        public RxUpdateMessage(List<byte> data, CytaDor.Devices.Dongle parentDongle): base(data, parentDongle)
        {
        }

        public RxUpdateMessage(EUIObject senderEUI, CytaDor.Devices.Dongle senderDongle) : base(senderEUI, senderDongle)
        {
        }

        public RxUpdateMessage(EUIObject senderEUI, byte[] dataArray, CytaDor.Devices.Dongle senderDongle) : base(senderEUI, dataArray, senderDongle)
        {
        }

        public RxUpdateMessage(EUIObject senderEUI, byte[] dataArray, byte sequenceNumber, CytaDor.Devices.Dongle senderDongle) : base(senderEUI, dataArray, sequenceNumber, senderDongle)
        {
        }
    }
}
