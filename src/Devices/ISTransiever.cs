/*
 * Drives a serial-attached radio dongle. Outgoing byte messages wait in a queue and are sent one
 * at a time. The head of the queue stays there until a reply removes it, and it is resent when the
 * timeout timer fires. Incoming bytes are cut into packets framed as [type, length, ...], where
 * the length counts the two header bytes, and each packet is handled by its type byte. Radio data
 * packets are turned into RadioRxMessage objects that answer association requests, refresh
 * connected devices and raise events. The queue is shared by Write, receive processing and the
 * timer callback, and all sends happen under txBufferMutex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Devices;
using CytaDor.Utilities;
using NLog;
using NLog.Targets;


namespace CytaDor.Devices
{
    class ISTransiever : Dongle
    {
        // **************** Variables begin ***************** 
        protected System.Threading.Timer txTimeoutTimer;
        /// <summary>
        /// The head is the message currently in flight. Its first byte is how ProccesDongleReply
        /// tells which request a type 18, 22 or 10 reply answers.
        /// </summary>
        protected Queue<byte[]> TxBuffer;

        // variables to handle update startup, for initial MiWi reset
        public bool detectionEnabled { get; set; }
        /// <summary>
        /// Checked in Dispose, which launches the external bootloader when it is set.
        /// OpenExternalBootloader clears it again.
        /// </summary>
        public bool IsWaitingForUpdateStart { get; set; }


        /// <summary>
        /// The software part is added only when the version parses with Version.TryParse. Leading
        /// non-digits are then skipped, so "1.4" gives "sw: 1.4 ". Each part ends with a space.
        /// </summary>
        protected override string m_name_suffix
        {
            get
            {
                string suffix = "";

                Version ver;
                if (!String.IsNullOrEmpty(SoftwareVersion) && Version.TryParse(_softwareVersion, out ver))
                {
                    string swver = new string(_softwareVersion.SkipWhile(c => !char.IsDigit(c)).ToArray());
                    suffix += "sw: " + swver + " ";
                }

                if (_eui != null)
                {
                    suffix += "EUI: " + _eui.ToString() + " ";
                }

                return suffix;
            }
        }


        #region constructors
        public ISTransiever(ISerialport serialport) : base(serialport)
        {
            DeviceType = 0;
            // Created with no due time and then explicitly disarmed, so it cannot fire before the
            // first send arms it.
            txTimeoutTimer = new System.Threading.Timer(new TimerCallback(OnTxTimeOut));
            txTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);

            m_name = OptionManager.GetOptionFormString("ISTransceiver");

            TxBuffer = new Queue<byte[]>();

        }
        #endregion



        public void ReadConfigData()
        {
            // The second byte is the packet length. The reply is handled in ProccesDongleReply
            // case 85, which then queues the software version request.
            byte[] buffer = { 85, 2 }; // 'U' == 85 // EUI
            Write(buffer);
        }

        
        // **************** Dongle communication methods **************** 
        protected override void processRxMessage(List<byte> RxBuffer)
        {
            // The base class sees the bytes first. The loop below then consumes whole packets from
            // the same list.
            base.processRxMessage(RxBuffer);
            int PacketSize = 0;
            try
            {
                // The loop needs at least a type byte and a length byte, and it runs packet by
                // packet until the data runs out.
                while (RxBuffer.Count > 1 && detectionEnabled == true)
                {
                    PacketSize = RxBuffer[1];

                    // A partial packet is kept for the next call. For example, a declared length
                    // of 12 with only 7 bytes buffered waits.
                    if (RxBuffer.Count < PacketSize)
                        break; // wait for more data

                    // The event gets the whole list, which may still hold bytes of later packets
                    // after this one.
                    RaiseEvent(USBSerialDeviceEvents.RadioRxMessageReceived2, RxBuffer);

                    logger.Debug("RX packet data:" + BitConverter.ToString((byte[])RxBuffer.GetRange(0, RxBuffer[1]).ToArray()));

                    // Stays 0 when nothing is queued, so replies routed to ProccesDongleReply then
                    // fall to its default case.
                    byte TxMessage = 0;

                    
                    if (TxBuffer.Count > 0)
                    {
                        TxMessage = TxBuffer.Peek()[0];
                    }

                    string VersionString;
                    byte NumberOfBitsToAdd;
                    RadioRxMessage rxParcel;
                    MiWiFriend disassociatedMachine;

                    switch (RxBuffer[0])
                    {

                        // these are responses from dongle or hub device
                        case 2:
                            {
                                // Stopping the timer before popping matters because PopTxMessage
                                // sends the next message and arms the timer again for it.
                                txTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                                PopTxMessage();

                                VersionString = "";
                                for (int i = 2; i < PacketSize; i++)
                                {
                                    VersionString = VersionString + (char)RxBuffer[i];
                                }
                            }
                            break;

                        case 3:
                            if (PacketSize > 2)
                            {
                                byte machineStatus = RxBuffer[2];
                            }
                            break;

                        case 15:
                            logger.Debug("MiWi Buffer Empty");
                            // Resends only when a buffer-full notice (type 5) flagged the last
                            // send. The pending 200 ms retry is cancelled so the head goes out now
                            // instead of twice.
                            if (lastTxMessageFailed == true)
                            {
                                txTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                                txBufferMutex.WaitOne();
                                WriteMessageFromBuffer();
                                txBufferMutex.ReleaseMutex();
                            }
                            break;

                        case 4: // message acked from dongle
                        {
                                // An ack ends the in-flight message. Popping removes it and sends
                                // the next queued message, if any.
                                txTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                                PopTxMessage();
                                logger.Debug("Call to PopTxMessage from : Message Acked from dongle. TX buffer size: " + TxBuffer.Count());
                            }
                            break;

                        case 5:
                            logger.Debug("MiWi Buffer Full");
                            // The head stays queued and goes out again after 200 ms, unless a type
                            // 15 buffer-empty notice resends it sooner.
                            txTimeoutTimer.Change(200, Timeout.Infinite);
                            lastTxMessageFailed = true;
                            break;

                        case 6: // radio packet
                            logger.Debug("ISTransiever::processRxMessage::case DATA_PACKET");

                            // Layout: byte 2 goes to the RadioRxMessage as its third argument,
                            // bytes 3 to 10 are the sender's 8-byte EUI, and the payload runs from
                            // byte 11 to the end. A length of 16 gives a 5-byte payload, and a
                            // length of 11 or less carries none and is skipped.
                            if (PacketSize > 11)
                            {
                                NumberOfBitsToAdd = (byte)(RxBuffer[1] - 11); // packet length minus non-data length
                                // Device receives the data here

                                rxParcel = new RadioRxMessage(new EUIObject(RxBuffer.GetRange(3, 8).ToArray()),RxBuffer.GetRange(11, NumberOfBitsToAdd).ToArray(),RxBuffer[2], this);
                                ProccesRadioRxMessage(rxParcel);

                                // ProccesRadioRxMessage runs first, so a device it has just added
                                // while handling INITIALIZE is already found here in the same
                                // pass.
                                disassociatedMachine = GetDeviceFromEUI(rxParcel.Eui) as MiWiFriend;

                                if (disassociatedMachine != null)
                                {
                                    disassociatedMachine.MessageTimeoutTimerReset();
                                    disassociatedMachine.NoConnectionCountReset();
                                    if (!(disassociatedMachine.Enabled))
                                        disassociatedMachine.Enabled = true;
                                }

                                RaiseEvent(USBSerialDevice.USBSerialDeviceEvents.MessageReceived, rxParcel);
                            }
                            break;

                        case 14: // message sending failed from dongle
                            // Ends the in-flight message without stopping the timer. PopTxMessage
                            // re-arms the timer only if another message is waiting.
                            RaiseEvent(USBSerialDeviceEvents.TransferFailed, null);
                            PopTxMessage();
                            break;

                        case 13: // message sending succeeded
                            RaiseEvent(USBSerialDeviceEvents.TransferSucceded, null);
                            PopTxMessage();
                            break;

                        case 18: // reply from already associated device
                            // Replies of types 18, 22 and 10 are matched against the first byte of
                            // the queued request, read into TxMessage above.
                            ProccesDongleReply(TxMessage, RxBuffer);
                            break;

                        case 19:
                            PopTxMessage();
                            break;

                        case 20:
                            // Pops before launching the external program, so the request is
                            // removed even if the program file is missing.
                            PopTxMessage(); // the HID bootloader program
                            OpenExternalBootloader();
                            break;
                        
                        case 21:
                            PopTxMessage();
                            break;

                        case 22:
                            ProccesDongleReply(TxMessage, RxBuffer);
                            break;

                        case 10: // Dongle device disassociated/turned off?
                            ProccesDongleReply(TxMessage, RxBuffer);
                            break;

                        case 23:
                            PopTxMessage();
                            break;

                        default:
                            // An unknown type means the framing can no longer be trusted, so all
                            // buffered bytes are dropped rather than only this packet.
                            RxBuffer.Clear();
                            logger.Debug("Invalid packet header");
                            break;
                    }

                    // Consumes the handled packet. A declared length of 0 would remove nothing
                    // here, so the check kept below clears the list instead. Without it, the loop
                    // would handle the same bytes over and over.
                    if (RxBuffer.Count() > PacketSize)
                        RxBuffer.RemoveRange(0, PacketSize);
                    else
                        RxBuffer.Clear();

                    /* Do not delete */
                    if (PacketSize == 0)
                        RxBuffer.Clear();

                }
            }
            catch (Exception ex)
            {
                // A malformed packet, such as one with a short EUI reply handled as a version,
                // ends the loop here. The bytes not yet consumed stay in the list.
                LordaDexMessageBox.Show(ex.ToString() + " (SerialPortHandler_processRxMessage)", true);
                logger.Error(ex);
            }
        }

        private void OpenExternalBootloader()
        {
            // The tool is looked up under Resources next to the running assembly, not in the
            // working directory.
            string where = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            where = System.IO.Path.Combine(where, "Resources\\Microchip bootloader\\HIDBootloader.exe");

            // check it exists
            if (!File.Exists(where))
            {
                logger.Error("Dongle update program does not exist");
            }
            else
            {
                Process proc = new Process();
                proc.StartInfo.FileName = where;
                proc.Start();
            }
            // Cleared whether or not the program started, so Dispose does not try to launch it a
            // second time.
            IsWaitingForUpdateStart = false;
        }


        /// <summary>
        /// Only payloads whose first byte is 18 are acted on here, with the command in byte 1 and a
        /// sub-code in byte 2. Payloads shorter than 3 bytes are dropped before any indexing.
        /// </summary>
        void ProccesRadioRxMessage(RadioRxMessage message)
        {
            int msgLen = message.Payload.Count();
            if (msgLen < 3)
            {
                logger.Debug("Short message recieved and thrown (<3 bytes))");
                return;
            }

            if (message.Payload[0] == 18)
            {
                var cmd = message.Payload[1];
                switch (cmd)
                {
                    case 57: // CAN_WE_MATE
                        {
                            if (4 == message.Payload[2])
                            {
                                logger.Debug("ISTransiever::ProcessRadioRxMessage::case CAN_WE_MATE");
                                // Answers with the same five bytes that the INITIALIZE reply below
                                // sends. A temporary MiWiFriend for the sender's EUI carries the
                                // reply, and it is not added to the connected list.
                                List<byte> txMsg = new List<byte>();

                                txMsg.Add(18);
                                txMsg.Add(65);
                                txMsg.Add(0x00);
                                txMsg.Add(0x01);
                                txMsg.Add(0x00);

                                var device = new MiWiFriend(message.Eui, message.senderDevice as Dongle);
                                var msgHandle = new RadioTxMessage(device, txMsg.ToArray());
                                msgHandle.Send();
                            }
                        }
                        break;
                    case 65:
                        {
                            // Byte 3 is the protocol and byte 4 the device type, where 1 creates a
                            // Bac and any other value creates a Hud. Bytes 5 onward are version
                            // text.
                            if (1 == message.Payload[2] && msgLen >= 5) // respond to INITIALIZE
                            {
                                logger.Debug("ISTransiever::ProcessRadioRxMessage::case WHO_ARE_YOU");

                                MiWiFriend device;
                                if (message.Payload[4] == 1)
                                {
                                    device = new Bac(message.Eui, message.senderDevice as Dongle, null);
                                }
                                else
                                {
                                    device = new Hud(message.Eui, message.senderDevice as Dongle);
                                }

                                device.MiWiComProtocol = message.Payload[3];
                                device.DeviceType = message.Payload[4];
                                

                                string str = "";
                                for (int i = 0; i < msgLen - 5; i++)
                                {
                                    str = str + (char)message.Payload[5 + i];
                                }

                                // this code gets swVersion and hwVersion from the message the device sent.
                                
                                string swVersion = "";
                                string hwVersion;

                                // Trace for the text "abc1.2HW 3.0": dropping 3 characters leaves
                                // "1.2HW 3.0". Splitting at "HW" gives the software version "1.2"
                                // and leaves "HW 3.0". Dropping 3 more characters gives the
                                // hardware version "3.0".
                                if (str.Length > 3)
                                {
                                    str = str.Remove(0, 3);
                                }
                                
                                try
                                {
                                    if (str.Contains("HW"))
                                    {
                                        int temp = str.IndexOf("HW");
                                        swVersion = str.Remove(temp);
                                        str = str.Remove(0, temp);
                                    }
                                    else
                                    {
                                        // Without "HW", characters move into the software version
                                        // until the first character is 'H', the second is 'W' or
                                        // the third is a space.
                                        while (str.Length > 0 && str[0] != 'H' && (str.Length < 2 || str[1] != 'W') && (str.Length < 3 || str[2] != ' '))
                                        {
                                            swVersion = swVersion + str[0];
                                            str = str.Remove(0, 1);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LordaDexMessageBox.Show(ex.Message + "" + Environment.NewLine + ex.StackTrace, true);
                                    logger.Error(ex.Message);
                                }
                                
                                hwVersion = "";
                                // Text of 3 characters or fewer is kept whole as the hardware
                                // version.
                                if (str.Length > 3)
                                {
                                    str = str.Remove(0, 3);
                                }
                                hwVersion = str;

                                device.SoftwareVersion = swVersion;
                                device.HwVersion = hwVersion;

                                logger.Debug("ISTransiever::ProcessRadioRxMessage::Checking if the device is already connected");

                                // The new object is added only when no connected entry has the
                                // same EUI. The reply below is sent either way.
                                if (!IsDeviceConnected(device))
                                {
                                    logger.Debug("ISTransiever::ProcessRadioRxMessage::Not connected, add to list");
                                    AddMiwiDevice(device); // Add to connected devices list
                                }

                                var bytes = new byte[] { 0x12, 0x41, 0, 0x01, 0 };

                                message.Reply(bytes);
                            }
                        }
                        break;
                }
            }

            return;
        }

        public override IMiwiUnit GetDeviceFromEUI(EUIObject deviceEui)
        {
            // Linear search that returns the first entry whose EUI compares equal, or null when
            // none does.
            foreach (IMiwiUnit unit in m_connectedMiwiDevices)
            {
                if (deviceEui == unit.EUI)
                    return unit;
            }
            return null;
        }

        private bool IsDeviceConnected(MiWiFriend device)
        {
            return IsDeviceConnected(device.EUI);
        }

        private bool IsDeviceConnected(EUIObject deviceEui)
        {
            // The foreach casts each connected entry to MiWiFriend.
            foreach (MiWiFriend unit in m_connectedMiwiDevices)
            {
                if (deviceEui == unit.EUI)
                    return true;
            }
            return false;
        }


        void ProccesDongleReply(byte TxMessage, List<byte> RxBuffer)
        {
            bool DeviceHadEUI = true;

            // A type 10 reply just ends the in-flight request, whatever it was.
            if (RxBuffer[0] == 10) // Dongle device disassociated/turned off?
            {
                DeviceHadEUI = false;
                PopTxMessage();
                return;
            }

            switch (TxMessage)
            {
                case 85: // 'U' == 85 // EUI
                    // Needs the 2 header bytes plus 8 EUI bytes. A shorter reply is logged and not
                    // popped, so the timer resends the request.
                    if (RxBuffer.Count < 10)
                    {
                        logger.Debug("BAD_INPUT");
                        break;
                    }
                    var eui = new EUIObject();
                    for (int i = 0; i < 8; i++)
                    {
                        eui[i] = RxBuffer[i + 2];
                    }

                    EUI = eui;

                    RaiseEvent(USBSerialDeviceEvents.UppdatedEUIevent, this);

                    if (DeviceHadEUI) logger.Debug("DONGLE HAS EUI/MAC");
                    else logger.Debug("DONGLE DOES NOT HAVE EUI/MAC");

                    // Order matters here. The 'V' request is queued behind the 'U' still at the
                    // head, so it is not sent yet. PopTxMessage then removes 'U' and sends 'V'.
                    byte[] sendBytes = { 86, 2 };
                    Write(sendBytes);

                    PopTxMessage();
                    break;

                case 86: // 'V' == 86 // get software version
                    // The length byte minus the header gives the character count, floored at 0. A
                    // length of 7 reads the 5 characters in bytes 2 to 6.
                    int swLen = System.Math.Max(RxBuffer[1] - 2, 0);
                    char[] swVer = new char[swLen];
                    for (int i = 0; i < swLen; i++)
                    {
                        swVer[i] = (char)RxBuffer[i + 2];
                    }
                    SoftwareVersion = new string(swVer);

                    if (DeviceHadEUI) logger.Debug("DONGLE HAS SW_VERSION");
                    else logger.Debug("DONGLE DOES NOT HAVE SW_VERSION");

                    PopTxMessage();
                    break;

                case 87: // 'W' == 87 // kill bootloader
                    PopTxMessage();
                    break;

                // An unmatched reply pops nothing, so the current request stays at the head until
                // its timeout resends it.
                default:
                    if (DeviceHadEUI) logger.Debug("TxMessage is not recognized");
                    else logger.Debug("BAD_INPUT");
                    break;
            }
        }

        public override void SendRadioMessage(RadioTxMessage message)
        {
            // Goes through the same queue as dongle commands, so radio messages also wait for the
            // previous reply.
            Write(message.AsNorbelorTxMessage());
        }


        // **************** Methods for the dongle itself **************** 
        public void RequestRemoveMiwiDevice(EUIObject eui)
        {
            var message = new List<byte>();
            message.Add(67);
            // The length counts the two header bytes, so an 8-byte EUI gives 10.
            message.Add((byte)(eui.Length + 2));
            message.AddRange(eui.ToArray());
            Write(message.ToArray());
        }

        // **************** Dongle communication methods ****************
        protected void SetupTxTimeoutTimer()
        {
            txTimeoutTimer.Change(250, Timeout.Infinite);
        }

        public void RemoveAndTurnOff()
        {
            // The 87 reply is popped in ProccesDongleReply. Remove() runs right after queuing and
            // does not wait for that reply.
            byte[] remote_turn_off_buffer = { 87, 2 };
            Write(remote_turn_off_buffer);
            Remove();
        }

        // the code that sends the bytes and updates the txTimeoutTimer 
        public override void Write(byte[] data)
        {
            txBufferMutex.WaitOne();
            // A message equal to the head is not queued again. With only that head queued, the
            // count stays 1 and the head is resent with a fresh timeout.
            AddMessageToTxBuffer(data);

            logger.Debug("TX buffer size: " + TxBuffer.Count().ToString());

            // the _serialport.SendData method returns before sending is done so this loop is only true when the queue is empty.
            if (TxBuffer.Count == 1)
            {
                WriteMessageFromBuffer();
            }
            txBufferMutex.ReleaseMutex();
        }

        /// <summary>
        /// Sends the head without removing it, since only a reply pops it. All shown callers hold
        /// txBufferMutex while calling this.
        /// </summary>
        protected void WriteMessageFromBuffer()
        {
            // add timeout if message is sent
            if (TxBuffer.Count > 0)
            {
                SetupTxTimeoutTimer();
            }

            if (TxBuffer.Count() > 0)
            {
                _serialport.SendData(TxBuffer.Peek());
                lastTxMessageFailed = false;
            }
        }

        protected void AddMessageToTxBuffer(byte[] data)
        {
            // Duplicates are checked only against the head, so a message equal to a later queued
            // entry is still added.
            if (TxBuffer.Count == 0) // for Tx message priorities in future versions
            {
                TxBuffer.Enqueue(data);
            }
            else if (!data.SequenceEqual(TxBuffer.Peek()))
            {
                TxBuffer.Enqueue(data);
            }
        }

        protected void PopTxMessage()
        {
            // When the queue is empty after the dequeue, nothing is sent and the timer is not
            // re-armed.
            if (TxBuffer.Count() > 0)
            {
                txBufferMutex.WaitOne();

                logger.Debug("pop tx message " + BitConverter.ToString(TxBuffer.Peek()));
                TxBuffer.Dequeue();
                WriteMessageFromBuffer();
                txBufferMutex.ReleaseMutex();
            }
        }

        public override void Dispose()
        {
            // Stops any pending retry before the base class is disposed.
            if (txTimeoutTimer != null)
            {
                txTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }

            base.Dispose();

            if (IsWaitingForUpdateStart)
            {
                OpenExternalBootloader();
            }

            //wait for timer callback to complete execution cleanly
            using (var evt = new ManualResetEvent(false))
            {
                // Dispose(WaitHandle) signals the event once any running callback has finished.
                // The queue is cleared and set to null only after that, so OnTxTimeOut cannot use
                // it half-torn-down.
                if (txTimeoutTimer != null && txTimeoutTimer.Dispose(evt))
                {
                    evt.WaitOne();
                    txTimeoutTimer = null;
                    if (TxBuffer != null)
                    {
                        TxBuffer.Clear();
                        TxBuffer = null;
                    }
                }
            }
        }


        /// <summary>
        /// Resends the head after a timeout. The null checks cover a callback arriving while
        /// Dispose is tearing down the mutex or the queue.
        /// </summary>
        private void OnTxTimeOut(object o)
        {
            lastTxMessageFailed = false;

            txBufferMutex?.WaitOne();

            if (TxBuffer != null)
                WriteMessageFromBuffer();

            txBufferMutex?.ReleaseMutex();
        }
    }
}
