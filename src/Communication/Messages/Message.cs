/*
 * Base for every radio and serial message. Bytes collect in the shared messageData list, which
 * AddByte and AddDataArray create on first use. Subclasses decide how a message is sent and
 * resent.
 */
using CytaDor.Devices;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Communication.Messages
{
    public abstract class Message
    {
        public List<byte> messageData;
        public byte SequenceNumber { get; set; }
        /// <summary>
        /// In this base class Payload and messageData are the same list, so setting either one
        /// replaces the other. Subclasses that override Payload store it apart from messageData.
        /// </summary>
        public virtual List<byte> Payload
        {
            get
            {
                return this.messageData;
            }
            set
            {
                this.messageData = value;
            }
        }

        public USBSerialDevice senderDevice { get; set; }

        protected Message()
        {
        }
        public void AddDataArray(byte[] dataArray)
        {
            if(this.messageData==null)
            {
                this.messageData = new List<byte>();
            }
            messageData.AddRange(dataArray.ToList());
        }

        public void AddByte(byte data)
        {
            if (this.messageData == null)
            {
                this.messageData = new List<byte>();
            }
            

            this.messageData.Add(data);
        }

        public abstract void Send();
        public abstract void ReSend();
    }
}
