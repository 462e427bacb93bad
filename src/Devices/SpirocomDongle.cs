/*
 * Connects one serial radio dongle to the units it relays for, keeping the dongle's own settings
 * and software version as well as the per-unit routing. Bytes from the base class reach
 * processRxMessage. A 24-byte frame is read as a Norbelor dongle message and handled by
 * HandleDeviceRxData; any other frame goes to a string-protocol or byte-protocol parser, chosen by
 * the static MiwiUnitProtocol. GetDongleInfo sends a settings request and a software-revision
 * request as one list, pausing detection and polling until the list sender reports back. Both
 * completion handlers then restart the poll timer through SetupPolling. Poll replies and acks
 * reset the timeout and connection counters of the matching units, or of all connected units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Communication.Protocols;
using CytaDor.Utilities;
using SpirocomMessages = CytaDor.Communication.Messages.SpirocomMessages;

namespace CytaDor.Devices
{
    /// <summary>
    /// Dongle that owns the radio units it discovers, adding and removing them through the base
    /// AddMiwiDevice and RemoveMiwiDevice and refreshing those in m_connectedMiwiDevices.
    /// </summary>
    public class SpirocomDongle : Dongle
    {
        /// <summary>
        /// Event kinds for the local RaiseEvent overload; there is one member, matching the
        /// NorbelorMessageRecieved event.
        /// </summary>
        protected enum SpiroDongleEvents
        {
            NorbelorMessageRecieved
        }
        #region Members
        /// <summary>
        /// The one unit reached over the string protocol. It is created on the first SW_REV reply
        /// and set back to null when it is removed, so every string-protocol branch must check it
        /// for null.
        /// </summary>
        private Spirocom _textSpirocom;
        /// <summary>
        /// Period of the poll timer; the first tick comes 500 ms after SetupPolling.
        /// </summary>
        private const int PollingInterval = 4000; //ms
        /// <summary>
        /// Created by SetupPolling and stopped and disposed in Dispose; its callback
        /// SendPollMessage runs on a thread-pool thread, not the caller's thread.
        /// </summary>
        public System.Threading.Timer m_PollTimer;
        /// <summary>
        /// Backing field for CurrentConfiguration, holding the first payload byte of the last GET
        /// settings Ack.
        /// </summary>
        private Byte _currentConfiguration;
        private bool _supportsConfiguration;
        /// <summary>
        /// Support status per dongle property. The constructor adds only the Configuration key, so
        /// IsDevicePropertySupported and UpdateDevicePropertyDictionary quietly treat any other key
        /// as NotSupported or ignore it.
        /// </summary>
        private Dictionary<SpirocomDongleProperties,SpirocomDongleProperty> _devicePropertySupported;
        private bool _bootloaderMode;
        /// <summary>
        /// Raised by the local RaiseEvent overload, which casts its data argument to
        /// NorbelorMessage before passing it on.
        /// </summary>
        public event SpiroDongleEvent NorbelorMessageRecieved;
        #endregion Members

        #region Properties
        /// <summary>
        /// While false, SendPollMessage and PingDevice return at once, so clearing this pauses
        /// polling without stopping the timer; SetupPolling also needs it false before it will
        /// build a new timer.
        /// </summary>
        public bool IsPolling { get; set; }
        /// <summary>
        /// Set by GetDongleInfo and cleared by both list-send handlers, so a second info read
        /// cannot start while one is in flight.
        /// </summary>
        public bool IsReadingConfiguration { get; set; }
        /// <summary>
        /// Static, so one value is shared by every dongle instance, and each constructor resets it
        /// to ByteProtocol. It picks both the parser for frames that are not 24 bytes long and the
        /// form of the poll and ping messages.
        /// </summary>
        public static MiwiUnitProtocolType MiwiUnitProtocol { get; set; }
        /// <summary>
        /// Must be true for SetupPolling to start the timer. GetDongleInfo clears it, and the
        /// success and fail handlers both set it again.
        /// </summary>
        public bool detectionEnabled { get; set; }
        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value does
        /// not change.
        /// </summary>
        public Byte CurrentConfiguration
        {
            get
            {
                return _currentConfiguration;
            }
            set
            {
                _currentConfiguration = value;
                NotifyPropertyChanged("CurrentConfiguration");
            }
        }
        /// <summary>
        /// Name, plus "; Sw: version;" when the version passes ValidateSoftwareVersion. For example
        /// "01.02.03-rc1" is shown whole to a developer and as "01.02.03" to other users.
        /// "01.02.03-a-b" splits into three parts and stays unshortened for everyone.
        /// </summary>
        public override string DisplayString
        {
            get
            {
                var tmpDeviceName = Name;
                if (!string.IsNullOrEmpty(this.SoftwareVersion))
                {
                    if (this.ValidateSoftwareVersion(this.SoftwareVersion))
                    {
                        string dispVersion = this.SoftwareVersion;
                        if (!LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.Developer))
                        {
                            string[] parts = dispVersion.Split(new char[] { '-' });
                            // Only a version with exactly one '-' is cut back to the part before
                            // it.
                            if (null != parts && 2 == parts.Length)
                            {
                                dispVersion = parts[0];
                            }
                        }
                        tmpDeviceName += "; Sw: " + dispVersion + ";";
                    }
                }

                return tmpDeviceName;
            }
        }
        public bool SupportsConfiguration
        {
            get
            {
                return _supportsConfiguration;
            }
            set
            {
                _supportsConfiguration = value;
                NotifyPropertyChanged("SupportsConfiguration");
            }
        }
        /// <summary>
        /// Unlike the other settable properties, the setter raises no change notification.
        /// </summary>
        public bool BootLoaderMode
        {
            get
            {
                return _bootloaderMode;
            }
            set
            {
                _bootloaderMode = value;
            }
        }

        
       #endregion Properties

        #region Methods
        /// <summary>
        /// Sets the device type and display name, resets the shared protocol to ByteProtocol, and
        /// seeds the property table; polling stays off until SetupPolling runs with
        /// detectionEnabled set.
        /// </summary>
        public SpirocomDongle(Communication.LordaDexSerialPort.ISerialport serialport)
            : base(serialport)
        {
            DeviceType = CarWashType.SpirocomDongle;
            m_name = OptionManager.GetOptionFormString("SpirocomDongle");
            IsPolling = false;
            // This assignment changes the static value for every existing dongle too, not only
            // this one.
            MiwiUnitProtocol = MiwiUnitProtocolType.ByteProtocol;     //Default to byte protocol
            _devicePropertySupported = new Dictionary<SpirocomDongleProperties, SpirocomDongleProperty>();
            // Must run after the dictionary is created, since it adds straight into it.
            CreateSpirocomDonglePropertyDictionary();
        }
        /// <summary>
        /// Configuration starts as NotSupported; only replies handled in HandleDeviceRxData,
        /// directly or through EvaluateInput, change its status later.
        /// </summary>
        private void CreateSpirocomDonglePropertyDictionary()
        {
            _devicePropertySupported.Add(SpirocomDongleProperties.Configuration, new SpirocomDongleProperty(SpirocomDongleProperties.Configuration, DevicePropertyStatus.NotSupported, "CurrentConfiguration"));
        }
        /// <summary>
        /// Starts the timer only when detection is enabled and no polling is running. Any old timer
        /// is disposed first, so at most one timer instance is referenced by m_PollTimer.
        /// </summary>
        public void SetupPolling()
        {
            if (true == detectionEnabled
                && false == IsPolling)
            {
                IsPolling = true;
                this.m_PollTimer?.Dispose();
                // First callback after 500 ms, then every PollingInterval (4000 ms); the state
                // argument is null and SendPollMessage ignores it.
                this.m_PollTimer = new System.Threading.Timer(new System.Threading.TimerCallback(this.SendPollMessage), null, 500, PollingInterval);
            }
        }

        public override void Dispose()
        {
            // The timer is stopped before base disposal, so a poll callback cannot write to the
            // port while the base tears it down.
            this.m_PollTimer?.Change(-1,-1);
            base.Dispose();

            _textSpirocom = null;
            this.m_PollTimer?.Dispose();
            this.m_PollTimer = null;
        }

        /// <summary>
        /// Builds the two-message list for an info read: a GET_SETTINGS command with a two-byte
        /// payload, then a GET_INFO_SWREVISION command with no payload. Their replies are handled
        /// by HandleDeviceRxData under command bytes 0x07 and 0x00.
        /// </summary>
        public List<Message> GetDongleInfoMessages()
        {
            List<Message> messages = new List<Message>();

            var settingsCommand = NorbelorDongleMessageHelper.CreateCommand(this,NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.GET_SETTINGS]);
            List<byte> settingsPayload = new List<byte>() { 0x09, 0xDF };
            settingsCommand.SetPayload(settingsPayload);
            // The size bytes 0x02, 0x00 agree with the two-byte payload just set; the
            // software-revision command below has no payload and so uses 0x00, 0x00.
            settingsCommand.SetPayloadSize(new List<byte>() { 0x02, 0x00 });

            messages.Add(settingsCommand);

            var swVersionCommand = NorbelorDongleMessageHelper.CreateCommand(this,NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.GET_INFO_SWREVISION]);
            swVersionCommand.SetPayloadSize(new List<byte>() { 0x00, 0x00 });

            messages.Add(swVersionCommand);
            return messages;
        }


        /// <summary>
        /// Returns one ENTER_SOFTWARE_UPDATE_MODE command with an empty payload; its reply is
        /// handled in the 0x08 branch of HandleDeviceRxData.
        /// </summary>
        public List<Message> GetDongleSoftwareUpdateModeMessages()
        {
            List<Message> messages = new List<Message>();

            var updateCommand = NorbelorDongleMessageHelper.CreateCommand(this,NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.ENTER_SOFTWARE_UPDATE_MODE]);
            updateCommand.SetPayloadSize(new List<byte>() { 0x00, 0x00 });

            messages.Add(updateCommand);

            return messages;
        }

        /// <summary>
        /// Starts an info read unless one is already running. Detection and polling are paused
        /// while the list sender transmits, and the two handlers subscribed below undo that pause
        /// whether the send succeeds or fails.
        /// </summary>
        public void GetDongleInfo()
        {
            if (false == IsReadingConfiguration)
            {
                IsReadingConfiguration = true;
                Device.logger.Debug("SpirocomDongle::GetDongleInfo");
                detectionEnabled = false;
                IsPolling = false;
                // The three empty strings are passed to the list sender unchanged; the success and
                // fail handlers below do not use the strings they receive.
                NorbelorListDataSender messageNorbelorListDataSender = new NorbelorListDataSender(this, GetDongleInfoMessages(), "", "", "");
                messageNorbelorListDataSender.MsgListSendFail += new OnMessageListSendFail(this.update_MsgListSendFail);
                messageNorbelorListDataSender.MsgListSendSuccess += new OnMessageListSendSuccess(this.update_MsgListSendSuccess);
                messageNorbelorListDataSender.StartTransmission();
            }
        }

        /// <summary>
        /// The base class sees every frame first. A frame of exactly 24 bytes is treated as a
        /// dongle message; any other length is passed to the parser for the current
        /// MiwiUnitProtocol.
        /// </summary>
        protected override void processRxMessage(List<byte> RxBuffer)
        {
            base.processRxMessage(RxBuffer);

            if (RxBuffer.Count == 24)
            {
                var message = new Communication.Messages.NorbelorDongleMessage(this);
                // If the frame cannot be parsed, it is logged and nothing else happens.
                if (message.CreateMessageFromList(RxBuffer))
                {
                    // The base RaiseEvent overload returns a bool. Only when it returns false does
                    // the dongle handle the message itself, and then only if
                    // IsValidConfigurationMessage accepts it; anything else is logged and shown to
                    // the user.
                    if (!RaiseEvent(USBSerialDeviceEvents.MessageReceived, message))
                    {
                        if (true == message.IsValidConfigurationMessage())
                        {
                            HandleDeviceRxData(message);
                        }
                        else
                        {
                            Device.logger.Error("A message that cannot be processed individually has arrived and noone was listening");
                            LordaDexMessageBox.Show("A message that cannot be processed individually has arrived and noone was listening", false);
                        }
                    }
                }
                else
                {

                    Device.logger.Error("CreateMessageFromList returned error at SpirocomDongle::processRxMessage");
                }
            }
            else
            {
                // An unrecognised protocol value drops the frame without a log entry.
                switch (MiwiUnitProtocol)
                {
                    case MiwiUnitProtocolType.ByteProtocol:
                        ProcessRxMessageUsingByteProtocol(RxBuffer);
                        break;
                    case MiwiUnitProtocolType.StringProtocol:
                        ProcessRxMessageUsingStringProtocol(RxBuffer);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Local overload for dongle events; unlike the base overload, it returns nothing. The cast
        /// means a non-null data object of another type throws InvalidCastException, while null is
        /// passed on as null.
        /// </summary>
        protected void RaiseEvent(SpiroDongleEvents e, object data = null)
        {
            switch (e)
            {
                case SpiroDongleEvents.NorbelorMessageRecieved:
                    if (null != NorbelorMessageRecieved)
                        NorbelorMessageRecieved(this, (NorbelorMessage)data);
                    break;

                default:
                    break;
            }
        }

        #region properties
        /// <summary>
        /// Looks up the stored status, falling back to NotSupported for a property that was never
        /// added.
        /// </summary>
        public DevicePropertyStatus IsDevicePropertySupported(SpirocomDongleProperties deviceProperty)
        {
            DevicePropertyStatus status = DevicePropertyStatus.NotSupported;

            if (true == _devicePropertySupported.ContainsKey(deviceProperty))
            {
                status = _devicePropertySupported[deviceProperty].Status;
            }

            return status;
        }
        /// <summary>
        /// Changes the status in place and ignores properties that are not in the table, so it
        /// never adds keys.
        /// </summary>
        private void UpdateDevicePropertyDictionary(SpirocomDongleProperties deviceProperty, DevicePropertyStatus status)
        {
            if (true == _devicePropertySupported.ContainsKey(deviceProperty))
            {
                _devicePropertySupported[deviceProperty].Status = status;
            }
        }
        #endregion properties
        /// <summary>
        /// Handles ASCII replies by matching each command's ExpectedResponse in turn: SW_REV,
        /// RADIO_NR, PROD_ID, DONGLE_QUERY, then firmware or voice update acks and command acks.
        /// The first match wins. A SW_REV reply asks for RADIO_NR and a RADIO_NR reply asks for
        /// PROD_ID, so each string poll runs through all three.
        /// </summary>
        private void ProcessRxMessageUsingStringProtocol(List<byte> RxBuffer)
        {
            // ASCII decoding gives one char per byte, which lets the string index from
            // IndexOf(':') be used directly as an index into RxBuffer in the branches below.
            string rxString = Encoding.ASCII.GetString(RxBuffer.ToArray(), 0, RxBuffer.Count);
            // Despite its name, this holds the position of the first ':' in the reply, or -1 if
            // there is none.
            int indexOfCrLf = rxString.IndexOf(':');

            if (rxString.Contains(SpirocomProtocol.COMMANDS[SpirocomProtocol.SpircomMessageID.SW_REV].ExpectedResponse))
            {

                try
                {
                    // Takes the text between the colon and the first NUL. With a colon at 3 and
                    // the NUL at 9, the length is 9 - 3 - 1 = 5, so Substring(4, 5) is read. With
                    // no NUL, IndexOf gives -1, the length goes negative, Substring throws, and
                    // the catch below reports it.
                    int strLength = rxString.IndexOf('\0') - indexOfCrLf - (1);
                    string swVersion = rxString.Substring(indexOfCrLf + 1, strLength);

                    // update dongle information object.
                    if (_textSpirocom == null)
                    {
                        // Made on first contact only. Its Removed handler clears the field again,
                        // so a later SW_REV reply creates a fresh unit.
                        _textSpirocom = new Spirocom(this, false);
                        _textSpirocom.DeviceType = CarWashType.Spirocom;
                        _textSpirocom.Removed += new MiwiDeviceEvent(this.HandleTextSpirocomRemoved);
                        this.AddMiwiDevice(_textSpirocom);

                    }
                    // Each SW_REV reply counts as a sign of life: the warning flag, the timeout
                    // timer and the no-connection count are reset, and a disabled unit is enabled
                    // again.
                    _textSpirocom.HasSentMessageTimeoutWarning = false;
                    _textSpirocom.SoftwareVersion = swVersion;
                    _textSpirocom.MessageTimeoutTimerReset();
                    _textSpirocom.NoConnectionCountReset();
                    if (false == _textSpirocom.Enabled)
                        _textSpirocom.Enabled = true;

                    // ask for opkort-nr
                    SendSpirocomStringMessage(SpirocomProtocol.SpircomMessageID.RADIO_NR);
                }
                catch (Exception e)
                {
                    // A failure is shown to the user with its stack trace and logged, so it does
                    // not reach the base receive path.
                    LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                    Device.logger.Error(e.Message);
                }

            }
            else if (rxString.Contains(SpirocomProtocol.COMMANDS[SpirocomProtocol.SpircomMessageID.RADIO_NR].ExpectedResponse))
            {
                // Ignored until a SW_REV reply has created the unit.
                if (null == _textSpirocom)
                    return;

                // Disrupts the timeout stepdown.
                _textSpirocom.MessageTimeoutTimerReset();
                _textSpirocom.NoConnectionCountReset();
                if (false == _textSpirocom.Enabled)
                    _textSpirocom.Enabled = true;

                // Set Opbord nr

                string tmpString = rxString.Substring(indexOfCrLf + 2, 4);

                // The four bytes after the colon and one more byte are read as a big-endian
                // number. For example 0x00 0x01 0x02 0x03 gives 0x00010203 = 66051.
                indexOfCrLf += 2;
                // Each byte is scaled by 256 for each position it sits from the end: lowest byte
                // first, highest byte last.
                uint ident = (uint)RxBuffer[indexOfCrLf + 3];
                ident += (uint)RxBuffer[indexOfCrLf + 2] * 0x00000100;
                ident += (uint)RxBuffer[indexOfCrLf + 1] * 0x00010000;
                ident += (uint)RxBuffer[indexOfCrLf] * 0x01000000;
                _textSpirocom.SerialNumber = ident;

                // Asks for the production id next; the reply is decoded the same way in the next
                // branch.
                SendSpirocomStringMessage(SpirocomProtocol.SpircomMessageID.PROD_ID);
            }
            else if (rxString.Contains(SpirocomProtocol.COMMANDS[SpirocomProtocol.SpircomMessageID.PROD_ID].ExpectedResponse))
            {
                // Ignored until a SW_REV reply has created the unit.
                if (null == _textSpirocom)
                    return;
                // Disrupts the timeout stepdown.
                _textSpirocom.MessageTimeoutTimerReset();
                _textSpirocom.NoConnectionCountReset();
                if (false == _textSpirocom.Enabled)
                    _textSpirocom.Enabled = true;

                // Set Opbord nr

                string tmpString = rxString.Substring(indexOfCrLf + 2, 4);

                // Same four-byte big-endian decoding as for the serial number, stored as
                // ProductionId.
                indexOfCrLf += 2;
                uint ident = (uint)RxBuffer[indexOfCrLf + 3];
                ident += (uint)RxBuffer[indexOfCrLf + 2] * 0x00000100;
                ident += (uint)RxBuffer[indexOfCrLf + 1] * 0x00010000;
                ident += (uint)RxBuffer[indexOfCrLf] * 0x01000000;
                _textSpirocom.ProductionId = ident;
            }
            else if (rxString.Contains(SpirocomProtocol.COMMANDS[SpirocomProtocol.SpircomMessageID.DONGLE_QUERY].ExpectedResponse))
            {
                // Disrupts the timeout stepdown.

                LordaDexMessageBox.Show("Got answer from spirocom dongle", false);
                // The message box appears even when no text unit exists; only the counter resets
                // depend on the unit.
                if (null == _textSpirocom)
                    return;
                _textSpirocom.MessageTimeoutTimerReset();

                _textSpirocom.NoConnectionCountReset();
                if (false == _textSpirocom.Enabled) _textSpirocom.Enabled = true;
            }
            else if (SpiroMessages.IsFwOrVoiceUpdateAckUsingStringProtocol(RxBuffer))
            {
                // The ack is raised to the base listeners as a RadioRxMessage with no target unit,
                // wrapping the raw bytes; a failure in a listener is shown and logged.
                try
                {
                    RaiseEvent(USBSerialDeviceEvents.MessageReceived, new RadioRxMessage(null, RxBuffer.ToArray(), this));
                }
                catch (Exception e)
                {
                    LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                    Device.logger.Error("error in software ack" + Environment.NewLine + e.Message + Environment.NewLine + e.StackTrace);
                }

                // An update ack refreshes the timeouts of every connected unit as well as the text
                // unit, not only the unit being updated.
                foreach (Spirocom device in m_connectedMiwiDevices)
                {
                    device.MessageTimeoutTimerReset();
                    device.NoConnectionCountReset();
                    if (false == device.Enabled)
                        device.Enabled = true;
                }

                if (null != _textSpirocom)
                {
                    _textSpirocom.MessageTimeoutTimerReset();
                    _textSpirocom.NoConnectionCountReset();
                    if (false == _textSpirocom.Enabled) _textSpirocom.Enabled = true;
                }
            }
            else if (SpiroMessages.IsCmdAckUsingStringProtocol(RxBuffer))
            {
                // The command ack is raised to listeners first, then the text unit's counters are
                // reset, all inside one try.
                try
                {
                    RaiseEvent(USBSerialDeviceEvents.MessageReceived, new RadioRxMessage(null, RxBuffer.ToArray(), this));

                    // Disrupts the timeout stepdown. Even if the device in question has been removed.
                    if (null != _textSpirocom)
                    {
                        _textSpirocom.MessageTimeoutTimerReset();
                        _textSpirocom.NoConnectionCountReset();
                        if (false == _textSpirocom.Enabled)
                            _textSpirocom.Enabled = true;
                    }
                }
                catch (Exception e)
                {
                    LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                    Device.logger.Error(e.Message);
                }
            }       
        }

        /// <summary>
        /// Called through the Removed event; it unsubscribes itself before clearing the field, so
        /// the unit no longer holds a reference back to this dongle.
        /// </summary>
        private void HandleTextSpirocomRemoved(IMiwiUnit miwiUnit)
        {
            if (_textSpirocom != null)
            {
                _textSpirocom.Removed -= new MiwiDeviceEvent(this.HandleTextSpirocomRemoved);
                _textSpirocom = null;
            }
        }

        /// <summary>
        /// Handles the byte protocol in fixed 36-byte frames. Each frame is taken off the front of
        /// the list before it is checked, so an invalid frame is still used up. Fewer than 36
        /// leftover bytes stay in the list that was passed in.
        /// </summary>
        private void ProcessRxMessageUsingByteProtocol(List<byte> RxBuffer)
        {
            //36 bytes is the full length of a rx message. Smaller than 36 is all other
            //type of message (i.e. ack message)
            while (RxBuffer.Count >= 36)
            {
                SpirocomMessages.RxSpirocomMessage message = SpiroMessages.TranslateBufferToSpirocomMessage(RxBuffer.Take(36).ToList(), this);
                RxBuffer.RemoveRange(0, 36);

                // A null result from the translation is skipped just like an invalid message.
                if (true == message?.IsValid())
                {
                    //Checks the dongle was ready to receive a message
                    var rxConfigurationMessage = message as SpirocomMessages.RxConfigurationMessage;
                    // Configuration messages are delivered to their unit as well as raised. Only
                    // an Ack can create a new unit; a Nack is only delivered.
                    if (null != rxConfigurationMessage)
                    {
                        if (true == rxConfigurationMessage.IsAck)
                        {
                            try
                            {
                                //Adds any device that might have been returned from a discover dongle message
                                CheckForNewDevice(rxConfigurationMessage);

                                //Deliver Ack to appropriate device
                                HandleSpiroUnitRxData(rxConfigurationMessage);
                            }
                            catch (Exception e)
                            {
                                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                                Device.logger.Error("error in software ack" + Environment.NewLine + e.Message + Environment.NewLine + e.StackTrace);
                            }
                        }
                        else if (true == rxConfigurationMessage.IsNack)
                        {
                            HandleSpiroUnitRxData(rxConfigurationMessage);
                        }
                    }
                    // Send out command to device in questions 
                    RaiseEvent(USBSerialDeviceEvents.MessageReceived, message);    // Sends it to NorbelorListSender

                    RefreshConnectionTimeouts(message);
                }
            }
        }

        /// <summary>
        /// While polling, only the unit whose EUI sent the frame is refreshed, and nothing happens
        /// if that EUI is unknown. When polling is off, every connected unit is refreshed.
        /// </summary>
        private void RefreshConnectionTimeouts(SpirocomMessages.RxSpirocomMessage message)
        {
            IMiwiUnit deviceToRefresh = GetDeviceFromEUI(message.Eui);

            if (IsPolling)        //Only disrupt if polling and timeout/Connection-count has an effect on the device.
            {
                deviceToRefresh?.MessageTimeoutTimerReset();
                deviceToRefresh?.NoConnectionCountReset();
                if ((null != deviceToRefresh) && (false == deviceToRefresh.Enabled))
                    deviceToRefresh.Enabled = true;
            }
            else
            {
                foreach (var device in m_connectedMiwiDevices)
                {
                    device.MessageTimeoutTimerReset();
                    device.NoConnectionCountReset();
                    if (false == device.Enabled)
                        device.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Builds a SpiroCom or InCom unit from a discovery reply, registers it, and asks it for
        /// its info. Any other device type is ignored.
        /// </summary>
        private void CreateIMiwiDevice(SpirocomMessages.RxConfigurationMessage message)
        {
            SpiroUnit newDevice;

            switch (message.GetIncomingDeviceType())
            {
                case MiwiDeviceTypes.SpiroCom:
                    newDevice = CreateSpirocom(message);
                    break;
                case MiwiDeviceTypes.InCom:
                    newDevice = CreateIncom(message);
                    break;
                default:
                    newDevice = null;
                    break;
            }

            if (newDevice != null)
            {
                AddMiwiDevice(newDevice);
                newDevice.GetDeviceInfo();
            }
        }

        /// <summary>
        /// Only InCom has a mock type; for any other type nothing is created or added.
        /// </summary>
        public void CreateMockDevice(MiwiDeviceTypes deviceType)
        {
            IMockDevice mockDevice;
            switch (deviceType)
            {
                case MiwiDeviceTypes.InCom:
                    mockDevice = CreateMockIncom();
                    break;
                default:
                    mockDevice = null;
                    break;
            }


            if (mockDevice != null)
            {
                this.AddMiwiDevice(mockDevice as SpiroUnit);
                (mockDevice as SpiroUnit).GetDeviceInfo();
            }
        }
        /// <summary>
        /// Sets the unit's EUI from the mock's MockEUI before adding it, so lookups by EUI can find
        /// it.
        /// </summary>
        public void CreateMockDevice(IMockDevice mockDevice)
        {
            if (mockDevice != null)
            {
                (mockDevice as SpiroUnit).EUI = new EUIObject(mockDevice.MockEUI);
                this.AddMiwiDevice(mockDevice as SpiroUnit);
                (mockDevice as SpiroUnit).GetDeviceInfo();
            }
        }

        /// <summary>
        /// Creates a unit only when the third command byte is 1 and no unit with this EUI is
        /// registered yet, so a repeated reply from a known unit adds nothing.
        /// </summary>
        private void CheckForNewDevice(SpirocomMessages.RxConfigurationMessage spirocomMessage)
        {
            int? cmdType = spirocomMessage?.Command[2];
            // The comparison with the nullable value is false when the message or its command is
            // null, so that case falls through.
            if (true == (1 == cmdType))
            {
                if (null == GetDeviceFromEUI(spirocomMessage.Eui))
                {
                    CreateIMiwiDevice(spirocomMessage);
                }
            }
        }

        /// <summary>
        /// The protocol version is the ASCII text from payload byte 5 up to the first zero byte.
        /// For example "1.4" gives Version 1.4. Text without a dot, or with non-numeric parts,
        /// makes the Version constructor throw, which the caller's catch reports.
        /// </summary>
        private Spirocom CreateSpirocom(SpirocomMessages.RxConfigurationMessage configurationMessage)
        {
            Spirocom spirocom = new Spirocom(this, true);
            spirocom.EUI = configurationMessage.Eui;
            spirocom.DeviceType = CarWashType.Spirocom;
            spirocom.SwProtocol = new Version(Encoding.ASCII.GetString(configurationMessage.Payload.Skip(5).TakeWhile(x => x != 0x00).ToArray()));
            return spirocom;
        }
        /// <summary>
        /// Same construction as CreateSpirocom, for an InCom unit.
        /// </summary>
        private InCom CreateIncom(SpirocomMessages.RxConfigurationMessage configurationMessage)
        {
            InCom incom = new InCom(this);
            incom.EUI = configurationMessage.Eui;
            incom.DeviceType = CarWashType.InCom;
            incom.SwProtocol = new Version(Encoding.ASCII.GetString(configurationMessage.Payload.Skip(5).TakeWhile(x => x != 0x00).ToArray()));
            return incom;
        }
        /// <summary>
        /// The EUI and protocol version come from the mock's own MockEUI and MockSoftwareProtocol
        /// values instead of a radio reply.
        /// </summary>
        private MockInCom CreateMockIncom()
        {
            var mockIncom = new MockInCom(this);
            mockIncom.EUI = new EUIObject(mockIncom.MockEUI);
            mockIncom.DeviceType = CarWashType.InCom;
            mockIncom.SwProtocol = new Version(mockIncom.MockSoftwareProtocol);

            return mockIncom;
        }

        /// <summary>
        /// Acts on dongle replies by their first command byte: 0x07 for settings (second byte 0 for
        /// SET, 1 for GET), 0x00 for info when the second and third bytes are both 1, and 0x08 for
        /// software update. A Nack generally marks Configuration as NotSupported.
        /// </summary>
        public override void HandleDeviceRxData(Communication.Messages.Message RxMessage)
        {
            var norbelorMessage = RxMessage as NorbelorMessage;
            // A message that is not a NorbelorMessage or has an empty command gives a null command
            // byte and falls to the default branch.
            var messageCommand =
                ((null != norbelorMessage) && (0 < norbelorMessage.CommandSizeInt))
                    ? norbelorMessage.Command[0]
                    : default(byte?);

            switch (messageCommand)
            {
                case 0x07:      // dongle settings
                    // SET replies change only the property status; the configuration value itself
                    // is not touched.
                    if (0x00 == norbelorMessage.Command[1])
                    {
                        switch (norbelorMessage.MessageType)
                        {
                            case NorbelorDongleMessage.MessageTypes.Ack:
                                UpdateDevicePropertyDictionary(SpirocomDongleProperties.Configuration, DevicePropertyStatus.Supported);
                                Device.logger.Debug("SpirocomDongle returned message with messageType Ack to SET DongleSettings");
                                break;
                            case NorbelorDongleMessage.MessageTypes.Nack:
                                UpdateDevicePropertyDictionary(SpirocomDongleProperties.Configuration, DevicePropertyStatus.NotSupported);
                                break;
                            case NorbelorDongleMessage.MessageTypes.Error:
                                UpdateDevicePropertyDictionary(SpirocomDongleProperties.Configuration, DevicePropertyStatus.NotSupported);
                                Device.logger.Error("SpirocomDongle returned message with messageType Error to SET DongleSettings");
                                break;
                            default:
                                break;
                        }
                    }
                    else if (0x01 == norbelorMessage.Command[1])
                    {
                        // A GET Ack rates the whole payload through EvaluateInput and stores its
                        // first byte. For example a payload of 0xFF leaves the status
                        // Uninitialized and CurrentConfiguration at 255.
                        switch (norbelorMessage.MessageType)
                        {
                            case NorbelorDongleMessage.MessageTypes.Ack:
                                EvaluateInput(SpirocomDongleProperties.Configuration, norbelorMessage.Payload.ToArray());
                                this.CurrentConfiguration = norbelorMessage.Payload[0];
                                break;
                            case NorbelorDongleMessage.MessageTypes.Nack:
                                UpdateDevicePropertyDictionary(SpirocomDongleProperties.Configuration, DevicePropertyStatus.NotSupported);
                                break;
                            case NorbelorDongleMessage.MessageTypes.Error:
                                Device.logger.Error("SpirocomDongle returned message with messageType Error to GET DongleSettings");
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case 0x00:      // dongle info
                    if ((0x01 == norbelorMessage.Command[1])
                        && (0x01 == norbelorMessage.Command[2]))
                    {
                        switch (norbelorMessage.MessageType)
                        {
                            case NorbelorDongleMessage.MessageTypes.Ack:
                                EvaluateInput(SpirocomDongleProperties.Configuration, norbelorMessage.Payload.ToArray());
                                // The whole payload, with surrounding whitespace trimmed, becomes
                                // SoftwareVersion. A value that fails the format check is still
                                // stored, and the user is warned.
                                this.SoftwareVersion = Encoding.ASCII.GetString(norbelorMessage.Payload.ToArray()).Trim();
                                if (false == this.ValidateSoftwareVersion(this.SoftwareVersion))
                                {
                                    LordaDexMessageBox.Show(OptionManager.GetOptionFormString("SpirocomDongleSwCorrupted"), true);
                                    Device.logger.Warn(OptionManager.GetOptionFormString("SpirocomDongleSwCorrupted"));
                                }
                                break;
                            case NorbelorDongleMessage.MessageTypes.Nack:
                                UpdateDevicePropertyDictionary(SpirocomDongleProperties.Configuration, DevicePropertyStatus.NotSupported);
                                break;
                            case NorbelorDongleMessage.MessageTypes.Error:
                                Device.logger.Error("SpirocomDongle returned message with messageType Error to GET DongleInfo");
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                // This branch does not check the second or third command bytes.
                case 0x08:      // dongle software update
                    switch (norbelorMessage.MessageType)
                    {
                        case NorbelorDongleMessage.MessageTypes.Ack:
                            Device.logger.Debug("SpirocomDongle returned message with messageType Ack to DongleSwUpdate");
                            break;
                        case NorbelorDongleMessage.MessageTypes.Nack:
                            UpdateDevicePropertyDictionary(SpirocomDongleProperties.Configuration, DevicePropertyStatus.NotSupported);
                            break;
                        case NorbelorDongleMessage.MessageTypes.Error:
                            Device.logger.Error("SpirocomDongle returned message with messageType Error to DongleSwUpdate");
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Null or empty input returns false without running the regex.
        /// </summary>
        private bool ValidateSoftwareVersion(string swVersion)
        {
            // Regular expression, that checks for valid SW version numbers.
            // The part after the second dot '.' is optional, but should start with a '-'. it's a suffix.
            if (false == string.IsNullOrEmpty(swVersion))
            {
                // Requires three two-digit groups separated by dots, followed by any number of "-"
                // plus alphanumeric suffixes. "01.02.03" and "01.02.03-rc1-b" match; "1.2.3" and
                // "01.02.03-" do not.
                var regexItem = new System.Text.RegularExpressions.Regex("^[0-9]{2}\\.[0-9]{2}\\.[0-9]{2}(-([a-zA-Z0-9])+)*$");
                return (regexItem.IsMatch(swVersion));
            }

            return false;
        }

        /// <summary>
        /// Supported if any input byte differs from 0xFF, otherwise Uninitialized. An empty array
        /// also counts as Uninitialized.
        /// </summary>
        private void EvaluateInput(SpirocomDongleProperties property, Byte[] input)
        {
            if (true == PropertyInitialized(input))
            {
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Supported);
            }
            else
            {
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Uninitialized);
            }
        }

        /// <summary>
        /// Returns at the first byte that is not 0xFF; only an all-0xFF or empty array gives false.
        /// </summary>
        private bool PropertyInitialized(Byte[] input)
        {
            foreach (Byte value in input)
            {
                if (PropertyInitialized(value))
                {
                    return true;
                }
            }
            return false;
        }

        private bool PropertyInitialized(Byte input)
        {
            if (input != 0xFF)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the message to the unit whose EUI matches. If no unit is found, or it is not a
        /// SpiroUnit, the message is dropped.
        /// </summary>
        private void HandleSpiroUnitRxData(SpirocomMessages.RxConfigurationMessage message)
        {
            if (message != null)
            {
                (GetDeviceFromEUI(message.Eui) as SpiroUnit)?.HandleDeviceRxData(message);
            }
        }

        /// <summary>
        /// Wraps the bytes with SpircomFormatter before they are written.
        /// </summary>
        public override void SendRawMessage(byte[] message)
        {
            Write(SpircomFormatter.FormatForSpirocomDongle(message));
        }

        /// <summary>
        /// Raw messages are written unchanged; all others are converted by AsSpirocomTxMessage.
        /// </summary>
        public override void SendRadioMessage(RadioTxMessage message)
        {
            if (message.RawMessage)
            {
                Write(message.messageData.ToArray());
            }
            else
            {
                Write(message.AsSpirocomTxMessage());
            }
        }

        /// <summary>
        /// Writes the string-protocol request for the given id, with no value.
        /// </summary>
        public void SendSpirocomStringMessage(SpirocomProtocol.SpircomMessageID messageID)
        {
            byte[] message = SpiroMessages.GetStringMessage(messageID);
            Write(message);
        }


        /// <summary>
        /// Same as the one-argument overload, but with a value passed on to GetStringMessage.
        /// </summary>
        public void SendSpirocomStringMessage(SpirocomProtocol.SpircomMessageID messageID, string value)
        {
            byte[] message = SpiroMessages.GetStringMessage(messageID, value);
            Write(message);
        }

        /// <summary>
        /// Clears the text unit and its handler before the base removal.
        /// </summary>
        protected override void RemoveMiwiDevice(IMiwiUnit device)
        {
            if (ReferenceEquals(device, this._textSpirocom))
            {
                this._textSpirocom.Removed -= new MiwiDeviceEvent(this.HandleTextSpirocomRemoved);
                this._textSpirocom = null;
            }
            base.RemoveMiwiDevice(device);
        }

        /// <summary>
        /// Timer callback. With the string protocol it restarts the SW_REV, RADIO_NR, PROD_ID
        /// chain; with the byte protocol it sends a three-byte RadioTxMessage addressed with the
        /// dongle itself.
        /// </summary>
        protected void SendPollMessage(object o)
        {
            if (false == IsPolling)
                return;

            switch (MiwiUnitProtocol)
            {
                case MiwiUnitProtocolType.StringProtocol:
                    SendSpirocomStringMessage(SpirocomProtocol.SpircomMessageID.SW_REV);
                    break;
                case MiwiUnitProtocolType.ByteProtocol:
                    SendRadioMessage(new RadioTxMessage(this, new byte[] { 0x00, 0x00, 0x01 }));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pings a single unit after a timeout strike, and only while polling. With the string
        /// protocol only the text unit can be pinged, so other units are skipped.
        /// </summary>
        protected void PingDevice(IMiwiUnit device)
        {
            if (false == IsPolling)
                return;

            switch (MiwiUnitProtocol)
            {
                case MiwiUnitProtocolType.StringProtocol:
                    if (ReferenceEquals(device, this._textSpirocom))
                    {
                        SendSpirocomStringMessage(SpirocomProtocol.SpircomMessageID.SW_REV); 
                    }
                    break;
                case MiwiUnitProtocolType.ByteProtocol:
                    SendRadioMessage(new RadioTxMessage(device, new byte[] { 0x00, 0x01, 0x01 }));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each timeout strike reported by the base class turns into one ping of that unit.
        /// </summary>
        protected override void OnMiwiDeviceMessageTimeOutStrike(IMiwiUnit device)
        {
            this.PingDevice(device);
        }

        /// <summary>
        /// Re-enables detection, ends the read, and restarts polling. SupportsConfiguration is only
        /// ever set true here, when ContainsAny matches CurrentConfiguration against 37 or 36, and
        /// otherwise keeps its old value.
        /// </summary>
        private void update_MsgListSendSuccess(object sender, int remainingMessages, string sucessString)
        {
            // These flags must be set before SetupPolling, which requires detectionEnabled true
            // and IsPolling false; GetDongleInfo cleared IsPolling.
            detectionEnabled = true;

            IsReadingConfiguration = false;

            if (true == CurrentConfiguration.ContainsAny(new byte[] { 37, 36 }))
            {
                SupportsConfiguration = true;
            }
            
            SetupPolling();
        }

        /// <summary>
        /// Mirrors the success handler, except that the same ContainsAny match sets
        /// SupportsConfiguration to false; with no match it keeps its old value.
        /// </summary>
        private void update_MsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            detectionEnabled = true;
            IsReadingConfiguration = false;
            if (true == CurrentConfiguration.ContainsAny(new byte[] { 37, 36 }))
            {
                SupportsConfiguration = false;
            }
            SetupPolling();
        }
        #endregion Methods
    }
}
