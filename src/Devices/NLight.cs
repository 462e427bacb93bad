/*
 * Reads an NLight unit's identity over a serial link with the Norbelor protocol: device type,
 * serial number, name, software and hardware version, and maximum message size. It also formats
 * these for display and records per property whether the unit supports it. Incoming bytes go from
 * processRxMessage into _dataReceivedBuffer. ProcessDataReceivedBuffer cuts complete messages off
 * the front using the size read from each header. ProcessReceivedMessage then offers each one to
 * MessageReceived listeners, and only if none handles it does HandleDeviceRxData store its values
 * and update _devicePropertySupported. A one-shot timer clears leftover partial bytes when no data
 * arrives for 300 ms, and GetDeviceInfo guards its send sequence with IsBusy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Communication.Messages;
using CytaDor.Utilities.Communication;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using System.Text;
using System.Timers;
using CytaDor.Communication.Protocols;
using NLog;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Communication.LordaDexSerialPort;

namespace CytaDor.Devices
{
    /// <summary>
    /// This is a class that handle the communication and state of a NLight bluetooth device
    /// </summary>
    public class NLight : USBSerialDevice
    {
        #region Public properties

        /// <summary>
        /// Used only by TurnOffDevice to unpair the unit from the Bluetooth stack; a null or empty
        /// array skips the unpairing.
        /// </summary>
        public byte[] BluetoothAddress { get; set; }
        /// <summary>
        /// Filled from the first payload byte of a device-type GET response. ConvertSettingsToText
        /// shows it as unpadded hex, so 11 becomes "B".
        /// </summary>
        public byte HardwareType { get; set; }
        /// <summary>
        /// HandleDeviceRxData always stores exactly three bytes here, already reversed from wire
        /// order. Any length can still be assigned from outside through the public setter.
        /// </summary>
        public byte[] HardwareRevision { get; set; }
        /// <summary>
        /// Has no backing field of its own: the value lives in EUI, so setting it replaces EUI and
        /// reading it decodes EUI.
        /// </summary>
        public uint SerialNumber
        {
            get
            {
                // Only a four-byte EUI can be decoded. A null EUI or any other length reads as 0,
                // so 0 means either unknown or a real zero serial.
                if((EUI == null) || (EUI.Length != 4))
                {
                    return 0;
                }

                // First byte is least significant: EUI bytes 01 02 00 00 give 0x00000201, which is
                // 513.
                return NorbelorBitConverter.LittleEndianToUint32(EUI.ToArray());
            }
            set 
            {
                // Stored little-endian in EUI, as the getter reads it back.
                EUI = new EUIObject(NorbelorBitConverter.GetBytesLittleEndian(value).ToArray());
                // NotifyPropertyChanged posts through the base SynchronizationContext, so
                // listeners receive this change later and possibly on another thread.
                NotifyPropertyChanged("SerialNumber");
            }
        }
        public string DeviceName
        {
            get 
            {
                // Holds the localized "NLight" label until a name GET response overwrites it.
                return m_name;
            }
            set
            {
                m_name = value;
                NotifyPropertyChanged("DeviceName");
            }
        }
        /// <summary>
        /// Unlike the base setter, this override raises only PropertyChanged and not
        /// DisplaystringChangedEvent. The display is refreshed by
        /// HandleDataSenderMsgListSendSuccess instead.
        /// </summary>
        public override string SoftwareVersion
        {
            get
            {
                // Null until a software-version GET response arrives.
                return _softwareVersion;
            }
            set
            {
                _softwareVersion = value;
                NotifyPropertyChanged("SoftwareVersion");
            }
        }
        public override string DisplayString
        {
            get
            {
                // Built as "<label>: " followed by optional sections, each ending in ";". For
                // example, with name "Lamp\0", version "01.02.03", serial 513 and both view
                // options on, it reads label, then name label ":Lamp;", then "Sw: 01.02.03;", then
                // EUI label ": 513;".
                string displayString = OptionManager.GetOptionFormString("NLight") + ": ";

                // The name section is left out when the view option is off or the name is empty or
                // whitespace.
                if (OptionManager.GetDeviceNameViewSettings() == true
                    && !string.IsNullOrWhiteSpace(DeviceName))
                {
                    // Trim removes NUL, space, tab, CR and LF from both ends. Names decoded from
                    // raw ASCII payload keep any NUL bytes, which would otherwise show up in the
                    // text.
                    displayString = displayString + OptionManager.GetOptionFormString("DeviceName") + ":" + DeviceName.Trim(new char[] { '\0', ' ', '\t', '\n', '\r' }) + ";";
                }

                // Left out until a software version has been received.
                if (SoftwareVersion != null)
                {
                    displayString = displayString + "Sw: " + SoftwareVersion + ";";
                }


                // Although labelled EUI, this section prints SerialNumber as a decimal. An EUI
                // that is not four bytes long therefore prints 0.
                if (OptionManager.GetEUIViewSettings() == true &&
                    EUI != null)
                {
                    displayString = displayString + OptionManager.GetOptionFormString("EUI") + ": " + SerialNumber.ToString() + ";";
                }

                return displayString;
            }
        }

        public int ConfigurationAddress
        {
            get
            {
                return 0x300000;
            }
        }
        #endregion

        #region Private variables

        /// <summary>
        /// Interval in milliseconds for System.Timers.Timer: how long the buffer may hold a partial
        /// message with no new bytes before it is cleared.
        /// </summary>
        private const int WAITING_FOR_INCOMPLETE_MESSAGE_TIMEOUT = 300;

        /// <summary>
        /// One entry per NLightProperties value registered in CreateNLightPropertyDictionary.
        /// Lookups for any other key are treated as NotSupported or ignored.
        /// </summary>
        private Dictionary<NLightProperties, NLightProperty> _devicePropertySupported;
        /// <summary>
        /// When false, LogUnsuportedProperty records nothing.
        /// </summary>
        private bool _logUnsupportedProperties;
        private List<String> _unsuportedPropertiesList;
        /// <summary>
        /// Collects raw bytes across processRxMessage calls until whole messages can be cut off the
        /// front. It doubles as the lock object shared with the timer handler.
        /// </summary>
        private List<Byte> _dataReceivedBuffer;
        /// <summary>
        /// Restarted at the end of every ProcessDataReceivedBuffer call and fires at most once per
        /// start.
        /// </summary>
        private Timer _waitingForIncompleteMessageTimer;
        #endregion

        #region Public methods

        /// <summary>
        /// Creates an NLight and sets required serial port parameters
        /// </summary>
        /// <param name="serialPort"></param>
        public NLight(ISerialport serialPort)
            : base(serialPort)
        {
            DeviceType = 11; //NLight
            // Placeholder name, used until the unit reports its own.
            m_name = OptionManager.GetOptionFormString("NLight");

            _devicePropertySupported = new Dictionary<NLightProperties, NLightProperty>();
            _unsuportedPropertiesList = new List<String>();
            _dataReceivedBuffer = new List<byte>();
            _waitingForIncompleteMessageTimer = new Timer(WAITING_FOR_INCOMPLETE_MESSAGE_TIMEOUT);
            // With AutoReset off, Elapsed fires once per Start, so only a gap with no incoming
            // data clears the buffer.
            _waitingForIncompleteMessageTimer.AutoReset = false;
            _waitingForIncompleteMessageTimer.Elapsed += new ElapsedEventHandler(HandleWaitingForIncompleteMessageTimerElapsed);

            // Must run before any response can reach UpdateDevicePropertyDictionary; otherwise
            // every status update would be silently skipped.
            CreateNLightPropertyDictionary();
            // Set back to true by all three sender completion handlers, whether the exchange
            // succeeded, failed or aborted.
            ConfigurationRead = false;
        }

        /// <summary>
        /// Returns a new list holding only the device-type GET command. GetDeviceInfo appends it
        /// after the handshake messages.
        /// </summary>
        public List<Message> GetDeviceInfoMessages()
        {
            List<Message> infoMessages = new List<Message>();

            infoMessages.Add(NorbelorMessageHelper.CreateCommand(this, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.GET_DEVICE_TYPE]));

            return infoMessages;
        }

        /// <summary>
        /// Successively get device information
        /// </summary>
        public void GetDeviceInfo()
        {
            // A call made while a sequence is running does nothing. IsBusy is cleared only by the
            // three sender handlers below.
            if (!IsBusy)
            {
                IsBusy = true;
                // Handshake messages come first, so the info request is sent after them in list
                // order.
                List<Message> msgList = NorbelorMessageHelper.GetNorbelorProtocolHandshakeMessages(this);

                msgList.AddRange(GetDeviceInfoMessages());

                NorbelorListDataSender msgSender = new NorbelorListDataSender(
                    this, 
                    msgList,
                    OptionManager.GetOptionFormString("FailedLoadConfiguration"), 
                    OptionManager.GetOptionFormString("LoadConfigurationSuccess"),
                    ""
                );
                // All three handlers are attached before StartTransmission, so no completion
                // outcome can be missed.
                msgSender.ThreadAborted += this.HandleDataSenderThreadAborted;
                msgSender.MsgListSendSuccess += this.HandleDataSenderMsgListSendSuccess;
                msgSender.MsgListSendFail += this.HandleDataSenderMsgListSendFail;
                msgSender.StartTransmission();
            }
        }

        /// <summary>
        /// reboot this NLight
        /// </summary>
        public void RebootDevice()
        {
            // Sends the command directly rather than through NorbelorListDataSender, then removes
            // this device without waiting for any reply.
            NorbelorMessageHelper.CreateCommand(this, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.REBOOT]).Send();
            this.ResetSettingChanged();
            this.Remove();
        }

        /// <summary>
        /// turn off this NLight
        /// </summary>
        public void TurnOffDevice()
        {
            // Same sequence as RebootDevice, followed by an attempt to unpair the unit.
            NorbelorMessageHelper.CreateCommand(this, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.TURN_OFF]).Send();
            this.ResetSettingChanged();
            this.Remove();

            try
            {
                // Any exception from the Bluetooth stack is caught and logged, so TurnOffDevice
                // still returns normally after Remove.
                if (BluetoothAddress != null && BluetoothAddress.Length != 0)
                {
                    BluetoothSecurity.RemoveDevice(new BluetoothAddress(BluetoothAddress));
                }
            }
            catch (Exception error)
            {
                logger.Error("NLight shutdown exception: " + error.Message);
            }
        }

        /// <summary>
        /// Convert string containing property name to device specific string
        /// </summary>
        /// <param name="s">The property</param>
        /// <returns>Requested property string</returns>
        public string ConvertSettingsToText(string s)
        {
            // DeviceName and SoftwareVersion are returned as stored, so SoftwareVersion gives null
            // before the unit has answered.
            string deviceSpecificString = null;

            switch (s)
            {
                case "DeviceName":
                    deviceSpecificString = DeviceName;
                    break;
                case "SerialNumber":
                    deviceSpecificString = SerialNumber.ToString();
                    break;
                case "SoftwareVersion":
                    deviceSpecificString = SoftwareVersion;
                    break;
                case "HardwareRevision":
                    List<Byte> hardwareString = new List<byte>();
                    // Missing slots become 0 and each part is padded to two digits. [1,2] gives
                    // "01.02.00", null gives "00.00.00", and a byte 123 still prints "123".
                    for (int idx = 0; idx <3; idx++)
                    {
                        byte currentByte = (HardwareRevision != null && HardwareRevision.Length > idx ?HardwareRevision[idx] : (byte)0 );
                        hardwareString.Add(currentByte);
                    }
                    deviceSpecificString = hardwareString[0].ToString("D2") + "." + hardwareString[1].ToString("D2") + "." + hardwareString[2].ToString("D2");
                    break;
                case "HardwareType":
                    deviceSpecificString = HardwareType.ToString("X");                        
                    break;
                default:
                    //Not valid
                    deviceSpecificString = OptionManager.GetOptionFormString("EnterValidString");
                    break;

            }

            return deviceSpecificString;
        }

        /// <summary>
        /// Gets set status of property in Nlight
        /// </summary>
        /// <param name="deviceProperty">The property</param>
        /// <returns>Set status</returns>
        public DevicePropertyStatus IsDevicePropertySupported(NLightProperties deviceProperty)
        {
            // Properties not in the dictionary report NotSupported, the same as properties the
            // unit rejected.
            DevicePropertyStatus retVal = DevicePropertyStatus.NotSupported;

            if(_devicePropertySupported.ContainsKey(deviceProperty))
            {
                retVal = _devicePropertySupported[deviceProperty].Status;
            }

            return retVal;
        }

        /// <summary>
        /// Send message on serial port
        /// </summary>
        /// <param name="message"> Message to send</param>
        public override void SendRawMessage(Byte[] message)
        {
            // Adds only a debug log line; the sending itself is done by the base class.
            logger.Debug("NLight Send Raw message");
            base.SendRawMessage(message);
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Creates NLight attribute list
        /// </summary>
        private void CreateNLightPropertyDictionary()
        {
            // All five properties start as NotSupported until responses arrive. Dictionary.Add
            // throws on a duplicate key, so this may run only once, as the constructor does.
            _devicePropertySupported.Add(NLightProperties.DeviceName, new NLightProperty(NLightProperties.DeviceName, DevicePropertyStatus.NotSupported, "DeviceName"));
            _devicePropertySupported.Add(NLightProperties.SerialNumber, new NLightProperty(NLightProperties.SerialNumber, DevicePropertyStatus.NotSupported, "SerialNumber"));
            _devicePropertySupported.Add(NLightProperties.SoftwareVersion, new NLightProperty(NLightProperties.SoftwareVersion, DevicePropertyStatus.NotSupported, "SoftwareVersion"));
            _devicePropertySupported.Add(NLightProperties.HardwareType, new NLightProperty(NLightProperties.HardwareType, DevicePropertyStatus.NotSupported, "HardwareType"));
            _devicePropertySupported.Add(NLightProperties.HardwareRevision, new NLightProperty(NLightProperties.HardwareRevision, DevicePropertyStatus.NotSupported, "HardwareRevision"));
        }

        /// <summary>
        /// Updates attribute list with new information
        /// </summary>
        /// <param name="deviceProperty"> The NLight property that has been updated</param>
        /// <param name="status"> The set status </param>
        private void UpdateDevicePropertyDictionary(NLightProperties deviceProperty, DevicePropertyStatus status)
        {
            // Keys that are not registered are ignored without error.
            if(_devicePropertySupported.ContainsKey(deviceProperty))
            {
                _devicePropertySupported[deviceProperty].Status = status;
            }
        }

        /// <summary>
        /// Evaluates input received from NLight and sets status
        /// </summary>
        /// <param name="property">Set property</param>
        /// <param name="input">Nlight response</param>
        private void EvaluateInput(NLightProperties property, Byte[] input)
        {
            // A payload of FF FF FF FF marks the property Uninitialized, and FF 00 marks it
            // Supported. An empty payload has no non-FF byte, so it also gives Uninitialized.
            if (PropertyInitialized(input))
            {
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Supported);
            }
            else
            {
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Uninitialized);
            }
        }

        /// <summary>
        /// Evaluates input received from NLight and sets status
        /// </summary>
        /// <param name="input">Nlight response</param>
        /// <returns>bool true if any byte in input is initialized</returns>
        private bool PropertyInitialized(Byte[] input)
        {
            foreach (Byte inputByte in input)
            {
                if (PropertyInitialized(inputByte))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Evaluates input received from NLight and sets status
        /// </summary>
        /// <param name="input">Nlight response</param>
        /// <returns>bool true if input is initialized</returns>
        private bool PropertyInitialized(Byte input)
        {
            // The byte value 0xFF counts as not set; any other value, including 0, counts as set.
            if (input != 0xFF)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Logs supported attributes
        /// </summary>
        /// <param name="name"> Supported attribute</param>
        private void LogUnsuportedProperty(String name)
        {
            // The name is appended without checking for duplicates.
            if (_logUnsupportedProperties)
            {
                _unsuportedPropertiesList.Add(name);
            }
        }

        /// <summary>
        /// Handle received messages
        /// </summary>
        /// <param name="RxMessage"> The message</param>
        public override void HandleDeviceRxData(Message RxMessage)
        {
            // Dispatches on Command[0] as the group, Command[1] as the property, Command[2] as GET
            // or SET, then MessageType as RESPONSE or RESPONSE_NOT_SUPPORTED. Any other
            // combination falls through with no effect.
            logger.Debug("NLight Message Recieved (message content in previous log message)");

            NorbelorMessage msg = RxMessage as NorbelorMessage;

            if (msg.CommandSizeInt > 0)
            {
                switch (msg.Command[0])
                {
                    case NorbelorProtocol.Info:
                        switch (msg.Command[1])
                        {
                            case NorbelorProtocol.SerialNumber:
                                switch (msg.Command[2])
                                {
                                    case (byte)NorbelorProtocol.NorbelorCommandType.GET:
                                        switch(msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                // Status is judged from the raw payload before the
                                                // value is stored. An all-FF serial is therefore
                                                // still stored, but marked Uninitialized.
                                                EvaluateInput(NLightProperties.SerialNumber,(byte[])msg.Payload.ToArray());
                                                // Stored through the SerialNumber setter, which
                                                // rebuilds EUI from it and raises SerialNumber.
                                                SerialNumber = NorbelorBitConverter.LittleEndianToUint32(msg.Payload.ToArray());
                                                break;

                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.SerialNumber, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.NorbelorCommandType.SET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                UpdateDevicePropertyDictionary(NLightProperties.SerialNumber, DevicePropertyStatus.Supported);
                                                break;

                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.SerialNumber, DevicePropertyStatus.NotSupported);
                                                // Only rejected SET requests are logged; a rejected
                                                // GET just sets the status.
                                                LogUnsuportedProperty("SerialNumber");
                                                break;
                                        }
                                        break;
                                }
                                break;

                            case NorbelorProtocol.DeviceName:
                                switch (msg.Command[2])
                                {
                                    case (byte)NorbelorProtocol.NorbelorCommandType.GET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                EvaluateInput(NLightProperties.DeviceName, (byte[])msg.Payload.ToArray());
                                                // ASCII decoding keeps NUL padding bytes;
                                                // DisplayString trims them off for display.
                                                DeviceName = Encoding.ASCII.GetString(msg.Payload.ToArray());
                                                break;
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.DeviceName, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.NorbelorCommandType.SET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                UpdateDevicePropertyDictionary(NLightProperties.DeviceName, DevicePropertyStatus.Supported);
                                                break;

                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.DeviceName, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("DeviceName");
                                                break;
                                        }
                                        break;
                                }
                                break;

                            // Software version has no SET branch, so SET responses for it are
                            // ignored.
                            case NorbelorProtocol.SoftwareVersion:
                                switch (msg.Command[2])
                                {
                                    case (byte)NorbelorProtocol.NorbelorCommandType.GET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                EvaluateInput(NLightProperties.SoftwareVersion, (byte[])msg.Payload.ToArray());
                                                List<Byte> swVersion = new List<byte>(msg.Payload);
                                                // Pads the payload to three parts. Zeros are added
                                                // in the most significant slots, which end up first
                                                // after the reverse below: [1,5] becomes [1,5,0], is
                                                // reversed to [0,5,1] and shown as "00.05.01". One
                                                // part goes [5] to [5,0] to [5,0,0], shown as
                                                // "00.00.05". An empty payload becomes "00.00.00".
                                                while (swVersion.Count < 3)
                                                {
                                                    // always show 3 positions in sw version, e.g. "0.0.18".
                                                    // software version 2 positions "5.1" is reported as "0.5.1"
                                                    // software version 1 positions "5" is reported as "0.0.5"
                                                    swVersion.Add(0);
                                                }

                                                swVersion.Reverse();// the version is in revers order

                                                // D2 pads each part to at least two digits: a byte
                                                // of 18 shows "18" and 5 shows "05".
                                                SoftwareVersion = swVersion[0].ToString("D2") + "." + swVersion[1].ToString("D2") + "." + swVersion[2].ToString("D2");

                                                break;

                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.SoftwareVersion, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                }
                                break;

                            case NorbelorProtocol.DeviceType:
                                switch (msg.Command[2])
                                {
                                    case (byte)NorbelorProtocol.NorbelorCommandType.GET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                EvaluateInput(NLightProperties.HardwareType, (byte[])msg.Payload.ToArray());
                                                // Only the first payload byte is kept, although
                                                // EvaluateInput looked at all of them. The explicit
                                                // notification is needed because this auto-property
                                                // raises none.
                                                HardwareType = msg.Payload[0];
                                                NotifyPropertyChanged("HardwareType");
                                                break;
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.HardwareType, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.NorbelorCommandType.SET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                UpdateDevicePropertyDictionary(NLightProperties.HardwareType, DevicePropertyStatus.Supported);
                                                break;

                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.HardwareType, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("HardwareType");
                                                break;
                                        }
                                        break;
                                }
                                break;

                            case NorbelorProtocol.HardwareVersion:
                                switch (msg.Command[2])
                                {
                                    case (byte)NorbelorProtocol.NorbelorCommandType.GET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                EvaluateInput(NLightProperties.HardwareRevision, (byte[])msg.Payload.ToArray());
                                                // Padded and reversed the same way as the software
                                                // version: payload [3,2,1] is stored as [1,2,3] and
                                                // shown by ConvertSettingsToText as "01.02.03".
                                                List<Byte> hwVersion = new List<byte>(msg.Payload);
                                                while (hwVersion.Count < 3)
                                                {
                                                    // always show 3 positions in sw version, e.g. "0.0.18".
                                                    // software version 2 positions "5.1" is reported as "0.5.1"
                                                    // software version 1 positions "5" is reported as "0.0.5"
                                                    hwVersion.Add(0);
                                                }

                                                hwVersion.Reverse();// the version is in revers order
                                                HardwareRevision = hwVersion.ToArray();

                                                // Raised explicitly because HardwareRevision is an
                                                // auto-property.
                                                NotifyPropertyChanged("HardwareRevision");

                                                break;

                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.HardwareRevision, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.NorbelorCommandType.SET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                UpdateDevicePropertyDictionary(NLightProperties.HardwareRevision, DevicePropertyStatus.Supported);
                                                break;

                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE_NOT_SUPPORTED:
                                                UpdateDevicePropertyDictionary(NLightProperties.HardwareRevision, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("HardwareRevision");
                                                break;
                                        }
                                        break;
                                }
                                break;

                            case NorbelorProtocol.MaximumMessageSize:
                                switch (msg.Command[2])
                                {
                                    case (byte)NorbelorProtocol.NorbelorCommandType.GET:
                                        switch (msg.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.NorbelorMessageType.RESPONSE:
                                                // Values outside 64 to 1024 are replaced by 64: 512
                                                // is kept, while 2048 or 32 becomes 64. No
                                                // NOT_SUPPORTED branch exists here, so such a reply
                                                // leaves the previous size, and the status
                                                // dictionary is never touched for this property.
                                                NorbelorMessageSize = NorbelorBitConverter.ToUInt16(msg.Payload.ToArray());
                                                //Check against USB protocol message size and default message size
                                                if (NorbelorMessageSize > 1024 ||
                                                    NorbelorMessageSize < 64)
                                                {
                                                    logger.Error("MaximumMessageSize is not between default and MaximumProtocol size:" + NorbelorMessageSize.ToString());
                                                    NorbelorMessageSize = 64;
                                                }
                                                break;
                                        }
                                        break;
                                }
                                break;
                        }
                        break;
                }

            }
        }

        protected override void processRxMessage(List<Byte> RxBuffer)
        {
            // The base class handles the bytes first; this class then applies its own framing to
            // the same bytes.
            base.processRxMessage(RxBuffer);
            _dataReceivedBuffer.AddRange(RxBuffer);
            ProcessDataReceivedBuffer();
        }

        private void ProcessDataReceivedBuffer()
        {
            // Shares the lock with the timer handler. System.Timers.Timer raises Elapsed on a
            // thread-pool thread, so clearing and parsing could otherwise overlap.
            lock (_dataReceivedBuffer)
            {
                // Stop timer before processing so that the distance between new bytes 
                // is measured from when the last incomplete message is processed 
                _waitingForIncompleteMessageTimer.Stop();

                int headerSize = NorbelorMessage.HeaderSizeBytes;
                // With fewer bytes than a header, nothing is parsed; the bytes wait for more data
                // or for the timer to clear them.
                if (_dataReceivedBuffer.Count >= headerSize)
                {
                    // Read from the header at the front of the buffer, which must be the start of
                    // a message.
                    int expectedMessageSize = NorbelorMessageHelper.GetExpectedMessageSize(_dataReceivedBuffer);
                    // If the header says 20 and 20 bytes are buffered, one message is taken. With
                    // 12 bytes buffered, nothing is taken and the bytes wait.
                    if (_dataReceivedBuffer.Count == expectedMessageSize)
                    {
                        // Complete message
                        ProcessReceivedMessage(GetAndRemoveMessageFromBuffer(expectedMessageSize));
                    }
                    else if (_dataReceivedBuffer.Count >= expectedMessageSize)
                    {
                        // Complete message and then some more, must be more that one message. Lets loop trough and process all messages 
                        while (_dataReceivedBuffer.Count > 0 && _dataReceivedBuffer.Count >= expectedMessageSize)
                        {
                            // Example: 45 bytes whose first header says 20 and whose second says
                            // 25. The first pass takes 20 bytes, the size is reread as 25, the
                            // second pass takes the rest, and the loop ends with the buffer empty.
                            ProcessReceivedMessage(GetAndRemoveMessageFromBuffer(expectedMessageSize));

                            // Who knows what we got now, so need to check if there are enough bytes
                            if (_dataReceivedBuffer.Count < headerSize)
                                break;
                            // Re-read after every cut, because each message in the buffer can have
                            // a different length.
                            expectedMessageSize = NorbelorMessageHelper.GetExpectedMessageSize(_dataReceivedBuffer);
                        }
                    }
                }

                // Restarted whether or not bytes remain. If nothing new arrives within 300 ms, any
                // leftover partial message is dropped, and clearing an empty buffer does nothing.
                _waitingForIncompleteMessageTimer.Start();
            }
        }

        private List<byte> GetAndRemoveMessageFromBuffer(int expectedMessageSize)
        {
            // GetRange copies the bytes before RemoveRange shifts the remaining ones to index 0.
            List<byte> receivedMessage = _dataReceivedBuffer.GetRange(0, expectedMessageSize);
            _dataReceivedBuffer.RemoveRange(0, expectedMessageSize);
            // If the byte after a cut message is not a valid message type, the buffer is treated
            // as out of step. It is cleared rather than parsed from a wrong offset.
            if (_dataReceivedBuffer.Count > 0 && 
                !NorbelorMessageHelper.IsValidMessageType(_dataReceivedBuffer[0]))
            {
                _dataReceivedBuffer.Clear();
            }
            return receivedMessage;
        }

        private void ProcessReceivedMessage(List<byte> receivedMessage)
        {
            logger.Debug("Received message from NLight: " + BitConverter.ToString(receivedMessage.ToArray()));

            NorbelorMessage message = new NorbelorMessage(this);
            // Bytes that do not parse as a NorbelorMessage are logged and dropped.
            if (message.CreateMessageFromList(receivedMessage))
            {
                // MessageReceived subscribers get the first chance. The device parses the message
                // itself only when RaiseEvent reports that no one handled it.
                if (!RaiseEvent(USBSerialDeviceEvents.MessageReceived, message)) // Event handled?
                {
                    // Unhandled device message
                    if (message.IsValidConfigurationMessage())
                    {
                        HandleDeviceRxData(message);
                    }
                    else
                    {
                        // Unknown message
                        logger.Error("A message that cannot be processed individually has arrived and noone was listening");
                        Utilities.LordaDexMessageBox.Show("A message that cannot be processed individually has arrived and noone was listening", false);
                    }
                }
            }
            else
            {
                logger.Error("CreateMessageFromList returned error at NLight::processRxMessage");
            }
        }

        #endregion

        #region Event handling

        private void HandleDataSenderMsgListSendSuccess(object sender, int remainingMessages, string sucessString)
        {
            // Clearing IsBusy here lets a later GetDeviceInfo run again.
            IsBusy = false;
            ConfigurationRead = true;
            // Only the success path raises DisplaystringChangedEvent, which lets display listeners
            // pick up values received during the exchange.
            InvokeDisplaystringChanged(this);
        }

        private void HandleDataSenderMsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            IsBusy = false;
            // ConfigurationRead becomes true even on failure, so it marks the exchange as finished
            // rather than successful.
            ConfigurationRead = true;
        }

        void HandleDataSenderThreadAborted(object sender)
        {
            IsBusy = false;
            // Treated the same as a failure: the device is freed for another GetDeviceInfo.
            ConfigurationRead = true;
        }

        private void HandleWaitingForIncompleteMessageTimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock (_dataReceivedBuffer)
            {
                // Runs 300 ms after the last receive and drops the partial message bytes, so the
                // next message starts at index 0.
                _dataReceivedBuffer.Clear();
            }
        }
        #endregion
    }
}
