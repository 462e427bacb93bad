/*
 * Base for devices reached through an ISerialport: it holds the port, receives its data and raises
 * typed events. Incoming bytes arrive through the port's DataRecieved event and are read while
 * holding rxBufferMutex. They are then passed to processRxMessage, which subclasses override to
 * parse messages and report them through RaiseEvent. Outgoing bytes go from SendRawMessage through
 * Write to the port. PrepareToRemove, CancelRemove and Remove let a caller mark the device,
 * restore it or announce its removal, and Reconnect swaps in a new port for the same device
 * object.
 */
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Messages;
using CytaDor.Utilities;
using RJCP.IO.Ports;
using System;
using System.Collections.Generic;
using System.Threading;

namespace CytaDor.Devices
{
    public abstract class USBSerialDevice : Device, IDisposable
    {
        public ISerialport _serialport;
        protected bool lastTxMessageFailed;
        private string m_name_postfix;

        protected Mutex serialPortMutex = new Mutex();
        protected Mutex rxBufferMutex = new Mutex();
        protected Mutex txBufferMutex = new Mutex();
        protected string m_name = "unknown usbSerialDevice";


        /// <summary>
        /// The receive handler is attached at construction, so data from the port is routed from
        /// the start. _eui begins as an EUIObject made from a fixed eight-byte array.
        /// </summary>
        protected USBSerialDevice(ISerialport serialport)
        {
            _serialport = serialport;
            _serialport.DataRecieved += port_DataReceived;

            byte[] euiBytes = { 0xAA, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            _eui = new EUIObject(euiBytes);
        }

        /// <summary>
        /// Only the new port is stored and subscribed; the previous port is neither disposed nor
        /// unsubscribed here. PendingReconnection is cleared before the reconnected event is
        /// raised, so its handlers already see it as false.
        /// </summary>
        public void Reconnect(ISerialport serialport)
        {
            _serialport = serialport;
            _serialport.DataRecieved += port_DataReceived;
            PendingReconnection = false;
            InvokeDeviceReconnected(this);
        }

        /// <summary>
        /// The post-fix set here appears in Name. CancelRemove restores Enabled and an empty
        /// post-fix.
        /// </summary>
        public void PrepareToRemove(string postFix)
        {
            Enabled = false;
            NamePostFix = postFix;
        }

        public void CancelRemove()
        {
            Enabled = true;
            NamePostFix = string.Empty;
        }

        /// <summary>
        /// Only raises USBSerialDeviceRemovedEvent; the port is not disposed.
        /// </summary>
        public void Remove()
        {
            RaiseEvent(USBSerialDeviceEvents.USBSerialDeviceRemovedEvent);
        }

        public event USBSerialDeviceEvent UppdatedEUIevent;
        public event USBSerialDeviceEvent UppdatedSoftwareInformationEvent;
        public event USBSerialDeviceEvent USBSerialDeviceRemovedEvent;
        public event RadioRxMessageEvent RadioRxMessageReceived;
        public event RadioRxMessageEvent2 RadioRxMessageReceived2;
        public event NorbelorMessageEvent NorbelorMessageReceived;
        public event MessageReceivedEvent MessageReceived;
        public event RadioRxMessageEvent TransferFailed;
        public event RadioRxMessageEvent TransferSucceded;

        public string PortName => _serialport?.PortName;

        protected enum USBSerialDeviceEvents
        {
            UppdatedEUIevent,
            UppdatedSoftwareInformationEvent,
            USBSerialDeviceRemovedEvent,
            RadioRxMessageReceived,
            RadioRxMessageReceived2,
            MessageReceived,
            TransferFailed,
            TransferSucceded,
            NorbelorMessageReceived,
        }

        /// <summary>
        /// With m_name_suffix null, the parts are joined and trimmed: the default name plus a null
        /// post-fix gives "unknown usbSerialDevice". With suffix "A" and post-fix "x" the result is
        /// "unknown usbSerialDevice (A) x". This branch does not trim, so an empty post-fix leaves
        /// a trailing space.
        /// </summary>
        public string Name
        {
            get
            {
                if (m_name_suffix != null)
                    return m_name + " (" + m_name_suffix + ") " + NamePostFix;

                return (m_name + " " + NamePostFix).Trim();
            }
        }

        protected string NamePostFix
        {
            get => m_name_postfix;
            set => m_name_postfix = value;
        }

        protected virtual string m_name_suffix { get; set; }

        public bool PortIsOpen => _serialport.IsOpen;



        /// <summary>
        /// Returns true only when the chosen event had at least one subscriber. data is cast to the
        /// type each event expects: RadioRxMessage, List&lt;byte&gt;, NorbelorMessage or Message.
        /// Passing the wrong type therefore throws InvalidCastException.
        /// </summary>
        protected virtual bool RaiseEvent(USBSerialDeviceEvents e, object data = null)
        {
            bool wasEventMatched = false;

            switch (e)
            {
                case USBSerialDeviceEvents.UppdatedEUIevent:
                    if (UppdatedEUIevent != null)
                    {
                        UppdatedEUIevent(this);
                        wasEventMatched = true;
                    }
                    break;

                case USBSerialDeviceEvents.UppdatedSoftwareInformationEvent:
                    if (UppdatedSoftwareInformationEvent != null)
                    {
                        UppdatedSoftwareInformationEvent(this);
                        wasEventMatched = true;
                    }

                    break;

                case USBSerialDeviceEvents.USBSerialDeviceRemovedEvent:
                    if (USBSerialDeviceRemovedEvent != null)
                    {
                        USBSerialDeviceRemovedEvent(this);
                        wasEventMatched = true;
                    }
                    break;

                case USBSerialDeviceEvents.RadioRxMessageReceived:
                    if (RadioRxMessageReceived != null)
                    {
                        RadioRxMessageReceived(this, (RadioRxMessage)data);
                        wasEventMatched = true;
                    }
                    break;

                case USBSerialDeviceEvents.RadioRxMessageReceived2:
                    if (RadioRxMessageReceived2 != null)
                    {
                        RadioRxMessageReceived2(this, (List<Byte>)data);
                        wasEventMatched = true;
                    }
                    break;
                case USBSerialDeviceEvents.TransferFailed:
                    if (TransferFailed != null)
                    {
                        TransferFailed(this, (RadioRxMessage)data);
                        wasEventMatched = true;
                    }
                    break;

                case USBSerialDeviceEvents.TransferSucceded:
                    if (TransferSucceded != null)
                    {
                        TransferSucceded(this, (RadioRxMessage)data);
                        wasEventMatched = true;
                    }
                    break;

                case USBSerialDeviceEvents.NorbelorMessageReceived:
                    if (NorbelorMessageReceived != null)
                    {
                        NorbelorMessageReceived(this, (NorbelorMessage)data);
                        wasEventMatched = true;
                    }
                    break;
                case USBSerialDeviceEvents.MessageReceived:
                    if (MessageReceived != null)
                    {
                        MessageReceived(this, (Message)data);
                        wasEventMatched = true;
                    }
                    break;
            }

            return wasEventMatched;
        }

        /// <summary>
        /// rxBufferMutex makes reads and processRxMessage calls run one at a time. A closed port is
        /// only logged, and GetData is still called. Any exception is logged and shown in a message
        /// box instead of escaping to the port's event source, and the mutex is released after the
        /// catch.
        /// </summary>
        private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            rxBufferMutex.WaitOne();

            try
            {
                if (!_serialport.IsOpen)
                    logger.Error("Serialport is null in port_DataReceived in Dongle");

                var data = _serialport.GetData();

                // Null or empty reads are dropped, so processRxMessage always receives at least
                // one byte.
                if (data != null && data.Count > 0)
                {
                    processRxMessage(data);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, "error while recieving data");
                logger.Error("Error while recieving message" + Environment.NewLine + ex.Message);
                LordaDexMessageBox.Show("line datarecieved serialport", false);
            }

            rxBufferMutex.ReleaseMutex();
        }

        public bool IsMockDevice()
        {
            return _serialport is LordaDexMockSerialPort;
        }


        /// <summary>
        /// The base only logs the bytes as hex; for example, 0x0A, 0xFF gives "0A-FF". Overrides
        /// that parse messages run while rxBufferMutex is held.
        /// </summary>
        protected virtual void processRxMessage(List<byte> RxBuffer)
        {
            BTLog.Verbose(BitConverter.ToString(RxBuffer.ToArray()), "Recieved data", LogLevel.RadioRx);
        }

        /// <summary>
        /// Both this method and Write are virtual, so a subclass can frame or redirect data at
        /// either step before ISerialport.SendData.
        /// </summary>
        public virtual void SendRawMessage(byte[] message)
        {
            Write(message);
        }

        public virtual void Write(byte[] data)
        {
            _serialport.SendData(data);
        }

        /// <summary>
        /// Disposes the port if one is set and drops the EUI; event subscriptions are not removed.
        /// </summary>
        public virtual void Dispose()
        {
            _serialport?.Dispose();
            _eui = null;
        }

        public abstract void HandleDeviceRxData(Message RxMessage);
    }
}
