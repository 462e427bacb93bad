/*
 * Models one serially connected device and keeps a local copy of its settings, which it fills by
 * sending a batch of GET commands and decoding the replies. GetDeviceInfo queues the protocol
 * handshake plus the GetDeviceInfoMessages list on a NorbelorListDataSender. Each reply comes in
 * through processRxMessage, which hands it to HandleDeviceRxData unless an event listener takes
 * it. HandleDeviceRxData writes the decoded value into a notifying property and records in
 * _devicePropertySupported whether that setting is Supported, Uninitialized or NotSupported, and
 * ConvertSettingsToText turns the stored values back into display text. A one-shot timer, armed by
 * StartReconnectionTimer, re-adds the device to a SerialPortHandler when it fires.
 */
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Protocols;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace CytaDor.Devices
{
    /// <summary>
    /// Builds on USBSerialDevice. EUI, m_name, IsBusy, ConfigurationRead, PendingReconnection,
    /// logger, Write and the notify and event helpers used below are not declared in this class, so
    /// they come from the base chain.
    /// </summary>
    public class Ecb : USBSerialDevice
    {
        /// <summary>
        /// HandleDeviceRxData fills this with the reply bytes padded to at least three and
        /// reversed, so index 0 is the first part that ConvertSettingsToText shows. As an
        /// auto-property it raises no change notice itself, so the handler calls
        /// NotifyPropertyChanged after each assignment.
        /// </summary>
        public byte[] HardwareRevision { get; set; }
        public static int ConfigurationAddress { get; private set; } = 0x300000;

        #region Properties
        /// <summary>
        /// Has no backing field of its own. The getter decodes the base EUI with
        /// NorbelorBitConverter and yields 0 when EUI is null or not exactly four bytes long. The
        /// setter replaces EUI with a new EUIObject built from the converter's bytes for the value
        /// and then notifies.
        /// </summary>
        public uint SerialNumber
        {
            get
            {
                uint result = 0;
                if (EUI != null && EUI.Length == 4)
                {
                    result = NorbelorBitConverter.LittleEndianToUint32(EUI.ToArray());
                }
                return result;
            }
            set
            {
                EUI = new EUIObject(NorbelorBitConverter.GetBytesLittleEndian((uint)value).ToArray());
                NotifyPropertyChanged("SerialNumber");
            }
        }

        /// <summary>
        /// Backed by the base field m_name, which the constructor presets to the localized Ecb
        /// label. A name decoded from a reply keeps any NUL or whitespace bytes it carried; only
        /// DisplayString trims them, and only for display.
        /// </summary>
        public string DeviceName
        {
            get { return m_name; }
            set
            {
                m_name = value;
                NotifyPropertyChanged("DeviceName");
            }
        }

        /// <summary>
        /// HandleDeviceRxData sets this to a dotted string of two-digit parts. It stays null until
        /// such a reply arrives, and while it is null DisplayString leaves out the Sw: segment.
        /// </summary>
        public override string SoftwareVersion
        {
            get
            {
                return _softwareVersion;
            }
            set
            {
                _softwareVersion = value;
                NotifyPropertyChanged("SoftwareVersion");
            }
        }

        /// <summary>
        /// Rebuilt on every read from the option flags and the current values; each segment appears
        /// only when it is enabled and present. Example with both options on, name "Unit 7"
        /// followed by a NUL, version "01.02.03" and an EUI that decodes to 4660: "ECB: &lt;name
        /// label&gt;:Unit 7;Sw: 01.02.03;&lt;EUI label&gt;: 4660;". With both options off and no
        /// version it is just "ECB: ".
        /// </summary>
        public override string DisplayString
        {
            get
            {
                string result = "ECB: ";
                if (OptionManager.GetDeviceNameViewSettings() && !String.IsNullOrWhiteSpace(DeviceName))
                {
                    // Trim removes NUL, space, tab, LF and CR from both ends only; such characters
                    // inside the name stay. The name segment has no space after its colon, while
                    // the EUI segment below has one.
                    result += OptionManager.GetOptionFormString("DeviceName") + ":" + DeviceName.Trim(new char[] { (char)0x00, (char)' ', (char)'\t', (char)'\n', (char)'\r' }) + ";";
                }
                if (SoftwareVersion != null)
                {
                    result += "Sw: " + SoftwareVersion + ";";
                }
                if (OptionManager.GetEUIViewSettings() && EUI != null)
                {
                    // Prints the decoded SerialNumber rather than the raw EUI bytes, so an EUI
                    // that is present but not four bytes long shows as 0.
                    result += OptionManager.GetOptionFormString("EUI") + ": " + SerialNumber.ToString() + ";";
                }
                return result;
            }
        }

        /// <summary>
        /// Fixed at true. No state of this object changes it.
        /// </summary>
        public override bool SupportsConfigurationFile
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This and the settings properties below share one pattern: a private backing field plus
        /// NotifyPropertyChanged with the property's own name. The notice is raised on every
        /// assignment, even when the value does not change. HandleDeviceRxData writes these
        /// properties when replies arrive, and SetUninitializedProperty writes them by reflection.
        /// </summary>
        public bool TapStatic
        {
            get
            {
                return _tapStatic;
            }
            set
            {
                _tapStatic = value;
                NotifyPropertyChanged("TapStatic");
            }
        }

        /// <summary>
        /// Delay in milliseconds that StartReconnectionTimer passes to Timer.Change as the due
        /// time, so OnReconnectTimer runs about four seconds after the timer is armed.
        /// </summary>
        private int _reconnectWait = 4000;
        /// <summary>
        /// Holds one of the cylinderVolumes values, or 0. HandleDeviceRxData replaces any reply
        /// that is not in that table with 0 and marks the setting Uninitialized.
        /// </summary>
        public ushort CylinderVolume
        {
            get
            {
                return _cylinderVolume;
            }
            set
            {
                _cylinderVolume = value;
                NotifyPropertyChanged("CylinderVolume");
            }
        }

        /// <summary>
        /// HandleDeviceRxData caps replies at MaxBarForProperty before assigning them. The setter
        /// itself accepts any ushort.
        /// </summary>
        public ushort SafetyMargin
        {
            get
            {
                return _safetyMargin;
            }
            set
            {
                _safetyMargin = value;
                NotifyPropertyChanged("SafetyMargin");
            }
        }

        /// <summary>
        /// Capped like SafetyMargin when read from a device reply. The same cap applies to
        /// LowPressure, TapPressure and ReEntryLowCylinder.
        /// </summary>
        public ushort LowCylinder
        {
            get
            {
                return _lowCylinder;
            }
            set
            {
                _lowCylinder = value;
                NotifyPropertyChanged("LowCylinder");
            }
        }

        public ushort LowPressure
        {
            get
            {
                return _lowPressure;
            }
            set
            {
                _lowPressure = value;
                NotifyPropertyChanged("LowPressure");
            }
        }

        /// <summary>
        /// Maps the text shown for each selectable cylinder to the number the device exchanges.
        /// HandleDeviceRxData accepts only these four numbers. ConvertSettingsToText looks the text
        /// up by number, so 0 or any number not listed yields null text. Adding an entry here makes
        /// that number both accepted and displayable.
        /// </summary>
        public static readonly Dictionary<string, ushort> cylinderVolumes = new Dictionary<string, ushort>() { { "6.7 l", 6700 }, { "6.8 l", 6800 }, { "8.0 l", 8000 }, { "9.0 l", 9000 } };

        /// <summary>
        /// Holds a consumptionValues value or 0. Unlike the cylinder volume, the reply handler sets
        /// other numbers to 0 without logging them.
        /// </summary>
        public ushort ConsumptionLtrMin
        {
            get
            {
                return _consumptionLrtMin;
            }
            set
            {
                _consumptionLrtMin = value;
                NotifyPropertyChanged("ConsumptionLtrMin");
            }
        }

        /// <summary>
        /// Plays the same role as cylinderVolumes. A received 55 is not listed, so the handler
        /// stores 0, and ConvertSettingsToText then returns null for it.
        /// </summary>
        public static readonly Dictionary<string, ushort> consumptionValues = new Dictionary<string, ushort>() { { "50 L/min", 50 }, { "58 L/min", 58 } };

        public ushort TapPressure
        {
            get
            {
                return _tapPressure;
            }
            set
            {
                _tapPressure = value;
                NotifyPropertyChanged("TapPressure");
            }
        }

        /// <summary>
        /// Raw selector byte from the device. ConvertSettingsToText names only the three TapStr
        /// constants of NorbelorProtocolForEcb and returns null for any other byte.
        /// </summary>
        public byte TapStr
        {
            get
            {
                return _tapStr;
            }
            set
            {
                _tapStr = value;
                NotifyPropertyChanged("TapStr");
            }
        }

        /// <summary>
        /// Signed offset taken from a single reply byte. A value outside MinUtc..MaxUtc is still
        /// stored, but it marks the setting Uninitialized.
        /// </summary>
        public sbyte Utc
        {
            get
            {
                return _utc;
            }
            set
            {
                _utc = value;
                NotifyPropertyChanged("Utc");
            }
        }

        /// <summary>
        /// Upper cap for five ushort settings decoded from replies: SafetyMargin, LowCylinder,
        /// LowPressure, TapPressure and ReEntryLowCylinder. A decoded 450 is stored as 300, while
        /// 300 and lower pass unchanged.
        /// </summary>
        public static readonly ushort MaxBarForProperty = 300;
        /// <summary>
        /// MaxUtc and MinUtc are inclusive bounds for Utc. -12 and 12 count as valid; -13 or 13
        /// mark the setting Uninitialized.
        /// </summary>
        public static readonly sbyte MaxUtc = 12;
        public static readonly sbyte MinUtc = -12;

        /// <summary>
        /// True only when the reply byte is exactly 0x01. It is decoded from replies carrying the
        /// EcoAckFFWdraw setting id.
        /// </summary>
        public bool EcoAck
        {
            get
            {
                return _ecoAck;
            }
            set
            {
                _ecoAck = value;
                NotifyPropertyChanged("EcoAck");
            }
        }

        public bool RapidDeployment
        {
            get
            {
                return _rapidDeployment;
            }
            set
            {
                _rapidDeployment = value;
                NotifyPropertyChanged("RapidDeployment");
            }
        }

        /// <summary>
        /// ASCII text from the device. Unlike the other values, an empty payload still reaches the
        /// decode and gives an empty string, because the handler tests only for a null payload.
        /// </summary>
        public string RapidDeploymentString
        {
            get
            {
                return _rapidDeploymentString;
            }
            set
            {
                _rapidDeploymentString = value;
                NotifyPropertyChanged("RapidDeploymentString");
            }
        }

        public static ushort RapidDeploymentStringMinimunLength { get; private set; } = 4;

        public ushort ReEntryLowCylinder
        {
            get
            {
                return _reEntryLowCylinder;
            }
            set
            {
                _reEntryLowCylinder = value;
                NotifyPropertyChanged("ReEntryLowCylinder");
            }
        }

        public bool AlertEnabled
        {
            get
            {
                return _alertEnabled;
            }
            set
            {
                _alertEnabled = value;
                NotifyPropertyChanged("AlertEnabled");
            }
        }

        /// <summary>
        /// A mode byte, not a flag. ConvertSettingsToText maps the Off, On and Auto constants to
        /// localized words and shows any other byte as the localized Uninitialized text.
        /// </summary>
        public byte FiftyPercWDEcoAck
        {
            get
            {
                return _fiftyPercWDEcoAck;
            }
            set
            {
                _fiftyPercWDEcoAck = value;
                NotifyPropertyChanged("FiftyPercWDEcoAck");
            }
        }

        /// <summary>
        /// Unlike the properties above, assigning this raises no change notice. ResetSettingChanged
        /// clears it, and AnySettingsChanged reports the same field to callers that use the base
        /// type.
        /// </summary>
        public bool EcbSettingsChanged
        {
            get
            {
                return _ecbSettingsChanged;
            }
            set
            {
                _ecbSettingsChanged = value;
            }
        }

        public override bool AnySettingsChanged
        {
            get
            {
                return _ecbSettingsChanged;
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Support status for each setting, filled once by CreateEcbPropertyDictionary with all
        /// nineteen EcbProperties entries. UpdateDevicePropertyDictionary changes only keys already
        /// present, so that setup has to finish before any reply is handled, which the constructor
        /// ensures.
        /// </summary>
        private Dictionary<EcbProperties, EcbProperty> _devicePropertySupported;
        /// <summary>
        /// Decides whether a NACK to a Details query adds the setting's name to
        /// _unsuportedPropertiesList. EnableUnsupportedPropertyLog sets it and clears the list when
        /// enabling.
        /// </summary>
        private bool _logUnsupportedProperties;
        private List<string> _unsuportedPropertiesList;
        /// <summary>
        /// Set only by StartReconnectionTimer, which is also the only place that gives the timer a
        /// finite due time. OnReconnectTimer therefore finds it set.
        /// </summary>
        private SerialPortHandler _serialPortHandler;
        /// <summary>
        /// Used as a one-shot timer: every Change call in this class passes an infinite period, so
        /// each arming yields at most one callback, which runs on a thread-pool thread.
        /// </summary>
        private System.Threading.Timer _reconnectTimer;
        private bool _tapStatic;
        private ushort _cylinderVolume;
        private ushort _safetyMargin;
        private ushort _lowCylinder;
        private ushort _lowPressure;
        private ushort _consumptionLrtMin;
        private ushort _tapPressure;
        private byte _tapStr;
        private sbyte _utc;
        private bool _ecoAck;
        private bool _rapidDeployment;
        private string _rapidDeploymentString;
        private ushort _reEntryLowCylinder;
        private bool _alertEnabled;
        private byte _fiftyPercWDEcoAck;
        private bool _ecbSettingsChanged = false;
        #endregion

        /// <summary>
        /// The base constructor runs first with the serial port. The dictionary must exist before
        /// CreateEcbPropertyDictionary fills it, and both must be ready before any reply reaches
        /// HandleDeviceRxData.
        /// </summary>
        public Ecb(ISerialport serialport) : base(serialport)
        {
            this.DeviceType = EDeviceType.Ecb;
            // The name starts as the localized Ecb label and stays so until a DeviceName reply
            // replaces it.
            this.m_name = OptionManager.GetOptionFormString("Ecb");
            _devicePropertySupported = new Dictionary<EcbProperties, EcbProperty>();
            _unsuportedPropertiesList = new List<string>();
            CreateEcbPropertyDictionary();
            ConfigurationRead = false; // New devices needs to read configuration file also for Processor firmware upgrade.
            // The single-argument Timer constructor leaves the timer unarmed. Nothing runs until
            // StartReconnectionTimer sets a due time.
            _reconnectTimer = new Timer(OnReconnectTimer);
        }

        /// <summary>
        /// Stops the reconnect timer first so that no new callback can start. It then waits for a
        /// callback already running to finish before the base releases the port.
        /// Timer.Dispose(WaitHandle) returns false when the timer was already disposed; in that
        /// case nothing is awaited and the field keeps its value.
        /// </summary>
        public override void Dispose()
        {
            _reconnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
            using (var reconnectDisposeEvent = new ManualResetEvent(false))
            {
                if (_reconnectTimer != null && _reconnectTimer.Dispose(reconnectDisposeEvent))
                {
                    // Blocking here means OnReconnectTimer has finished re-adding this device
                    // before base.Dispose runs.
                    reconnectDisposeEvent.WaitOne();
                    _reconnectTimer = null;
                }
            }
            base.Dispose();
        }

        #region Public methods

        /// <summary>
        /// Looks the setting up in _devicePropertySupported. A key that was never registered reads
        /// as NotSupported, the same as a setting the device refused, and every registered setting
        /// also starts as NotSupported until a reply changes it.
        /// </summary>
        public DevicePropertyStatus IsDevicePropertySupported(EcbProperties deviceProperty)
        {
            DevicePropertyStatus result = DevicePropertyStatus.NotSupported;
            if (_devicePropertySupported.ContainsKey(deviceProperty))
            {
                result = _devicePropertySupported[deviceProperty].Status;
            }
            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Changes the Status of an existing entry in place and silently ignores keys that were
        /// never registered. It never adds entries, so CreateEcbPropertyDictionary fixes the set of
        /// tracked settings.
        /// </summary>
        private void UpdateDevicePropertyDictionary(EcbProperties deviceProperty, DevicePropertyStatus status)
        {
            if (_devicePropertySupported.ContainsKey(deviceProperty))
            {
                _devicePropertySupported[deviceProperty].Status = status;
            }
        }

        /// <summary>
        /// Registers each of the nineteen settings with status NotSupported and its name as text.
        /// Dictionary.Add throws on a duplicate key, so this can run only once per instance. A
        /// setting left out here can never report any status but NotSupported from
        /// IsDevicePropertySupported.
        /// </summary>
        private void CreateEcbPropertyDictionary()
        {
            _devicePropertySupported.Add(EcbProperties.SerialNumber, new EcbProperty(EcbProperties.SerialNumber, DevicePropertyStatus.NotSupported, "SerialNumber"));
            _devicePropertySupported.Add(EcbProperties.SoftwareVersion, new EcbProperty(EcbProperties.SoftwareVersion, DevicePropertyStatus.NotSupported, "SoftwareVersion"));
            _devicePropertySupported.Add(EcbProperties.DeviceName, new EcbProperty(EcbProperties.DeviceName, DevicePropertyStatus.NotSupported, "DeviceName"));
            _devicePropertySupported.Add(EcbProperties.TapStatic, new EcbProperty(EcbProperties.TapStatic, DevicePropertyStatus.NotSupported, "TapStatic"));
            _devicePropertySupported.Add(EcbProperties.HardwareRevision, new EcbProperty(EcbProperties.HardwareRevision, DevicePropertyStatus.NotSupported, "HardwareRevision"));
            _devicePropertySupported.Add(EcbProperties.CylinderVolume, new EcbProperty(EcbProperties.CylinderVolume, DevicePropertyStatus.NotSupported, "CylinderVolume"));
            _devicePropertySupported.Add(EcbProperties.SafetyMargin, new EcbProperty(EcbProperties.SafetyMargin, DevicePropertyStatus.NotSupported, "SafetyMargin"));
            _devicePropertySupported.Add(EcbProperties.LowCylinder, new EcbProperty(EcbProperties.LowCylinder, DevicePropertyStatus.NotSupported, "LowCylinder"));
            _devicePropertySupported.Add(EcbProperties.LowPressure, new EcbProperty(EcbProperties.LowPressure, DevicePropertyStatus.NotSupported, "LowPressure"));
            _devicePropertySupported.Add(EcbProperties.ConsumptionLtrMin, new EcbProperty(EcbProperties.ConsumptionLtrMin, DevicePropertyStatus.NotSupported, "ConsumptionLtrMin"));
            _devicePropertySupported.Add(EcbProperties.TapPressure, new EcbProperty(EcbProperties.TapPressure, DevicePropertyStatus.NotSupported, "TapPressure"));
            _devicePropertySupported.Add(EcbProperties.TapStr, new EcbProperty(EcbProperties.TapStr, DevicePropertyStatus.NotSupported, "TapStr"));
            _devicePropertySupported.Add(EcbProperties.Utc, new EcbProperty(EcbProperties.Utc, DevicePropertyStatus.NotSupported, "Utc"));
            _devicePropertySupported.Add(EcbProperties.EcoAck, new EcbProperty(EcbProperties.EcoAck, DevicePropertyStatus.NotSupported, "EcoAck"));
            _devicePropertySupported.Add(EcbProperties.RapidDeployment, new EcbProperty(EcbProperties.RapidDeployment, DevicePropertyStatus.NotSupported, "RapidDeployment"));
            _devicePropertySupported.Add(EcbProperties.RapidDeploymentString, new EcbProperty(EcbProperties.RapidDeploymentString, DevicePropertyStatus.NotSupported, "RapidDeploymentString"));
            _devicePropertySupported.Add(EcbProperties.ReEntryLowCylinder, new EcbProperty(EcbProperties.ReEntryLowCylinder, DevicePropertyStatus.NotSupported, "ReEntryLowCylinder"));
            _devicePropertySupported.Add(EcbProperties.AlertEnabled, new EcbProperty(EcbProperties.AlertEnabled, DevicePropertyStatus.NotSupported, "AlertEnabled"));
            _devicePropertySupported.Add(EcbProperties.FiftyPercWDEcoAck, new EcbProperty(EcbProperties.FiftyPercWDEcoAck, DevicePropertyStatus.NotSupported, "FiftyPercWDEcoAck"));
        }

        /// <summary>
        /// Builds one GET command for each of seventeen settings, each addressed to this device.
        /// HandleDeviceRxData matches the replies by their command bytes, not by their position in
        /// this list, so the order here does not decide how a reply is decoded.
        /// </summary>
        public List<Message> GetDeviceInfoMessages()
        {
            List<Message> commandsMessages = new List<Message>
            {NorbelorMessageHelper.CreateCommand(this, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.GET_SERIAL_NUMBER]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.GET_DEVICE_NAME]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_TAP_STATIC]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_TAP_STR]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_CYLINDER_VOLUME]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_SAFETY_MARGIN]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_LOW_CYLINDER]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_LOW_PRESSURE]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_CONSUMPTION_LTR_MIN]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_TAP_PRESSURE]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_UTC]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_ECO_ACK]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_RAPID_DEPLOYMENT]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_RAPID_DEPLOYMENT_STRING]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_REENTRY_LOW_CYLINDER]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_ALERT_ENABLED]),
             NorbelorMessageHelper.CreateCommand(this, NorbelorProtocolForEcb.COMMANDS[NorbelorProtocolForEcb.EcbCommandID.GET_50P_WD_ECO_ACK])
             };

            return commandsMessages;
        }

        /// <summary>
        /// Starts a read of all settings unless a transfer is already running; in that case the
        /// call does nothing and gives no signal. IsBusy is set before the sender starts and is
        /// cleared by whichever of the three end handlers fires, so at most one read started here
        /// runs at a time.
        /// </summary>
        public void GetDeviceInfo()
        {
            if (!IsBusy)
            {
                IsBusy = true;
                List<Message> dataCommands = NorbelorMessageHelper.GetNorbelorProtocolHandshakeMessages(this);
                dataCommands.AddRange(GetDeviceInfoMessages());
                // The sender receives localized failure and success texts plus an empty third
                // text.
                NorbelorListDataSender msgSender = new NorbelorListDataSender(this, dataCommands, OptionManager.GetOptionFormString("FailedLoadConfiguration"), OptionManager.GetOptionFormString("LoadConfigurationSuccess"), "");
                // All three end handlers clear IsBusy and set ConfigurationRead, so a failed or
                // aborted read still releases the guard. Only the success handler also raises the
                // display string change.
                msgSender.ThreadAborted += new OnThreadAborted(DataSender_ThreadAborted);
                msgSender.MsgListSendSuccess += new OnMessageListSendSuccess(update_MsgListSendSuccess);
                msgSender.MsgListSendFail += new OnMessageListSendFail(update_MsgListSendFail);
                msgSender.StartTransmission();
            }
        }

        /// <summary>
        /// Sends REBOOT and removes the device without waiting for any reply. Setting
        /// PendingReconnection to true is what later lets AbortReconnectionAttempt act. The
        /// settings-changed flag is cleared first, so AnySettingsChanged reads false afterwards.
        /// </summary>
        public void RebootDevice()
        {
            NorbelorMessageHelper.CreateCommand(this, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.REBOOT]).Send();
            PendingReconnection = true;
            ResetSettingChanged();
            Remove();
        }

        /// <summary>
        /// Runs the same sequence as RebootDevice but leaves PendingReconnection false.
        /// AbortReconnectionAttempt then treats the device as not reconnecting and only logs an
        /// error.
        /// </summary>
        public void TurnOffDevice()
        {
            NorbelorMessageHelper.CreateCommand(this, NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.TURN_OFF]).Send();
            PendingReconnection = false;
            ResetSettingChanged();
            Remove();
        }

        /// <summary>
        /// Acts only while a reconnection is pending: it clears the flag, disarms the timer so that
        /// a callback not yet due will not run, and removes the device again. Change does not stop
        /// a callback that has already begun on the timer thread.
        /// </summary>
        public void AbortReconnectionAttempt()
        {
            if (PendingReconnection)
            {
                PendingReconnection = false;
                _reconnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
                Remove();
            }
            else
            {
                logger.Error("Tried to abort reconnection of a device that was not reconnecting");
            }
        }

        /// <summary>
        /// Stores the handler that OnReconnectTimer will re-add the device to, then arms a single
        /// callback after _reconnectWait milliseconds. Calling it again before the callback
        /// replaces the stored handler and restarts the full wait.
        /// </summary>
        public void StartReconnectionTimer(SerialPortHandler serialPortHandler)
        {
            _serialPortHandler = serialPortHandler;
            _reconnectTimer.Change(_reconnectWait, Timeout.Infinite);
        }

        /// <summary>
        /// Enabling starts a fresh list. Disabling only stops collection and keeps the names
        /// already gathered for GetUnsupportedProperties. A Details NACK that arrives while
        /// collection is off is never listed, even if collection is enabled later.
        /// </summary>
        public void EnableUnsupportedPropertyLog(bool enable)
        {
            if (enable)
            {
                _unsuportedPropertiesList.Clear();
            }
            _logUnsupportedProperties = enable;
        }

        #region Settings Conversion


        /// <summary>
        /// Turns one stored setting, named as text, into the string shown to the user. It reads
        /// only local values and sends nothing. Booleans map to localized word pairs, table-backed
        /// numbers to their table text, and other numbers to plain decimal. An unknown name returns
        /// the localized EnterValidString text, and some known names can return null, as noted
        /// below.
        /// </summary>
        public string ConvertSettingsToText(string propertyToRead)
        {
            string value = null;
            switch (propertyToRead)
            {
                case "DeviceName":
                    value = DeviceName;
                    break;
                case "SerialNumber":
                    // SerialNumber is derived from EUI, so this shows "0" when EUI is missing or
                    // not four bytes long.
                    value = (SerialNumber).ToString();
                    break;
                case "SoftwareVersion":
                    value = SoftwareVersion;
                    break;
                case "HardwareRevision":
                    // Takes the first three stored bytes, pads with 0 when the array is shorter or
                    // null, and prints each as at least two decimal digits. Examples: stored {1,
                    // 2} gives "01.02.00", null gives "00.00.00", and a byte of 255 prints as
                    // "255" because D2 sets only a minimum width.
                    List<byte> completeRevision = new List<byte>();
                    for (byte i = 0; i < 3; i++)
                    {
                        byte thisByte = HardwareRevision == null || HardwareRevision.Length <= i ? (byte)0x00 : HardwareRevision[i];
                        completeRevision.Add(thisByte);
                    }
                    value = String.Format("{0}.{1}.{2}",
                        completeRevision[0].ToString("D2"), completeRevision[1].ToString("D2"), completeRevision[2].ToString("D2"));
                    break;
                case "TapStatic":
                    value = TapStatic ? OptionManager.GetOptionFormString("Static") : OptionManager.GetOptionFormString("Dynamic");
                    break;
                case "CylinderVolume":
                    // On a dictionary, FirstOrDefault returns a default pair with a null key when
                    // no entry matches, so a volume of 0 or an unlisted number returns null.
                    value = cylinderVolumes.FirstOrDefault(x => x.Value == CylinderVolume).Key;
                    break;
                case "SafetyMargin":
                    value = SafetyMargin.ToString();
                    break;
                case "LowCylinder":
                    value = LowCylinder.ToString();
                    break;
                case "LowPressure":
                    value = LowPressure.ToString();
                    break;
                case "ConsumptionLtrMin":
                    // Uses the same reverse lookup as the cylinder case, so it also returns null
                    // for 0 or an unlisted number.
                    value = consumptionValues.FirstOrDefault(x => x.Value == ConsumptionLtrMin).Key;
                    break;
                case "TapPressure":
                    value = TapPressure.ToString();
                    break;
                case "TapStr":
                    // The inner switch has no default branch, so a TapStr byte that matches none
                    // of the three constants leaves value null.
                    switch (TapStr)
                    {
                        case NorbelorProtocolForEcb.TapStrETAP: //ETAP
                            value = "ETAP";
                            break;
                        case NorbelorProtocolForEcb.TapStrTAP:
                            value = "TAP";
                            break;
                        case NorbelorProtocolForEcb.TapStrTRP: //TRP
                            value = "TRP";
                            break;
                    }
                    break;
                case "Utc":
                    // Plain signed decimal, such as "-5" or "3", with no plus sign for positive
                    // offsets.
                    value = Utc.ToString();
                    break;
                case "EcoAck":
                    value = EcoAck ? OptionManager.GetOptionFormString("On") : OptionManager.GetOptionFormString("Off");
                    break;
                case "FiftyPercWDEcoAck":
                    // Unlike TapStr, an unknown byte here has a defined result: the localized
                    // Uninitialized text.
                    switch (FiftyPercWDEcoAck)
                    {
                        case NorbelorProtocolForEcb.FiftyPercWDEcoAckOff:
                            value = OptionManager.GetOptionFormString("Off");
                            break;
                        case NorbelorProtocolForEcb.FiftyPercWDEcoAckOn:
                            value = OptionManager.GetOptionFormString("On");
                            break;
                        case NorbelorProtocolForEcb.FiftyPercWDEcoAckAuto:
                            value = OptionManager.GetOptionFormString("Auto");
                            break;
                        default:
                            value = OptionManager.GetOptionFormString("Uninitialized");
                            break;
                    }
                    break;
                case "RapidDeployment":
                    value = RapidDeployment ? OptionManager.GetOptionFormString("On") : OptionManager.GetOptionFormString("Off");
                    break;
                case "RapidDeploymentString":
                    // Returned exactly as received. It is null until a reply sets it and carries
                    // '?' wherever the ASCII decode met a byte above 0x7F.
                    value = RapidDeploymentString;
                    break;
                case "ReEntryLowCylinder":
                    value = ReEntryLowCylinder.ToString();
                    break;
                case "AlertEnabled":
                    value = AlertEnabled ? OptionManager.GetOptionFormString("Enabled") : OptionManager.GetOptionFormString("Disabled");
                    break;
                default:
                    // An unrecognized setting name gives a localized prompt text, not null.
                    value = OptionManager.GetOptionFormString("EnterValidString");
                    break;
            }
            return value;
        }
        #endregion

        /// <summary>
        /// Builds a header and then one " \n - name" item for each collected name, in arrival order
        /// and with repeats kept. Example: names Utc and TapStr give "&lt;header&gt;: \n \n - Utc
        /// \n - TapStr". With no names, appending the null accumulator adds nothing, so only the
        /// header and ": \n" remain.
        /// </summary>
        public string GetUnsupportedProperties()
        {
            string value = OptionManager.GetOptionFormString("UnsupportedSettings") + ": \n";
            string unsupportedPropertiesString = null;
            foreach (string property in _unsuportedPropertiesList)
            {
                unsupportedPropertiesString = unsupportedPropertiesString + " \n - " + property;
            }
            value += unsupportedPropertiesString;
            return value;
        }

        /// <summary>
        /// Decodes one reply in four levels. Command[0] picks the Info or Settings group,
        /// Command[1] picks the setting, Command[2] tells a value reply (CPROP_Value) from a
        /// support query (CPROP_Details), and MessageType tells DATA from NACK. Combinations not
        /// listed have no effect. Once the command is non-empty, indexes 1 and 2 are read directly,
        /// so replies need at least three command bytes.
        /// </summary>
        public override void HandleDeviceRxData(Message RxMessage)
        {
            // The call in processRxMessage always passes the NorbelorMessage it has just built.
            NorbelorMessage message = RxMessage as NorbelorMessage;
            if (message.CommandSizeInt > 0)
            {
                switch (message.Command[0])
                {
                    // Info replies carry the message size limit and the identifying values: serial
                    // number, software and hardware version, and name.
                    case NorbelorProtocol.Info:
                        switch (message.Command[1])
                        {
                            case NorbelorProtocol.MaximumMessageSize:
                                if (message.Command[2] == (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value)
                                {
                                    switch (message.MessageType)
                                    {
                                        case (byte)NorbelorProtocol.MessageType.DATA:
                                            if (message.PayloadSizeInt > 0)
                                            {
                                                // Accepts the reported limit only within
                                                // DefaultMessageSize..MaximumProtocolMessageSize. A
                                                // value outside that range, or an empty payload,
                                                // falls back to DefaultMessageSize and logs an
                                                // error. This limit is not tracked in the property
                                                // dictionary, and a NACK for it is ignored.
                                                NorbelorMessageSize = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                                if (NorbelorMessageSize > (uint)NorbelorProtocol.MaximumProtocolMessageSize || NorbelorMessageSize < (uint)NorbelorProtocol.DefaultMessageSize)
                                                {
                                                    logger.Error("MaximumMessageSize is not between default and MaximumProtocol size:" + NorbelorMessageSize.ToString());
                                                    NorbelorMessageSize = (uint)NorbelorProtocol.DefaultMessageSize;
                                                }
                                            }
                                            else
                                            {
                                                logger.Error("Received empty MaximumMessageSize");
                                                NorbelorMessageSize = (uint)NorbelorProtocol.DefaultMessageSize;
                                            }
                                            break;
                                    }
                                }
                                break;
                            case NorbelorProtocol.SerialNumber:
                                switch (message.Command[2])
                                {
                                    // The same pattern repeats for every setting below. A Value
                                    // DATA reply with bytes sets the status through EvaluateInput
                                    // and stores the decoded value. An empty Value DATA reply
                                    // marks the setting Uninitialized and keeps the old value. A
                                    // Value NACK marks it NotSupported. A Details DATA reply marks
                                    // it Supported, and a Details NACK marks it NotSupported and
                                    // lists its name when collection is on.
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.SerialNumber, message.Payload.ToArray());
                                                    // The SerialNumber setter rebuilds EUI from this
                                                    // number, so both the getter and DisplayString
                                                    // reflect the new value.
                                                    SerialNumber = NorbelorBitConverter.LittleEndianToUint32(message.Payload.ToArray());
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.SerialNumber, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.SerialNumber, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.SerialNumber, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.SerialNumber, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("SerialNumber");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocol.SoftwareVersion:
                                // For the software version only Value replies are handled; a
                                // Details reply for it has no effect, so its status changes only
                                // through Value DATA and NACK.
                                if (message.Command[2] == (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value)
                                {
                                    switch (message.MessageType)
                                    {
                                        case (byte)NorbelorProtocol.MessageType.DATA:
                                            if (message.PayloadSizeInt > 0)
                                            {
                                                // Pads the version to three bytes and reverses it
                                                // into display order. For example, payload 03 02 01
                                                // gives "01.02.03". Two bytes a b become a b 0 and
                                                // then "00.b.a". One byte a becomes a 0 0, shown as
                                                // "00.00.a". With more than three bytes,
                                                // only the first three entries after reversing are
                                                // shown, which are the last three payload bytes.
                                                EvaluateInput(EcbProperties.SoftwareVersion, message.Payload.ToArray());
                                                //Revert byte oreder;
                                                List<byte> blist = new List<byte>(message.Payload);
                                                while (blist.Count < 3)
                                                {
                                                    blist.Add((byte)0x00);
                                                }

                                                blist.Reverse();
                                                SoftwareVersion = String.Format("{0:D2}.{1:D2}.{2:D2}", blist[0], blist[1], blist[2]); ;
                                            }
                                            else
                                            {
                                                UpdateDevicePropertyDictionary(EcbProperties.SoftwareVersion, DevicePropertyStatus.Uninitialized);
                                            }
                                            break;
                                        case (byte)NorbelorProtocol.MessageType.NACK:
                                            UpdateDevicePropertyDictionary(EcbProperties.SoftwareVersion, DevicePropertyStatus.NotSupported);
                                            break;
                                    }
                                }
                                break;
                            case NorbelorProtocol.HardwareVersion:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.HardwareRevision, message.Payload.ToArray());
                                                    //Revert byte oreder;
                                                    List<byte> revBytes = new List<byte>(message.Payload);
                                                    // Uses the same pad-and-reverse as the software
                                                    // version, but keeps the bytes. For payload 05 00 02
                                                    // the array becomes {02, 00, 05}, shown as
                                                    // "02.00.05". A payload longer than three bytes
                                                    // keeps every byte in the array, though
                                                    // ConvertSettingsToText shows only the first three.
                                                    while (revBytes.Count < 3)
                                                    {
                                                        revBytes.Add((byte)0x00);
                                                    }

                                                    revBytes.Reverse();
                                                    HardwareRevision = revBytes.ToArray();
                                                    // HardwareRevision is an auto-property, so the
                                                    // change notice has to be raised here by hand.
                                                    NotifyPropertyChanged("HardwareRevision");
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.HardwareRevision, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.HardwareRevision, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.HardwareRevision, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.HardwareRevision, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("HardwareRevision");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocol.DeviceName:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.DeviceName, message.Payload.ToArray());
                                                    // The ASCII decode keeps every byte position,
                                                    // including NUL padding, and turns each byte above
                                                    // 0x7F into '?'. EvaluateInput runs first, so an
                                                    // all-0xFF payload marks the name Uninitialized yet
                                                    // still stores a string of '?' characters.
                                                    DeviceName = System.Text.Encoding.ASCII.GetString(message.Payload.ToArray());
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.DeviceName, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.DeviceName, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.DeviceName, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.DeviceName, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("DeviceName");
                                                break;
                                        }
                                        break;
                                }
                                break;
                        }
                        break;
                    case NorbelorProtocol.Settings:
                        switch (message.Command[1])
                        {
                            case NorbelorProtocolForEcb.TapStatic:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.TapStatic, message.Payload.ToArray());
                                                    // Only 0x01 means static. 0x00, 0xFF and every other
                                                    // byte read as false, so an all-0xFF reply leaves
                                                    // the status Uninitialized and TapStatic false.
                                                    TapStatic = message.Payload[0] == 0x01;
                                                }
                                                else
                                                    UpdateDevicePropertyDictionary(EcbProperties.TapStatic, DevicePropertyStatus.Uninitialized);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapStatic, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapStatic, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapStatic, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("TapStatic");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.CylinderVolume:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.CylinderVolume, message.Payload.ToArray());
                                                    CylinderVolume = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                                    // EvaluateInput may have marked the setting
                                                    // Supported just before. A number missing from
                                                    // cylinderVolumes overrides that with Uninitialized
                                                    // and resets the value to 0. Example: a decoded 7000
                                                    // is not among 6700, 6800, 8000 and 9000, so it is
                                                    // logged and replaced, which raises two change
                                                    // notices, first for 7000 and then for 0.
                                                    if (!cylinderVolumes.ContainsValue(CylinderVolume))
                                                    {
                                                        logger.Error("Received a cylinder value not expected:" + CylinderVolume.ToString());
                                                        CylinderVolume = 0;
                                                        UpdateDevicePropertyDictionary(EcbProperties.CylinderVolume, DevicePropertyStatus.Uninitialized);
                                                    }
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.CylinderVolume, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.CylinderVolume, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.CylinderVolume, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.CylinderVolume, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("CylinderVolume");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.ConsumptionLtrMin:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.ConsumptionLtrMin, message.Payload.ToArray());
                                                    ConsumptionLtrMin = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());
                                                    // Applies the same check as the cylinder volume,
                                                    // against 50 and 58, but logs nothing. A decoded 55
                                                    // quietly becomes 0 with status Uninitialized.
                                                    if (!consumptionValues.ContainsValue(ConsumptionLtrMin))
                                                    {
                                                        ConsumptionLtrMin = 0;
                                                        UpdateDevicePropertyDictionary(EcbProperties.ConsumptionLtrMin, DevicePropertyStatus.Uninitialized);
                                                    }
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.ConsumptionLtrMin, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.ConsumptionLtrMin, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.ConsumptionLtrMin, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.ConsumptionLtrMin, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("ConsumptionLtrMin");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.SafetyMargin:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.SafetyMargin, message.Payload.ToArray());
                                                    ushort tempSafetyMargin = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());

                                                    // The cap changes only the value, never the status.
                                                    // A two-byte all-0xFF payload decodes to 65535, is
                                                    // marked Uninitialized by EvaluateInput and is
                                                    // stored as 300.
                                                    if (tempSafetyMargin > MaxBarForProperty)
                                                    {
                                                        SafetyMargin = MaxBarForProperty;
                                                    }
                                                    else
                                                    {
                                                        SafetyMargin = tempSafetyMargin;
                                                    }
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.SafetyMargin, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.SafetyMargin, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.SafetyMargin, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.SafetyMargin, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("SafetyMargin");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.LowCylinder:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.LowCylinder, message.Payload.ToArray());
                                                    ushort tempLowCylinder = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());

                                                    // Same cap and same all-0xFF edge case as
                                                    // SafetyMargin.
                                                    if (tempLowCylinder > MaxBarForProperty)
                                                    {
                                                        LowCylinder = MaxBarForProperty;
                                                    }
                                                    else
                                                    {
                                                        LowCylinder = tempLowCylinder;
                                                    }
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.LowCylinder, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.LowCylinder, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.LowCylinder, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.LowCylinder, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("LowCylinder");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.LowPressure:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.LowPressure, message.Payload.ToArray());
                                                    ushort tempLowPressure = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());

                                                    // Same cap and same all-0xFF edge case as
                                                    // SafetyMargin.
                                                    if (tempLowPressure > MaxBarForProperty)
                                                    {
                                                        LowPressure = MaxBarForProperty;
                                                    }
                                                    else
                                                    {
                                                        LowPressure = tempLowPressure;
                                                    }
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.LowPressure, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.LowPressure, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.LowPressure, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.LowPressure, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("LowPressure");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.TapPressure:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.TapPressure, message.Payload.ToArray());
                                                    ushort tempTapPressure = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());

                                                    // Same cap and same all-0xFF edge case as
                                                    // SafetyMargin.
                                                    if (tempTapPressure > MaxBarForProperty)
                                                    {
                                                        TapPressure = MaxBarForProperty;
                                                    }
                                                    else
                                                    {
                                                        TapPressure = tempTapPressure;
                                                    }
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.TapPressure, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapPressure, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapPressure, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapPressure, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("TapPressure");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.TapStr:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.TapStr, message.Payload.ToArray());
                                                    // Only the first payload byte is stored, while
                                                    // EvaluateInput looks at all bytes. A payload {FF,
                                                    // 01} is therefore marked Supported even though
                                                    // TapStr becomes 0xFF.
                                                    TapStr = message.Payload[0];
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.TapStr, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapStr, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapStr, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.TapStr, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("TapStr");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.Utc:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    // Utc skips EvaluateInput; its status comes only
                                                    // from the range check. The byte is read as two's
                                                    // complement, so 0xF6 is -10 and counts as
                                                    // Supported, and 0xFF is -1 and is also Supported,
                                                    // unlike settings checked through EvaluateInput.
                                                    // 0x0D is 13, which marks the setting Uninitialized
                                                    // while the value is still stored.
                                                    Utc = (sbyte)message.Payload[0];
                                                    if (Utc > MaxUtc || Utc < MinUtc)
                                                    {
                                                        UpdateDevicePropertyDictionary(EcbProperties.Utc, DevicePropertyStatus.Uninitialized);
                                                    }
                                                    else
                                                    {
                                                        UpdateDevicePropertyDictionary(EcbProperties.Utc, DevicePropertyStatus.Supported);
                                                    }

                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.Utc, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.Utc, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.Utc, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.Utc, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("Utc");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.EcoAckFFWdraw:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.EcoAck, message.Payload.ToArray());
                                                    // Replies with the EcoAckFFWdraw setting id carry
                                                    // the EcoAck flag, and again only 0x01 reads as
                                                    // true.
                                                    EcoAck = (message.Payload[0] == 0x01 ? true : false);
                                                }
                                                else
                                                    UpdateDevicePropertyDictionary(EcbProperties.EcoAck, DevicePropertyStatus.Uninitialized);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.EcoAck, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.EcoAck, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.EcoAck, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("EcoAck");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.FiftyPercWDEcoAck:

                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.FiftyPercWDEcoAck, message.Payload.ToArray());
                                                    // The raw byte is stored unchanged. Turning it into
                                                    // Off, On, Auto or Uninitialized text happens only
                                                    // in ConvertSettingsToText.
                                                    FiftyPercWDEcoAck = message.Payload[0];
                                                }
                                                else
                                                    UpdateDevicePropertyDictionary(EcbProperties.FiftyPercWDEcoAck, DevicePropertyStatus.Uninitialized);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.FiftyPercWDEcoAck, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.FiftyPercWDEcoAck, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.FiftyPercWDEcoAck, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("FiftyPercWDEcoAck");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.RapidDeployment:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.RapidDeployment, message.Payload.ToArray());
                                                    // Only 0x01 turns rapid deployment on; every other
                                                    // byte turns it off.
                                                    RapidDeployment = message.Payload[0] == 0x01;
                                                }
                                                else
                                                    UpdateDevicePropertyDictionary(EcbProperties.RapidDeployment, DevicePropertyStatus.Uninitialized);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.RapidDeployment, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.RapidDeployment, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.RapidDeployment, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("RapidDeployment");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.RapidDeploymentString:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                // The test here is for a null payload, not for its
                                                // length. An empty payload passes, EvaluateInput
                                                // marks it Uninitialized because it has no byte
                                                // other than 0xFF, and the stored text becomes
                                                // empty.
                                                if (message.Payload != null)
                                                {
                                                    EvaluateInput(EcbProperties.RapidDeploymentString, message.Payload.ToArray());
                                                    RapidDeploymentString = System.Text.Encoding.ASCII.GetString(message.Payload.ToArray());
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.RapidDeploymentString, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.RapidDeploymentString, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.RapidDeploymentString, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.RapidDeploymentString, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("RapidDeploymentString");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.ReEntryLowCylinder:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.ReEntryLowCylinder, message.Payload.ToArray());
                                                    ushort tempReEntryLowCylinder = NorbelorBitConverter.ToUInt16(message.Payload.ToArray());

                                                    // Same cap and same all-0xFF edge case as
                                                    // SafetyMargin.
                                                    if (tempReEntryLowCylinder > MaxBarForProperty)
                                                    {
                                                        ReEntryLowCylinder = MaxBarForProperty;
                                                    }
                                                    else
                                                    {
                                                        ReEntryLowCylinder = tempReEntryLowCylinder;
                                                    }
                                                }
                                                else
                                                {
                                                    UpdateDevicePropertyDictionary(EcbProperties.ReEntryLowCylinder, DevicePropertyStatus.Uninitialized);
                                                }
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.ReEntryLowCylinder, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.ReEntryLowCylinder, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.ReEntryLowCylinder, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("ReEntryLowCylinder");
                                                break;
                                        }
                                        break;
                                }
                                break;
                            case NorbelorProtocolForEcb.AlertEnabled:
                                switch (message.Command[2])
                                {
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Value:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                if (message.PayloadSizeInt > 0)
                                                {
                                                    EvaluateInput(EcbProperties.AlertEnabled, message.Payload.ToArray());
                                                    // Only 0x01 means enabled, which
                                                    // ConvertSettingsToText shows as the localized
                                                    // Enabled text.
                                                    AlertEnabled = message.Payload[0] == 0x01;
                                                }
                                                else
                                                    UpdateDevicePropertyDictionary(EcbProperties.AlertEnabled, DevicePropertyStatus.Uninitialized);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.AlertEnabled, DevicePropertyStatus.NotSupported);
                                                break;
                                        }
                                        break;
                                    case (byte)NorbelorProtocol.CommandPropertyID.CPROP_Details:
                                        switch (message.MessageType)
                                        {
                                            case (byte)NorbelorProtocol.MessageType.DATA:
                                                UpdateDevicePropertyDictionary(EcbProperties.AlertEnabled, DevicePropertyStatus.Supported);
                                                break;
                                            case (byte)NorbelorProtocol.MessageType.NACK:
                                                UpdateDevicePropertyDictionary(EcbProperties.AlertEnabled, DevicePropertyStatus.NotSupported);
                                                LogUnsuportedProperty("AlertEnabled");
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

        /// <summary>
        /// Passes the bytes straight to the base Write. There is no message framing and no IsBusy
        /// check in this class.
        /// </summary>
        public override void SendRawMessage(byte[] message)
        {
            Write(message);
        }

        /// <summary>
        /// Runs the base processing first, then parses the buffer into a NorbelorMessage. A parsed
        /// message goes to RaiseEvent, and only when that returns false does this device decode it
        /// itself, provided IsValidConfigurationMessage accepts it. An unclaimed message that fails
        /// that check is logged and shown in a message box. A buffer that fails to parse is only
        /// logged.
        /// </summary>
        protected override void processRxMessage(List<byte> RxBuffer)
        {
            base.processRxMessage(RxBuffer);
            NorbelorMessage message = new NorbelorMessage(this);
            if (message.CreateMessageFromList(RxBuffer))
            {
                if (!RaiseEvent(USBSerialDeviceEvents.MessageReceived, message))
                {
                    if (message.IsValidConfigurationMessage())
                    {
                        HandleDeviceRxData(message);
                    }
                    else
                    {
                        logger.Error("A message that cannot be processed individually has arrived and noone was listening");
                        LordaDexMessageBox.Show("A message that cannot be processed individually has arrived and noone was listening", false);
                    }
                }
            }
            else
            {
                logger.Error("CreateMessageFromList returned error at Ecb::processRxMessage");
            }
        }

        /// <summary>
        /// Appends without checking for repeats, so a Details NACK that arrives twice lists the
        /// name twice in GetUnsupportedProperties.
        /// </summary>
        private void LogUnsuportedProperty(string name)
        {
            if (_logUnsupportedProperties)
            {
                _unsuportedPropertiesList.Add(name);
            }
        }

        /// <summary>
        /// Marks a setting Supported when any payload byte differs from 0xFF, and Uninitialized
        /// when every byte is 0xFF or there are none. Example: {FF, FF} gives Uninitialized and
        /// {FF, 00} gives Supported. Callers run it before storing the decoded value, so later
        /// checks such as the cylinder table can still lower the status.
        /// </summary>
        private void EvaluateInput(EcbProperties property, byte[] input)
        {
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
        /// Returns true at the first byte that is not 0xFF. An empty array falls through to false.
        /// </summary>
        private bool PropertyInitialized(byte[] input)
        {
            foreach (byte b in input)
            {
                if (PropertyInitialized(b))
                {
                    return true;
                }
            }
            return false;
        }

        private bool PropertyInitialized(byte input)
        {
            return input != 0xFF;
        }

        /// <summary>
        /// Sets a setting by its property name through reflection and leaves its status
        /// Uninitialized whether the assignment worked or threw. Enum.Parse runs before the try, so
        /// a name that is not an EcbProperties member throws ArgumentException to the caller.
        /// Convert.ChangeType adapts the value to the property type, so SafetyMargin with the int
        /// 40 becomes the ushort 40 and raises the usual notice. A value that cannot be converted,
        /// such as 70000 for a ushort, throws OverflowException, which is logged. The caps applied
        /// to replies are not applied on this path.
        /// </summary>
        public override void SetUninitializedProperty(string propertyName, object value)
        {
            EcbProperties parsedProperty = (EcbProperties)Enum.Parse(typeof(EcbProperties), propertyName);
            try
            {
                Type type = this.GetType().GetProperty(propertyName).PropertyType;
                dynamic convertedValue = Convert.ChangeType(value, type);
                this.GetType().GetProperty(propertyName).SetValue(this, convertedValue, null);
                UpdateDevicePropertyDictionary(parsedProperty, DevicePropertyStatus.Uninitialized);
            }
            catch (Exception e)
            {
                logger.Error(e);
                UpdateDevicePropertyDictionary(parsedProperty, DevicePropertyStatus.Uninitialized);
            }
        }

        /// <summary>
        /// Clears the flag through the setter that raises no notice. RebootDevice and TurnOffDevice
        /// call it before removing the device.
        /// </summary>
        public override void ResetSettingChanged()
        {
            EcbSettingsChanged = false;
        }

        /// <summary>
        /// Ends a read started by GetDeviceInfo. This handler and both other end handlers set
        /// ConfigurationRead to true, so the flag means the read finished, not that it succeeded.
        /// Only this success path raises the display string change, so listeners can rebuild text
        /// from the new values.
        /// </summary>
        void update_MsgListSendSuccess(object sender, int remainingMessages, string sucessString)
        {
            IsBusy = false;
            ConfigurationRead = true;
            InvokeDisplaystringChanged(this);
        }

        /// <summary>
        /// On failure, releases IsBusy and sets ConfigurationRead just as success does, but raises
        /// no display string change, so the text shown for the device stays as it was.
        /// </summary>
        void update_MsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            IsBusy = false;
            ConfigurationRead = true;
        }

        /// <summary>
        /// Runs if the sender's thread is aborted. It does the same cleanup as the failure path, so
        /// a later GetDeviceInfo can start again.
        /// </summary>
        void DataSender_ThreadAborted(object sender)
        {
            IsBusy = false;
            ConfigurationRead = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread once the wait set by StartReconnectionTimer has passed. It
        /// disarms the timer, re-adds this same object to the stored SerialPortHandler through
        /// AddExistingMockSerialDevice, clears PendingReconnection and raises the reconnected
        /// event, in that order. Listeners therefore see the device added and no longer pending,
        /// and Dispose waits for this callback to finish.
        /// </summary>
        private void OnReconnectTimer(object obj)
        {
            _reconnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
            _serialPortHandler.AddExistingMockSerialDevice(this);
            PendingReconnection = false;
            InvokeDeviceReconnected(this);
        }

        #endregion
    }
}
