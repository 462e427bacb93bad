/*
 * A message received over the radio, holding the sender's EUI and the bytes as they arrived. The
 * constructors either parse a raw dongle buffer or take the EUI and data directly. Reply answers
 * the sender through the dongle that received the message.
 */
using CytaDor.Devices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Communication.Messages
{
    public class RadioRxMessage : Message
    {
        public EUIObject Eui { get; set; }

        public RadioRxMessage() 
        {
        }

        public RadioRxMessage(List<byte> data, Dongle parentDongle)
        {
            // Spirocom buffers start with a 4-byte EUI and carry data from byte 6; other dongles
            // carry an 8-byte EUI at bytes 3 to 10.
            if (parentDongle is SpirocomDongle)
            {
                this.Eui = new EUIObject(data.Take(4).ToArray());
                // On a plain RadioRxMessage the Payload setter writes messageData, so the next
                // line leaves messageData as the whole buffer. Subclasses that override Payload
                // keep these sliced bytes separately.
                this.Payload = data.Skip(6).ToList();
                this.messageData = data;
            }
            else
            {
                this.Eui = new EUIObject(data.GetRange(3, 8).ToArray());
                this.messageData = data;
            }
        }

        public RadioRxMessage(EUIObject SenderEUI, Dongle a_senderDongle) 
        {
            this.Eui = SenderEUI;
            this.senderDevice = a_senderDongle;
        }

        public RadioRxMessage(EUIObject SenderEUI, byte[] dataArray, Dongle a_senderDongle) : this(SenderEUI, a_senderDongle)
        {
             this.AddDataArray(dataArray);
        }

        public RadioRxMessage(EUIObject SenderEUI, byte[] dataArray, byte _sequenceNumber, Dongle a_senderDongle) : this(SenderEUI, dataArray, a_senderDongle)
        {
            this.SequenceNumber = _sequenceNumber;    
        }

        public void Reply(byte[] messageData)
        {
            Dongle senderDongle = senderDevice as Dongle;

            // Nothing is sent when the sender is not a Dongle or when the dongle knows no unit
            // with this EUI.
            if (senderDongle != null)
            {
               IMiwiUnit device = senderDongle.GetDeviceFromEUI(this.Eui);

                if (device != null)
                {
                    device.SendMessage(messageData);
                }
            }
        }

        public override void Send()
        {
            throw new NotImplementedException();
        }

        public override void ReSend()
        {
            throw new NotImplementedException();
        }
    }
}
