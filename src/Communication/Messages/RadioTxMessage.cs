/*
 * A message to send over the radio or write straight to a serial device. recipentEUI chooses
 * unicast, or broadcast when it is null, and senderDevice chooses the send path. Send passes most
 * dongle traffic to SendRadioMessage, while AsNorbelorTxMessage and AsSpirocomTxMessage build the
 * framed byte forms for the two kinds of dongle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Devices;

namespace CytaDor.Communication.Messages
{
    public class RadioTxMessage : Message
    {
        public EUIObject recipentEUI { get; set; }

        public Dongle senderDongle
        {
            get
            {
                return this.senderDevice as Dongle;
            }
            set
            {
                this.senderDevice = value;
            }
        }

        public bool IsBroadCast
        {
            get
            {
                return this.recipentEUI == null;
            }
        }

        public bool RawMessage { get; set; }

        public RadioTxMessage()
        {
            this.RawMessage = false;
        }

        public RadioTxMessage(IMiwiUnit recipient) : this()
        {
            if (recipient != null)
            {
                this.senderDongle = recipient.Dongle;
                this.recipentEUI = recipient.EUI;
            }
            else
            {
                // A null recipient is refused rather than taken as broadcast, because the dongle
                // would otherwise come from the recipient.
                throw new NullReferenceException("To broadcast use RadioTxMessage(Dongle dongel) instead");
            }
        }

        public RadioTxMessage(IMiwiUnit recipient, byte[] dataArray ) : this(recipient)
        {
            this.AddDataArray(dataArray);
        }

        public RadioTxMessage(Dongle dongel) : this()
        {
            this.senderDongle = dongel;
        }
       
        public RadioTxMessage(Dongle dongel,byte[] dataArray) : this(dongel)
        {
            this.AddDataArray(dataArray);
        }
        /// <summary>
        /// This constructor does not chain to this(), but RawMessage still starts false as the bool
        /// default. recipentEUI stays null, so IsBroadCast is true.
        /// </summary>
        public RadioTxMessage(USBSerialDevice device, byte[] dataArray)
        {
            this.senderDevice = device;
            this.AddDataArray(dataArray);
        }

        public override void Send()
        {
            if (this.senderDevice is Dongle)
            {
                // Exactly 24 data bytes sent to a Spirocom dongle are written as they are, without
                // SendRadioMessage. A sender that is neither a Dongle nor an Ecb sends nothing.
                if (this.senderDevice is SpirocomDongle && this.messageData.Count==24)
                {
                    this.senderDevice.Write(this.messageData.ToArray());
                    return;
                }

                this.senderDongle.SendRadioMessage(this);
                return;
            }
            else
            {
                if(this.senderDevice is Ecb)
                {
                    this.senderDevice.Write(this.messageData.ToArray());
                }
            }
        }

        public override void ReSend()
        {
            throw new NotImplementedException();
        }

        public byte[] AsNorbelorTxMessage()
        {
            // The second byte is the data length plus 10, so 5 data bytes give 15; the value wraps
            // past 255. The EUI follows, then the data.
            List<byte> message = new List<byte>() { 0x42, (byte)(this.messageData.Count + 0x0a) };

            message.AddRange(this.recipentEUI.ToArray());
            message.AddRange(this.messageData);
            return message.ToArray();
        }

        public byte[] AsSpirocomTxMessage()
        {
            List<byte> message = new List<byte>();
        
            if (this.recipentEUI == null)
            {
                //Broadcast
                message.AddRange(SpiroMessages.BroadCastEUI.ToArray());
                message.Add(0);
                message.Add(0);
            }
            else
            {
                //unicast
                
                IMiwiUnit unit = this.senderDongle.GetDeviceFromEUI(this.recipentEUI);

                if (unit != null)
                {
                    message.AddRange(this.recipentEUI.ToArray());
                    // The unit's transmit sequence number goes low byte first, so 0x0102 becomes
                    // 0x02, 0x01. If the dongle knows no such unit, the data goes out with no EUI
                    // or sequence prefix.
                    message.Add((byte)unit.sequencenumberTx);
                    message.Add((byte)(unit.sequencenumberTx>> 8));
                }
            }

            message.AddRange(this.messageData);

            // The broadcast prefix is 6 bytes, so at most 26 data bytes fit before
            // FormatForSpirocomDongle throws on content over 32 bytes.
            return SpircomFormatter.FormatForSpirocomDongle(message.ToArray());
        }
    }
}
