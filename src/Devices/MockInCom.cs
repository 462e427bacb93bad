/*
 * Simulates a headset on a mock serial port. It subscribes to the port's MiwiMessageSent event,
 * builds a protocol reply for each frame addressed to it and writes that reply back to the same
 * port. Frames pass from OnMiwiMessageSent through MockDeviceLogic, which chooses the
 * configuration parser or, once an OTA start has been received, the update parser. State such as
 * the name, the mute byte, the EUI and the update sequence lives in fields shared by both parsers.
 * MockReset removes the device and a one-shot timer later asks the dongle to create it again.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using CytaDor.Communication;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Messages;
using static CytaDor.Communication.Messages.SpiroMessages;

#endregion

namespace CytaDor.Devices
{
    /// <summary>
    /// Simulated headset that listens to bytes written to a mock serial port and answers with
    /// protocol replies, so the tool runs without a radio dongle. Only constructible on a dongle
    /// whose serial port is a LordaDexMockSerialPort.
    /// </summary>
    public class MockInCom : InCom, IMockDevice
    {
        /// <summary>
        /// One-shot timer created in the constructor with no due time; MockReset arms it and
        /// OnReconnectTimer disarms it before re-creating the device.
        /// </summary>
        private Timer _reconnectTimer;
        /// <summary>
        /// Returned by SetDeviceName.Request and replaced by SetDeviceName.Set; replies carry it as
        /// ASCII with stopString appended, so it goes out NUL-terminated.
        /// </summary>
        private string _mockDeviceName { get; set; } = "defa";
        /// <summary>
        /// Sent as the payload of the UpdateMode.RequestTxREC reply, ASCII-encoded and followed by
        /// the NUL terminator.
        /// </summary>
        private string _mockSoftwareVersion { get; set; } = "471.1.1.1";
        /// <summary>
        /// Starts at 0xff until a mute Set stores message[11]; a mute Request echoes whatever byte
        /// is held here.
        /// </summary>
        private byte _mockMuteMic { get; set; } = 0xff;
        /// <summary>
        /// Selects the parser in MockDeviceLogic and, while true, makes OnMiwiMessageSent accept
        /// frames whatever EUI they carry; MmuControl.startOTA sets it and the 0xFFFF
        /// end-of-transfer sequence clears it.
        /// </summary>
        private bool _updateMode;
        /// <summary>
        /// Sequence number of the latest data packet, kept so the end-of-transfer reply can be
        /// derived from it.
        /// </summary>
        private ushort _lastSequenceNumber;
        /// <summary>
        /// EUI staged by SetMockEUI; it only replaces MockEUI when a BluetoothSetting or
        /// RadioSetting SetCommand arrives, and stays null until the first SetMockEUI.
        /// </summary>
        private byte[] _newMockEUI { get; set; }

        /// <summary>
        /// Same port instance the dongle uses, so replies written here appear as incoming data on
        /// the dongle side.
        /// </summary>
        private LordaDexMockSerialPort _mockSerialPort { get; set; }
        /// <summary>
        /// One NUL byte, appended to outgoing strings and used as the stop value when reading a
        /// device name.
        /// </summary>
        private byte[] stopString = Encoding.ASCII.GetBytes("\0");

        /// <summary>
        /// Delay handed to the reconnect timer as its due time by MockReset.
        /// </summary>
        private int _reconnectWait = 4000;
        /// <summary>
        /// Overrides the base message timeout with 9000.
        /// </summary>
        protected override int MessageTimeoutTime => 9000;

        /// <summary>
        /// Serialises MockDeviceLogic so that two frames raised at once cannot interleave their
        /// state changes or their writes.
        /// </summary>
        protected Mutex objectProtector = new Mutex();

        /// <summary>
        /// Four random bytes set in the constructor. Every reply carries them, and
        /// OnMiwiMessageSent compares them against bytes 2..5 of each frame.
        /// </summary>
        public byte[] MockEUI { get; set; } = new byte[4];
        public string MockSoftwareProtocol { get; set; } = "1.1.1.1";

        /// <summary>
        /// Accepts only a dongle that reports itself as mock. It hooks the port event and creates
        /// the timer, and throws NotSupportedException for any other dongle.
        /// </summary>
        public MockInCom(SpirocomDongle parentDongle) : base(parentDongle)
        {
            if (parentDongle.IsMockDevice())
            {
                new Random().NextBytes(MockEUI);
                _mockSerialPort = parentDongle._serialport as LordaDexMockSerialPort;

                _mockSerialPort.MiwiMessageSent += OnMiwiMessageSent;
                _reconnectTimer = new Timer(OnReconnectTimer);
            }
            else
            {
                throw new NotSupportedException("ParentDongle must be also a Mock Device using a Mock Serial Port");
            }
        }

        /// <summary>
        /// Detaches the port handler so the port no longer calls into this instance.
        /// </summary>
        ~MockInCom()
        {
            if (_mockSerialPort != null)
            {
                _mockSerialPort.MiwiMessageSent -= OnMiwiMessageSent;
            }
        }

        /// <summary>
        /// Entry point for one incoming frame. It logs it, builds a reply with the parser for the
        /// current mode and writes the reply to the port while holding the mutex.
        /// </summary>
        public void MockDeviceLogic(byte[] message)
        {
            objectProtector.WaitOne();
            logger.Debug("Processing raw message: " + BitConverter.ToString(message) + " at MockDevice: " +
                                 _mockDeviceName);
            List<byte> replyMsg = null;

            if (_updateMode)
            {
                replyMsg = MockUpdateProcess(message);
            }
            else
            {
                replyMsg = MockConfigurationProcess(message);
            }
            
            // replyMsg cannot be null here: the update parser always builds a reply and the
            // configuration parser falls back to a NoResponse reply.
            WriteToSerialPort(replyMsg.ToArray());
            objectProtector.ReleaseMutex();
        }

        /// <summary>
        /// Treats the first two bytes as a sequence number and acknowledges it with the next one;
        /// for example, packet 5 is answered with 6 and remembered as the last number. Status 0
        /// marks a data ack, status 1 the end of the transfer.
        /// </summary>
        private List<byte> MockUpdateProcess(byte[] message)
        {
            var sequenceNumberRaw = message.Take(2).ToArray();

            byte status = 0;
            var sequenceNumber = sequenceNumberRaw.ByteArrayToUshort();
            // The 0xFF 0xFF marker ends the transfer. It leaves update mode and answers with the
            // last data number plus 2, so after packet 5 the reply carries 7.
            if (sequenceNumberRaw.SequenceEqual(new List<byte>() {0xff, 0xff}))
            {
                //End Transfer reset status
                _updateMode = false;
                status = 0x01;
                sequenceNumber = _lastSequenceNumber;
                sequenceNumber += 2;
            }
            else
            {
                //update lastSequence number
                _lastSequenceNumber = sequenceNumber;
                sequenceNumber++;
            }

            //Reply Message
            return
                SpiroMessages.CreateSpirocomProtocolUpdateReply(MockEUI, 0x02, status, sequenceNumber.UshortToByteArray());
        }

        /// <summary>
        /// Decodes byte 8 as protocol, byte 9 as command, byte 10 as subcommand and byte 11 onward
        /// as payload. Frames must be long enough for the branch taken, at least nine bytes. Each
        /// positive reply echoes bytes 8..10.
        /// </summary>
        private List<byte> MockConfigurationProcess(byte[] message)
        {
            List<byte> replyMsg = null;
            var protocol = message[8];
            switch (protocol)
            {
                case (byte) ChuckTheProtocol.SwProtocolConfiguration:
                {
                    var command = message[9];
                    switch (command)
                    {
                        case (byte) SoftwareProtocolConfiguration.SetPacketError:
                        {
                            var subcommand = message[10];
                            switch (subcommand)
                            {
                                case (byte) SetPacketError.SetMockEUI:
                                {
                                    // Only stages the four bytes at 11..14; the reply built below
                                    // is still sent under the current MockEUI.
                                    _newMockEUI = message.Skip(11).Take(4).ToArray();

                                    //Reply
                                    replyMsg =
                                        SpiroMessages.CreateSpirocomProtocolReply(MockEUI,
                                            (byte) ChuckTheProtocol.Reply, message.Skip(8).Take(3).ToArray(), null);

                                    break;
                                }
                                case (byte) SetPacketError.GetMockEUI:
                                {
                                    //Reply
                                    replyMsg =
                                        SpiroMessages.CreateSpirocomProtocolReply(MockEUI,
                                            (byte) ChuckTheProtocol.Reply, message.Skip(8).Take(3).ToArray(),
                                            MockEUI);

                                    break;
                                }
                            }

                            break;
                        }
                        case (byte) SoftwareProtocolConfiguration.UpdateMode:
                        {
                            var subcommand = message[10];
                            switch (subcommand)
                            {
                                // Answers with the mock software version string followed by a NUL.
                                case (byte) UpdateMode.RequestTxREC:
                                {
                                    //Reply
                                    replyMsg =
                                        SpiroMessages.CreateSpirocomProtocolReply(MockEUI,
                                            (byte) ChuckTheProtocol.Reply, message.Skip(8).Take(3).ToArray(),
                                            Encoding.ASCII.GetBytes(_mockSoftwareVersion).Concat(stopString)
                                                .ToArray());

                                    break;
                                }
                            }

                            break;
                        }
                        case (byte) SoftwareProtocolConfiguration.SetDeviceName:
                        {
                            var subcommand = message[10];
                            switch (subcommand)
                            {
                                // Reads the name from byte 11 up to the first NUL, or to the end
                                // of the frame if none is present.
                                case (byte) SetDeviceName.Set:
                                {
                                    //Set
                                    _mockDeviceName =
                                        Encoding.ASCII.GetString(
                                            message.Skip(11).TakeWhile(n => n != stopString[0]).ToArray());

                                    //Reply
                                    replyMsg =
                                        SpiroMessages.CreateSpirocomProtocolReply(MockEUI,
                                            (byte) ChuckTheProtocol.Reply, message.Skip(8).Take(3).ToArray(), null);

                                    break;
                                }
                                case (byte) SetDeviceName.Request:
                                {
                                    //Reply
                                    replyMsg =
                                        SpiroMessages.CreateSpirocomProtocolReply(MockEUI,
                                            (byte) ChuckTheProtocol.Reply, message.Skip(8).Take(3).ToArray(),
                                            Encoding.ASCII.GetBytes(_mockDeviceName).Concat(stopString)
                                                .ToArray());
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
                    break;
                case (byte) ChuckTheProtocol.SetMuteMicSetting:
                {
                    // Only the MicMuteStatus command is handled; any other command leaves replyMsg
                    // null and ends in the NoResponse fallback.
                    if (message[9] == (byte) SpiroMessages.MMUCommands.MicMuteStatus)
                    {
                        var subcommand = message[10];
                        switch (subcommand)
                        {
                            case (byte) SetRequestSetting.Set:
                            {
                                // Stores the single byte at index 11 exactly as sent; no range
                                // check is applied.
                                _mockMuteMic = message[11];

                                replyMsg =
                                    SpiroMessages.CreateSpirocomProtocolReply(MockEUI, (byte) ChuckTheProtocol.Reply,
                                        message.Skip(8).Take(3).ToArray(), null);

                                break;
                            }
                            case (byte) SetRequestSetting.Request:
                            {
                                replyMsg =
                                    SpiroMessages.CreateSpirocomProtocolReply(MockEUI, (byte) ChuckTheProtocol.Reply,
                                        message.Skip(8).Take(3).ToArray(), _mockMuteMic);
                                break;
                            }
                        }
                    }

                    break;
                }

                case (byte) ChuckTheProtocol.BluetoothSetting:
                {
                    if (message[9] == (byte) SetCommandSubCommand.SetCommand)
                    {
                        replyMsg = SpiroMessages.CreateSpirocomProtocolReply(MockEUI, (byte) ChuckTheProtocol.Reply,
                            message.Skip(8).Take(3).ToArray(), null);
                        // The reply was built first, so it still carries the old EUI; after this
                        // line incoming frames must address the staged EUI, or the old one if none
                        // was staged.
                        MockEUI = _newMockEUI ?? MockEUI;
                    }

                    break;
                }
                case (byte) ChuckTheProtocol.RadioSetting:
                {
                    if (message[9] == (byte) SetCommandSubCommand.SetCommand)
                    {
                        replyMsg = SpiroMessages.CreateSpirocomProtocolReply(MockEUI, (byte) ChuckTheProtocol.Reply,
                            message.Skip(8).Take(3).ToArray(), null);
                        MockEUI = _newMockEUI ?? MockEUI;
                    }

                    break;
                }
                case (byte) ChuckTheProtocol.MmuControl:
                {
                    if (message[9] == (byte) SpiroMessages.MMUCommands.startOTA)
                    {
                        // Entering update mode makes the next frames go to MockUpdateProcess; the
                        // ack carries status 0 and a zero sequence number.
                        _updateMode = true;
                        replyMsg = SpiroMessages.CreateSpirocomProtocolUpdateReply(MockEUI, 0x02, 0x00, new byte[2]);
                    }
                    break;
                }
            }

            // Any protocol, command or subcommand not matched above gets a NoResponse reply that
            // echoes bytes 8..10 with no payload.
            if (replyMsg == null)
            {
                replyMsg = SpiroMessages.CreateSpirocomProtocolReply(MockEUI,
                    (byte) ChuckTheProtocol.NoResponse,
                    message.Skip(8).Take(3).ToArray(), null);
            }

            return replyMsg;
        }

        /// <summary>
        /// Writes the whole array at offset 0 to the mock port.
        /// </summary>
        public void WriteToSerialPort(byte[] message)
        {
            _mockSerialPort.Write(message, 0, message.Length);
        }

        /// <summary>
        /// Under the internal lock, stops the message timeout timer if one exists, then raises the
        /// removal notification for this instance.
        /// </summary>
        public override void Remove()
        {
            lock (InternalLockObject)
            {
                if (MessageTimeOutTimer != null)
                {
                    MessageTimeoutTimerStop();
                }

                InvokeRemoved(this);
            }
        }

        /// <summary>
        /// Simulates a power cycle: it removes the device now and schedules re-creation after
        /// _reconnectWait, with period -1 so the timer fires once.
        /// </summary>
        public void MockReset()
        {
            Remove();
            _reconnectTimer.Change(_reconnectWait,-1);
        }

        /// <summary>
        /// Port event handler. It builds EUI objects from bytes 2..5 of the frame and from MockEUI,
        /// and passes on only matching frames, or every frame while in update mode.
        /// </summary>
        public void OnMiwiMessageSent(object sender, byte[] message)
        {
            var senderEUI = new EUIObject(message.Skip(2).Take(4).ToArray());
            var myEUI = new EUIObject(MockEUI);

            if (senderEUI.Equals(myEUI) || _updateMode)
            {
                MockDeviceLogic(message);
            }
        }

        /// <summary>
        /// Timer callback that re-creates this same instance on the dongle.
        /// </summary>
        private void OnReconnectTimer(object obj)
        {
            // Disarms the timer first so it cannot fire again.
            _reconnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
            //here we know for sure that the dongle is of type SpirocomDongle as
            //the only requirement to create a MockInCom is to have the parent as SpirocomDongle
            (Dongle as SpirocomDongle).CreateMockDevice(this);
        }

    }
}
