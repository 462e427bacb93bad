/*
 * Represents one unit reached through a parent dongle. It keeps the unit's identity and byte-sized
 * settings, turns configuration reply messages into those values and into a status per property,
 * formats the values as display text, and shuts the unit down. A reply enters through
 * HandleCommonSettings, a protected helper for derived classes. It reads the group, property and
 * command bytes, stores payload data through property setters that raise change notifications, and
 * records Supported, NotSupported or Uninitialized status in _devicePropertySupported. Shutdown
 * sends one turn-off message through SpiroMessageListDataSender. Its success or fail callback then
 * starts a one-shot timer that calls Remove. Several virtual members throw NotImplementedException
 * unless a derived class overrides them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using CytaDor.Communication;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Messages.SpirocomMessages;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Utilities;

namespace CytaDor.Devices
{
    public class SpiroUnit : IMiwiUnit
    {
        /// <summary>
        /// One-shot timer that calls RemoveDevice. The constructor creates it disabled, and
        /// SetupRemoveDeviceDelayTimer starts it after a turn-off attempt. System.Threading.Timer
        /// runs the callback on a thread-pool thread, not the caller's thread.
        /// </summary>
        protected System.Threading.Timer _removeDeviceDelayTimer;
        /// <summary>
        /// Delay in milliseconds between the end of the turn-off send and removal of this unit,
        /// because System.Threading.Timer due times are in milliseconds.
        /// </summary>
        public const int RemoveDeviceTimerTime = 2000;

        // keep track of the different supported settings
        protected Dictionary<SpirocomProperties, DeviceProperty> _devicePropertySupported;
        /// <summary>
        /// Off by default, so LogUnsuportedProperty records nothing until
        /// EnableUnsupportedPropertyLog(true) is called.
        /// </summary>
        protected bool _logUnsupportedProperties = false;
        /// <summary>
        /// Names of properties the device rejected with a nack to a GET. A property that is nacked
        /// more than once is added again each time, because a List keeps duplicates.
        /// </summary>
        protected List<string> _unsuportedPropertiesList;

        /// <summary>
        /// Builds a new Version instance on every read, so compare it by value rather than by
        /// reference.
        /// </summary>
        public System.Version PrymeBlueAsRadioTypeVersion
        {
            get { return new System.Version(9, 8, 0); }
        }

        #region Properties

        protected string _deviceName;

        /// <summary>
        /// Created up front so HwRevision is never null before any reply arrives.
        /// HandleCommonSettings fills it in place through SetHwRevisionValues rather than replacing
        /// it.
        /// </summary>
        protected HwRevisionSetting _hwRevisionSetting = new HwRevisionSetting();

        public byte SpirocomDeviceType { get; set; }

        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        // Unit settings
        protected byte _vpuSetting;
        protected byte _vpuAmpSetting;
        protected byte _connectionTypeSetting;
        protected byte _lockedGroupSetting;
        protected byte _muteMicSetting;
        protected byte _teamTalkSetting;
        protected byte _radioTypeSetting;
        protected byte _bluetoothTypeSetting;
        protected byte _countrySelectionSetting;
        protected byte _turnOffTimeSetting;

        /// <summary>
        /// Stays 0 until the ProductionId setter runs. _hasProductionId records whether that has
        /// happened, because 0 alone cannot tell an unset id from a real one.
        /// </summary>
        private uint _productionId;
        /// <summary>
        /// Once set to true by the ProductionId setter, nothing in this class sets it back to
        /// false. DisplayString uses it to decide whether to show the production id.
        /// </summary>
        private bool _hasProductionId = false;

        /// <summary>
        /// Null until SoftwareVersion is assigned. The SoftwareVersion getter returns null in that
        /// state.
        /// </summary>
        protected System.Version _swVersion;
        /// <summary>
        /// Display form of _swVersion, which drops a zero fourth component. DisplayString and
        /// ConvertCommonSettingsToText("SwVersion") read this field rather than SoftwareVersion.
        /// </summary>
        protected string _swVersionUI;
        /// <summary>
        /// Starts as new Version(), which prints as "0.0".
        /// ConvertCommonSettingsToText("SwProtocol") therefore returns "0.0" until a protocol reply
        /// is parsed.
        /// </summary>
        protected System.Version _swProtocol = new System.Version();

        /// <summary>
        /// The setter stores the byte and raises the change notification on every assignment, even
        /// when the value is unchanged. The other byte settings below follow the same pattern.
        /// </summary>
        public byte VpuSetting
        {
            get { return _vpuSetting; }
            set
            {
                _vpuSetting = value;
                NotifyPropertyChanged("VpuSetting");
            }
        }
        public byte VpuAmpSetting
        {
            get { return _vpuAmpSetting; }
            set
            {
                _vpuAmpSetting = value;
                NotifyPropertyChanged("VpuAmpSetting");
            }
        }
        public byte ConnectionTypeSetting
        {
            get { return _connectionTypeSetting; }
            set
            {
                _connectionTypeSetting = value;
                NotifyPropertyChanged("ConnectionTypeSetting");
            }
        }
        public byte LockedGroupSetting
        {
            get { return _lockedGroupSetting; }
            set
            {
                _lockedGroupSetting = value;
                NotifyPropertyChanged("LockedGroupSetting");
            }
        }
        public byte MuteMicSetting
        {
            get { return _muteMicSetting; }
            set
            {
                _muteMicSetting = value;
                NotifyPropertyChanged("MuteMicSetting");
            }
        }

        public byte TeamTalkSetting
        {
            get { return _teamTalkSetting; }
            set
            {
                _teamTalkSetting = value;
                NotifyPropertyChanged("TeamTalkSetting");
            }
        }

        /// <summary>
        /// Setting for the type of radio detecting Spirocom should automatically connect to
        ///</summary>
        public byte RadioTypeSetting
        {
            get { return _radioTypeSetting; }
            set
            {
                // HandleCommonSettings can assign this twice for one reply, first with the raw
                // byte and then with the remapped value, so listeners may see two notifications.
                _radioTypeSetting = value;
                NotifyPropertyChanged("RadioTypeSetting");
            }
        }

        /// <summary>
        /// Set how to pair with dedicated PrymeBlue device
        /// </summary>
        public byte BluetoothTypeSetting
        {
            get { return _bluetoothTypeSetting; }
            set
            {
                _bluetoothTypeSetting = value;
                NotifyPropertyChanged("BluetoothTypeSetting");
            }
        }

        public byte CountrySelectionSetting
        {
            get { return _countrySelectionSetting; }
            set
            {
                _countrySelectionSetting = value;
                NotifyPropertyChanged("CountrySelectionSetting");
            }
        }

        public byte TurnOffTimeSetting
        {
            get { return _turnOffTimeSetting; }
            set
            {
                _turnOffTimeSetting = value;
                NotifyPropertyChanged("TurnOffTimeSetting");
            }
        }

        /// <summary>
        /// The value is not announced through NotifyPropertyChanged. DisplayString shows it once
        /// the setter has run at least once, even when the value set is 0.
        /// </summary>
        public uint ProductionId
        {
            set
            {
                _productionId = value;

                // Mark the us as having production Id after it has been set
                _hasProductionId = true;
            }

            get
            {
                return _productionId;
            }
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Base text is empty, so DisplayString starts with ": " unless a derived class overrides
        /// this.
        /// </summary>
        protected virtual string DisplayName
        {
            get { return ""; }
        }

        /// <summary>
        /// Builds the label from optional parts that are each controlled by an OptionManager view
        /// flag. Example: with the name option on, DeviceName " Unit\0" and _swVersionUI "1.2.3",
        /// the result is ": " + the DeviceName option text + ":Unit;Sw: 1.2.3;".
        /// </summary>
        public override string DisplayString
        {
            get
            {
                string str = DisplayName + ": ";

                // NUL is not whitespace to IsNullOrWhiteSpace. A name made only of NUL bytes
                // passes this check, trims to empty, and leaves an empty name between ":" and ";".
                if (OptionManager.GetDeviceNameViewSettings() && !string.IsNullOrWhiteSpace(DeviceName))
                {
                    // Device names come from fixed-length payloads and may carry NUL padding, so
                    // NUL is trimmed along with ordinary whitespace.
                    char[] charsToTrim = { '\0', ' ', '\t', '\n', '\r' };

                    str = str + OptionManager.GetOptionFormString("DeviceName") + ":" +
                        DeviceName.Trim(charsToTrim) + ";";
                }

                // The software version part is added whenever a version string exists; no view
                // option controls it.
                if (_swVersionUI != null)
                {
                    str = str + "Sw: " + _swVersionUI + ";";
                }

                if (OptionManager.GetEUIViewSettings() && EUI != null)
                {
                    // Prints SerialNumber under the EUI label. SerialNumber gives 0 when EUI is
                    // not exactly four bytes long.
                    str = str + OptionManager.GetOptionFormString("EUI") + ": " + SerialNumber.ToString() + ";";
                }

                // Unlike the other parts, this one is prefixed with a space and has no trailing
                // semicolon.
                if (OptionManager.GetSerialNumberViewSettings() && _hasProductionId)
                {
                    str = str + " " + OptionManager.GetOptionFormString("prodID") + ": " + ProductionId.ToString();
                }

                return str;
            }
        }

        #endregion

        #region Abstract properties and methods

        public override string SoftwareVersion
        {
            get
            {
                // Returns null before any version has been assigned, so callers must handle a
                // missing version.
                if (_swVersion == null)
                {
                    return null;
                }

                return _swVersion.ToString();
            }

            set
            {
                // new Version throws for a null, empty or malformed string, for example "1.x".
                // Callers in HandleCommonSettings catch this. On a throw, _swVersion and
                // _swVersionUI keep their previous values.
                _swVersion = new Version(value);
                if (_swVersion == null)
                {
                    _swVersionUI = null;
                }
                else if (_swVersion.Revision == 0)
                {
                    _swVersionUI = _swVersion.ToString(3);
                }
                else
                {
                    _swVersionUI = _swVersion.ToString();
                }

            }
        }

        /// <summary>
        /// SerialNumber return EUI since they are the same
        /// The value is currently used to identify the device
        /// </summary>
        public uint SerialNumber
        {
            get
            {
                // Any EUI whose Length is not 4 gives 0. This includes the eight-byte EUI set in
                // the constructor, so the serial number reads 0 until a four-byte EUI is stored.
                if (EUI == null || EUI.Length != 4)
                {
                    return 0;
                }

                // ToArray copies the EUI bytes before conversion, so Utility.ByteArrayToUint32
                // receives a plain byte array.
                return Utility.ByteArrayToUint32(EUI.ToArray());
            }

            set
            {
                // Replaces the whole EUI object and then signals a display-string change, because
                // DisplayString shows this value.
                EUI = new EUIObject(Utility.Uint32ToByteArray(value));
                InvokeDisplaystringChanged(this);
            }
        }

        public HwRevisionSetting HwRevision
        {
            get
            {
                return _hwRevisionSetting;
            }

            set
            {
                _hwRevisionSetting = value;
            }
        }

        public System.Version SwProtocol
        {
            get
            {
                return _swProtocol;
            }

            set
            {
                _swProtocol = value;
            }
        }

        public string BluetoothFwVersion { get; set; }

        // Cast Dongle property to derived type for easy of use
        public SpirocomDongle SpiroDongle
        {
            get
            {
                // The as cast returns null when the base Dongle is not a SpirocomDongle, rather
                // than throwing.
                return Dongle as SpirocomDongle;
            }

            set
            {
                Dongle = value;
            }
        }

        /// <summary>
        /// Fixed timeout value this unit reports to the message handling in its base class.
        /// </summary>
        protected override int MessageTimeoutTime
        {
            get
            {
                return 9000;
            }
        }

        /// <summary>
        /// Returns the static radio type dictionary.
        /// </summary>
        public static readonly Dictionary<string, byte> SpirocomRadioTypes = new Dictionary<string, byte>()
        {
            {OptionManager.GetOptionFormString("MotorolaApx6000"),  2},
            {OptionManager.GetOptionFormString("SepuraStp9000"),    3},
            {OptionManager.GetOptionFormString("Viking"),           4},
            {OptionManager.GetOptionFormString("SepuraSc20"),       5},
            {OptionManager.GetOptionFormString("BluetoothTypePrymeBlueBt583"),  6},
            {OptionManager.GetOptionFormString("SepuraSc21"),       7},
            {OptionManager.GetOptionFormString("SepuraStp8x"),      8},
            {OptionManager.GetOptionFormString("VikingVp5000"),     9},
            {OptionManager.GetOptionFormString("Icom40xx"),         10},
            {OptionManager.GetOptionFormString("Harris"),           11},
            {OptionManager.GetOptionFormString("MotoTRBO"),         12},
        };

        /// <summary>
        /// Returns the static radio type dictionary.
        /// </summary>
        public static readonly Dictionary<string, byte> InComRadioTypes = new Dictionary<string, byte>()
        {
            {OptionManager.GetOptionFormString("MotorolaApx6000"),  2},
            {OptionManager.GetOptionFormString("SepuraStp9000"),    3},
            {OptionManager.GetOptionFormString("Viking"),           4},
            {OptionManager.GetOptionFormString("SepuraSc20"),       5},
            {OptionManager.GetOptionFormString("BluetoothTypePrymeBlueBt583"),  6},
            {OptionManager.GetOptionFormString("SepuraSc21"),       7},
            {OptionManager.GetOptionFormString("SepuraStp8x"),      8},
            {OptionManager.GetOptionFormString("VikingVp5000"),     9},
            {OptionManager.GetOptionFormString("Icom40xx"),         10},
            {OptionManager.GetOptionFormString("Harris"),           11},
        };

        /// <summary>
        /// Provides the required version for each radio type.
        /// </summary>
        public static readonly Dictionary<byte, System.Version> SpirocomRadioTypesVersion = new Dictionary<byte, System.Version>()
        {
            {2, new System.Version(0, 0, 0)},
            {3, new System.Version(0, 0, 0)},
            {4, new System.Version(0, 0, 0)},
            {5, new System.Version(0, 0, 0)},
            {6, new System.Version(0, 0, 0)},
            {7, new System.Version(0, 0, 0)},
            {8, new System.Version(0, 0, 0)},
            {9, new System.Version(0, 0, 0)},
            {10, new System.Version(0, 0, 0)},
            {11, new System.Version(0, 0, 0)},
            {12, new System.Version(0, 10, 8)},
        };

        /// <summary>
        /// Provides the required version for each radio type.
        /// </summary>
        public static readonly Dictionary<byte, System.Version> InComRadioTypesVersion = new Dictionary<byte, System.Version>()
        {
            {2, new System.Version(0, 0, 0)},
            {3, new System.Version(0, 0, 0)},
            {4, new System.Version(0, 0, 0)},
            {5, new System.Version(0, 0, 0)},
            {6, new System.Version(0, 0, 0)},
            {7, new System.Version(0, 0, 0)},
            {8, new System.Version(0, 0, 0)},
            {9, new System.Version(0, 0, 0)},
            {10, new System.Version(0, 0, 0)},
            {11, new System.Version(0, 0, 0)},
        };

        public bool UnitSettingsChanged
        {
            // Together with SerialNumberChanged and DeviceNameChanged, this flag feeds
            // AnySettingsChanged and the text built by GetMessageForDeviceSettingsChanged.
            // ResetSettingChanged clears all three.
            get { return _unitSettingsChanged; }
            set { _unitSettingsChanged = value; }
        }

        public bool SerialNumberChanged
        {
            get { return _serialNumberChanged; }
            set { _serialNumberChanged = value; }
        }

        public bool DeviceNameChanged
        {
            get { return _deviceNameChanged; }
            set { _deviceNameChanged = value; }
        }

        private bool _unitSettingsChanged = false;
        private bool _serialNumberChanged = false;
        private bool _deviceNameChanged = false;

        public override bool AnySettingsChanged
        {
            get
            {
                // True if any of the three flags is set. For example, only DeviceNameChanged being
                // true is enough.
                return (_unitSettingsChanged || _deviceNameChanged || _serialNumberChanged);
            }
        }

        public bool UsesByteProtocol { get; set; }
        #endregion

        /// <summary>
        /// Attaches the unit to its dongle and gives it an eight-byte EUI, so SerialNumber reads 0
        /// at first. It starts the transmit sequence number at 32767, creates empty property and
        /// unsupported-name collections, and marks configuration as not read. It also creates the
        /// removal timer with due time and period of -1 (Timeout.Infinite), so the timer does not
        /// fire until SetupRemoveDeviceDelayTimer arms it.
        /// </summary>
        public SpiroUnit(SpirocomDongle parentDongle)
        {
            Dongle = parentDongle;
            this.EUI = new EUIObject(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            sequencenumberTx = 32767;

            // Setup dictionary
            _devicePropertySupported = new Dictionary<SpirocomProperties, DeviceProperty>();
            _unsuportedPropertiesList = new List<string>();

            // Initialize class with no config read done
            ConfigurationRead = false;

            // Setup up timer thread
            _removeDeviceDelayTimer = new System.Threading.Timer(new System.Threading.TimerCallback(RemoveDevice), null, -1, -1);
        }

        /// <summary>
        /// Method to handle property values being returned from the device 
        /// </summary>
        /// <param name="message"></param>
        public virtual void HandleDeviceRxData(RxConfigurationMessage message)
        {
            // Every unit type must override this to route incoming configuration replies; calling
            // the base version always throws.
            throw new System.NotImplementedException("HandleDeviceRxData not overriden in inherited class");
        }

        /// <summary>
        /// Decodes one configuration reply. Command[0] selects the settings group, Command[1] the
        /// property and Command[2] GET or SET. A GET ack marks the property Supported. A GET nack
        /// marks it NotSupported and may log its name. A SET ack stores the payload value, then
        /// EvaluateInput sets Supported or Uninitialized. A SET nack marks NotSupported without
        /// logging. Group, property or command bytes not matched here are ignored.
        /// </summary>
        protected void HandleCommonSettings(RxConfigurationMessage message)
        {
            // Fetch the property type bytes
            byte[] propertyType = new byte[] 
                {
                    message.Command[0], 
                    message.Command[1]
                };
            // Whether the message is an ack or a nack is read from IsAck and IsNack, not from this
            // byte. A message that is neither falls through every branch without effect.
            byte command = message.Command[2];

            switch (propertyType[0])
            {
                case SpirocomConstants.SETTINGS_COMMON:
                    #region ByteCheck
                    switch (propertyType[1])
                    {
                        case SpirocomConstants.SERIAL_NUMBER:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    // A GET reply only proves whether the property exists on the
                                    // device; no value is stored on this path.
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.SerialNumber,
                                            DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.SerialNumber,
                                            DevicePropertyStatus.NotSupported);
                                        // The name is added only while logging is enabled, so
                                        // GetUnsupportedProperties lists only nacks received after
                                        // EnableUnsupportedPropertyLog(true).
                                        LogUnsuportedProperty("SerialNumber");
                                    }
                                    break;
                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        // The serial number is read from the message's Eui field
                                        // rather than its payload. Assigning SerialNumber rebuilds
                                        // EUI and raises a display-string change before the status
                                        // is evaluated.
                                        SerialNumber = Utility.ByteArrayToUint32(message.Eui.ToArray());
                                        EvaluateInput(SpirocomProperties.SerialNumber, message.Eui.ToArray());
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.SerialNumber,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.SW_VERSION:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.SwVersion,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.SwVersion,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("SwVersion");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        // A single zero byte used as the string terminator.
                                        // TakeWhile keeps the payload bytes before the first zero,
                                        // so NUL padding never reaches the Version parser.
                                        var stopString = Encoding.ASCII.GetBytes("\0");
                                        try
                                        {
                                            // Example: payload bytes for "1.2.3" followed by zeros
                                            // give "1.2.3", so SoftwareVersion is 1.2.3 and
                                            // _swVersionUI is "1.2.3". If the parse throws,
                                            // EvaluateInput is skipped and the property status
                                            // stays unchanged.
                                            SoftwareVersion =
                                            Encoding.ASCII.GetString(
                                                message.Payload.TakeWhile((x) => x != stopString[0])
                                                    .ToArray());
                                            EvaluateInput(SpirocomProperties.SwVersion,
                                                message.Payload.TakeWhile((x) => x != stopString[0]).ToArray());
                                        }
                                        catch (System.Exception ex)
                                        {
                                            // A malformed version string is reported to the user
                                            // in a message box and logged. The message is not
                                            // processed further.
                                            CytaDor.Utilities.LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
                                            BTLog.Error("The SwRevision data is formatted incorrectly");
                                        }
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.SwVersion,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.HW_REVISION:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.HwRevision,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.HwRevision,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("HwRevision");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        // Only the first six payload bytes are passed; Take
                                        // returns fewer if the payload is shorter. The same slice
                                        // is then checked for initialization.
                                        HwRevision.SetHwRevisionValues(message.Payload.Take(6).ToArray());
                                        EvaluateInput(SpirocomProperties.HwRevision,
                                            message.Payload.Take(6).ToArray());
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.HwRevision,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.DEVICE_TYPE:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.DeviceType,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.DeviceType,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("DeviceType");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        // Stores the first payload byte as the raw device-type
                                        // code and reports it as Uninitialized if it equals the
                                        // uninitialized marker.
                                        SpirocomDeviceType = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.DeviceType, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.DeviceType,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;


                        case SpirocomConstants.CONNECTION_TYPE:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.ConnectionType,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.ConnectionType,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("ConnectionTypeSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        ConnectionTypeSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.ConnectionType, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.ConnectionType,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.BLUETOOTH_FW_VERSION:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.BluetoothFwVersion,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.BluetoothFwVersion,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("BluetoothFwVersion");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        // Decodes the whole payload, including any zero bytes,
                                        // unlike DeviceName and the version fields, which stop at
                                        // the first zero.
                                        BluetoothFwVersion = Encoding.ASCII.GetString(message.Payload.ToArray());
                                        EvaluateInput(SpirocomProperties.BluetoothFwVersion, message.Payload.ToArray());
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.BluetoothFwVersion,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.DEVICE_NAME:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.DeviceName,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.DeviceName,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("DeviceName");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        // Example: payload bytes for "Team1" followed by zeros
                                        // produce "Team1". An all-zero payload gives an empty
                                        // name, and EvaluateInput on the empty slice then marks
                                        // DeviceName Uninitialized.
                                        DeviceName = Encoding.ASCII.GetString(message.Payload.TakeWhile((n) => n != 0).ToArray());
                                        EvaluateInput(SpirocomProperties.DeviceName, message.Payload.TakeWhile((n) => n != 0).ToArray());
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.DeviceName,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        // Only SET replies are handled for this property, so a GET ack or nack for
                        // it changes nothing.
                        case SpirocomConstants.SW_PROTOCOL:
                            switch (command)
                            {
                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        try
                                        {
                                            // The text before the first zero is parsed as a
                                            // Version; for example, "2.1" gives 2.1. If the parse
                                            // fails, SwProtocol keeps its old value and the error
                                            // is shown and logged.
                                            SwProtocol =
                                                new Version(
                                                    Encoding.ASCII.GetString(
                                                        message.Payload.TakeWhile((x) => x != 0).ToArray()));
                                            EvaluateInput(SpirocomProperties.SwProtocol,
                                                message.Payload.TakeWhile((x) => x != 0).ToArray());
                                        }
                                        catch (System.Exception ex)
                                        {
                                            CytaDor.Utilities.LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
                                            BTLog.Error("The Sw Protocol version data is formatted incorrectly");
                                        }
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.SwProtocol,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.DEVICE_TYPE_IN_COM:
                            switch (command)
                            {
                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        // Writes the base DeviceType property directly, with no
                                        // EvaluateInput call, so no status is recorded for this
                                        // property.
                                        DeviceType = message.Payload[0];
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.SwProtocol,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                    }
                    #endregion
                    break;

                // User-settings group: the VPU mode, VPU amplification and team-talk bytes.
                case SpirocomConstants.SETTINGS_USER:
                    #region ByteCheck
                    switch (propertyType[1])
                    {
                        case SpirocomConstants.VPU_SETTING:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.VpuSetting,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.VpuSetting,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("VpuSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        VpuSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.VpuSetting, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.VpuSetting,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.VPU_AMP_SETTING:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.VpuAmpSetting,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.VpuAmpSetting,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("VpuAmpSetting");
                                    }
                                    break;
                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        // Unlike the other settings, this path marks the property
                                        // Supported after EvaluateInput. A byte equal to the
                                        // uninitialized marker therefore still ends up Supported.
                                        VpuAmpSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.VpuAmpSetting, message.Payload[0]);
                                        UpdateDevicePropertyDictionary(SpirocomProperties.VpuAmpSetting,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.VpuAmpSetting,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.TEAM_TALK:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.TeamTalk,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.TeamTalk,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("TeamTalkSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        TeamTalkSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.TeamTalk, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.TeamTalk,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;
                    }


                    #endregion
                    break;

                // Bluetooth-settings group: locked group, mic mute, radio type, bluetooth type,
                // country selection and turn-off time. Each is a single payload byte.
                case SpirocomConstants.SETTINGS_BLUETOOTH:
                    #region ByteCheck
                    switch (propertyType[1])
                    {
                        case SpirocomConstants.LOCKED_GROUP:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.LockedGroup,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.LockedGroup,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("LockedGroupSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        LockedGroupSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.LockedGroup, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.LockedGroup,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.MUTE_MIC:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.MuteMic,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.MuteMic,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("MuteMicSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        MuteMicSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.MuteMic, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.MuteMic,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.RADIO_TYPE:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.RadioType,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.RadioType,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("RadioTypeSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        RadioTypeSetting = message.Payload[0];
                                        // EvaluateInput runs on the received byte before the remap
                                        // below. A received 1 is therefore judged as 1, while the
                                        // stored setting becomes 6.
                                        EvaluateInput(SpirocomProperties.RadioType, message.Payload[0]);
                                        if (RadioTypeSetting == 1) RadioTypeSetting = 6; // Internal with 8x devices equals PB
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.RadioType,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.BLUETOOTH_TYPE:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.BluetoothType,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.BluetoothType,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("BluetoothTypeSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        BluetoothTypeSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.BluetoothType, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.BluetoothType,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;

                        case SpirocomConstants.COUNTRY_SELECTION:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.CountrySelection,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.CountrySelection,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("CountrySelectionSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        CountrySelectionSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.CountrySelection, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.CountrySelection,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;

                            }
                            break;

                        case SpirocomConstants.TURN_OFF_TIME:
                            switch (command)
                            {
                                case SpirocomConstants.GET:
                                    if (message.IsAck)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.TurnOffTime,
                                        DevicePropertyStatus.Supported);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.TurnOffTime,
                                            DevicePropertyStatus.NotSupported);
                                        LogUnsuportedProperty("TurnOffTimeSetting");
                                    }
                                    break;

                                case SpirocomConstants.SET:
                                    if (message.IsAck)
                                    {
                                        TurnOffTimeSetting = message.Payload[0];
                                        EvaluateInput(SpirocomProperties.TurnOffTime, message.Payload[0]);
                                    }
                                    else if (message.IsNack)
                                    {
                                        UpdateDevicePropertyDictionary(SpirocomProperties.TurnOffTime,
                                            DevicePropertyStatus.NotSupported);
                                    }
                                    break;
                            }
                            break;
                    }

                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Virtual method to fetch different properties with settings from device
        /// </summary>
        public virtual void GetDeviceInfo()
        {
            // Derived units must override this to request their properties; calling the base
            // version always throws.
            throw new System.NotImplementedException("GetDeviceInfo not overriden in inherited class");
        }

        /// <summary>
        /// Create messages to Fetch UnitProperties without sending
        /// </summary>
        public virtual List<Message> GetDeviceInfoMessages()
        {
            // Unlike GetDeviceInfo, this is meant to return the request messages unsent so a
            // caller can queue them. The base version always throws.
            throw new System.NotImplementedException("GetDeviceInfoMessages not overriden in inherited class");
        }

        /// <summary>
        /// Turn the device off
        /// </summary>
        /// <returns></returns>
        public override bool ShutDownAndRemove()
        {
            try
            {
                // The list holds a single turn-off command built with a last argument of 0.
                List<Message> messages = new List<Message>();

                // Add turn off message
                messages.Add(SpiroMessages.CreateSpiroRadioTxMessage(this,
                            SpiroMessages.CreateSpiroCommand(SpirocomConstants.TURN_OFF), 0));

                // Send messages
                var MessageListSender = new SpiroMessageListDataSender(this, messages);
                // These handlers stay attached to the sender after it finishes. Success and
                // failure both start the removal timer, and a reply disables the unit.
                MessageListSender.MsgListSendSuccess += TurnOffMsgListSendSuccess; ;
                MessageListSender.MsgListSendFail += TurnOffMsgListSendFailed;
                MessageListSender.MsgListSendReply += TurnOffMsgListSendReply;
                // Transmission proceeds through the sender and its callbacks. The next lines do
                // not wait for the outcome.
                MessageListSender.StartTransmission();

                // The unit is disabled right after sending starts, before any reply, so incoming
                // events are ignored from this point.
                Enabled = false;
                return true;
            }
            catch (Exception ex)
            {
                // A failure while building or starting the send is shown in a message box and
                // logged. The removal timer is then never armed, because only the sender callbacks
                // start it.
                LordaDexMessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, true);
                logger.Error(ex);
            }

            return true;
        }

        /// <summary>
        /// Virtual method to convert the settings to text
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public virtual string ConvertSettingsToText(string s)
        {
           // Each unit type supplies its own text conversion, usually passing shared keys to
           // ConvertCommonSettingsToText. The base version always throws.
           throw new System.NotImplementedException("ConvertSettingsToText not overriden in inherited class");
        }

        /// <summary>
        /// Common ConvertSettingsToText function for all units
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        protected string ConvertCommonSettingsToText(string s)
        {
            // Maps a setting name to display text. Byte settings are translated through
            // OptionManager strings, and any byte value without a case gives the "NotAvailable"
            // text. Example: "VpuSetting" with VpuSetting equal to VPU_ON returns the "VPUOn"
            // option text.
            string returnString = null;
            // The key must match a case label exactly, including case. Any other key, such as
            // "vpusetting", returns the "EnterValidString" text.
            switch (s)
            {
                case "DeviceName":
                    returnString = DeviceName;
                    break;
                case "SerialNumber":
                    // Goes through the SerialNumber getter, so the result is "0" while EUI is not
                    // four bytes long.
                    var returnInt = SerialNumber;
                    returnString = returnInt.ToString();
                    break;
                case "SwProtocol":
                    returnString = SwProtocol.ToString();
                    break;
                case "SwVersion":
                    returnString = _swVersionUI;
                    break;
                case "HwRevision":
                    // Text is built by HwRevisionSetting from the six bytes stored when the
                    // revision reply arrived.
                    returnString = HwRevision.GetHwRevision();
                    break;
                case "VpuSetting":
                    switch (VpuSetting)
                    {
                        case (byte)SpirocomTransmitConstants.VPU_OFF:
                            returnString = OptionManager.GetOptionFormString("VPUOff");
                            break;
                        case (byte)SpirocomTransmitConstants.VPU_TOGGLE:
                            returnString = OptionManager.GetOptionFormString("VPUToggle");
                            break;
                        case (byte)SpirocomTransmitConstants.VPU_XOR:
                            returnString = OptionManager.GetOptionFormString("VpuXor");
                            break;
                        case (byte)SpirocomTransmitConstants.VPU_ON:
                            returnString = OptionManager.GetOptionFormString("VPUOn");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "ConnectionTypeSetting":
                    switch (ConnectionTypeSetting)
                    {
                        // Connection types are matched against literal codes 1 to 3. Any other
                        // byte, including an unset 0, gives "NotAvailable".
                        case 1:
                            returnString = OptionManager.GetOptionFormString("ConnectionTypeRAI");
                            break;
                        case 2:
                            returnString = OptionManager.GetOptionFormString("ConnectionTypeBluetooth");
                            break;
                        case 3:
                            returnString = OptionManager.GetOptionFormString("ConnectionTypeCord");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "LockedGroupSetting":
                    switch (LockedGroupSetting)
                    {
                        case (byte)SpirocomLockedGroupSetting.Off:
                            returnString = OptionManager.GetOptionFormString("Off");
                            break;
                        case (byte)SpirocomLockedGroupSetting.On:
                            returnString = OptionManager.GetOptionFormString("On");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "MuteMicSetting":
                    switch (MuteMicSetting)
                    {
                        // A muted microphone is reported as "Disabled" and an unmuted one as
                        // "Enabled".
                        case (byte)SpirocomMuteMicSetting.Mute:
                            returnString = OptionManager.GetOptionFormString("Disabled");
                            break;
                        case (byte)SpirocomMuteMicSetting.UnMute:
                            returnString = OptionManager.GetOptionFormString("Enabled");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "VpuAmpSetting":
                    switch (VpuAmpSetting)
                    {
                        case (byte)SpirocomTransmitConstants.VPU_AMP_HIGH:
                            returnString = OptionManager.GetOptionFormString("High");
                            break;
                        case (byte)SpirocomTransmitConstants.VPU_AMP_MID:
                            returnString = OptionManager.GetOptionFormString("Mid");
                            break;
                        case (byte)SpirocomTransmitConstants.VPU_AMP_LOW:
                            returnString = OptionManager.GetOptionFormString("Low");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "BluetoothFwVersion":
                    // Returned as stored, so it can be null when no firmware version reply has
                    // arrived.
                    returnString = BluetoothFwVersion;
                    break;
                case "TeamTalkSetting":
                    switch (TeamTalkSetting)
                    {
                        case (byte)SpirocomTransmitConstants.TEAM_TALK_ON:
                            returnString = OptionManager.GetOptionFormString("TeamTalkEnabled");
                            break;
                        case (byte)SpirocomTransmitConstants.TEAM_TALK_OFF:
                            returnString = OptionManager.GetOptionFormString("TeamTalkDisabled");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "RadioTypeSetting":
                    // Matches against the SpirocomRadioTypes enum in DeviceProperties, not the
                    // static dictionaries of the same name above. Values outside the enum cases
                    // give "NotAvailable".
                    switch (RadioTypeSetting)
                    {
                        case (byte)DeviceProperties.SpirocomRadioTypes.Apx6000:
                            returnString = OptionManager.GetOptionFormString("MotorolaApx6000");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.Stp9000:
                            returnString = OptionManager.GetOptionFormString("SepuraStp9000");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.Viking:
                            returnString = OptionManager.GetOptionFormString("Viking");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.Sc20:
                            returnString = OptionManager.GetOptionFormString("SepuraSc20");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.DedicatePrymeBlue:
                            returnString = OptionManager.GetOptionFormString("BluetoothTypePrymeBlueBt583");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.Sc21:
                            returnString = OptionManager.GetOptionFormString("SepuraSc21");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.Stp8x:
                            returnString = OptionManager.GetOptionFormString("SepuraStp8x");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.Vp5000:
                            returnString = OptionManager.GetOptionFormString("VikingVp5000");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.Icom40xx:
                            returnString = OptionManager.GetOptionFormString("Icom40xx");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.Harris:
                            returnString = OptionManager.GetOptionFormString("Harris");
                            break;
                        case (byte)DeviceProperties.SpirocomRadioTypes.MotoTRBO:
                            returnString = OptionManager.GetOptionFormString("MotoTRBO");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "BluetoothTypeSetting":
                    switch (BluetoothTypeSetting)
                    {
                        case (byte)SpirocomBluetoothTypes.Internal:
                            returnString = OptionManager.GetOptionFormString("BluetoothTypeInternal");
                            break;
                        case (byte)SpirocomBluetoothTypes.DedicatePrymeBlue:
                            returnString = OptionManager.GetOptionFormString("BluetoothTypePrymeBlueBt583");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "CountrySelectionSetting":
                    switch (CountrySelectionSetting)
                    {
                        case (byte)SpirocomCountrySelection.US:
                            returnString = OptionManager.GetOptionFormString("US");
                            break;
                        case (byte)SpirocomCountrySelection.Europe:
                            returnString = OptionManager.GetOptionFormString("EU");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                case "TurnOffTimeSetting":
                    switch (TurnOffTimeSetting)
                    {
                        case (byte)SpirocomTurnOffTime.Off5min:
                            returnString = OptionManager.GetOptionFormString("TurnOffTime05");
                            break;
                        case (byte)SpirocomTurnOffTime.Off15min:
                            returnString = OptionManager.GetOptionFormString("TurnOffTime15");
                            break;
                        case (byte)SpirocomTurnOffTime.Off30min:
                            returnString = OptionManager.GetOptionFormString("TurnOffTime30");
                            break;
                        default:
                            returnString = OptionManager.GetOptionFormString("NotAvailable");
                            break;
                    }
                    break;
                default:
                    // Reached only for unknown keys. Known keys with unknown byte values use
                    // "NotAvailable" instead.
                    returnString = OptionManager.GetOptionFormString("EnterValidString");
                    break;
            }
            // Can return null for text-valued keys such as "DeviceName" or "BluetoothFwVersion"
            // when no value has been stored.
            return returnString;
        }
   
        /// <summary>
        /// method to evaluate if a property is supported or not in the device
        /// </summary>
        /// <param name="property"></param>
        /// <param name="input"></param>
        protected void EvaluateInput(SpirocomProperties property, byte[] input)
        {
            // Example: bytes for "1.2.3" contain bytes other than the marker, so the property is
            // Supported. An empty array has no such byte and becomes Uninitialized.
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
        /// method to evaluate if a property is supported or not in the device
        /// </summary>
        /// <param name="property"></param>
        /// <param name="input"></param>
        protected void EvaluateInput(SpirocomProperties property, byte input)
        {
            // Single-byte form: the property is Uninitialized only when the byte equals
            // SpirocomUninitializedStatus.UninitializedSingleParameter; any other value counts as
            // Supported.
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
        /// method to evaluate if the received byte array read from the device is uninitialized
        /// </summary>
        protected bool PropertyInitialized(byte[] input)
        {
            // One byte different from the uninitialized marker is enough to return true. The array
            // counts as uninitialized only when every byte equals the marker, or when it is empty.
            foreach (var item in input)
            {
                if (PropertyInitialized(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// method to evaluate if the received byte read from the device is uninitialized
        /// </summary>
        protected bool PropertyInitialized(byte input)
        {
            // Compares against the single uninitialized marker value, which is also used for each
            // element of multi-byte fields.
            if (input != (byte)SpirocomUninitializedStatus.UninitializedSingleParameter)
                return true;
            else
                return false;
        }

        /// <summary>
        /// method to update the volatile dictionary of supported properties in the device
        /// </summary>
        /// <param name="deviceProperty"></param>
        /// <param name="status"></param>
        protected void UpdateDevicePropertyDictionary(SpirocomProperties deviceProperty, DevicePropertyStatus status)
        {
            // Unknown keys are silently skipped. A status is never created here, only changed for
            // an entry that already exists.
            if (_devicePropertySupported.ContainsKey(deviceProperty))
            {
                _devicePropertySupported[deviceProperty].Status = status;
            }
        }
        
        /// <summary>
        /// Called only on GET nacks, so SET nacks never appear in the unsupported list.
        /// </summary>
        protected void LogUnsuportedProperty(string name)
        {
            if (_logUnsupportedProperties)
            {
                _unsuportedPropertiesList.Add(name);
            }
        }

        public DevicePropertyStatus IsDevicePropertySupported(SpirocomProperties deviceProperty)
        {
            // An absent entry is reported as NotSupported. A property the dictionary does not
            // track therefore looks the same as one the device rejected.
            DevicePropertyStatus status = DevicePropertyStatus.NotSupported;
            if (_devicePropertySupported.ContainsKey(deviceProperty))
            {
                status = _devicePropertySupported[deviceProperty].Status;
            }
            return status;
        }

        /// <summary>
        /// Enabling clears earlier names so each logging session starts empty. Disabling keeps the
        /// collected names so GetUnsupportedProperties can still read them.
        /// </summary>
        public void EnableUnsupportedPropertyLog(bool enable)
        {
            if (enable)
            {
                _unsuportedPropertiesList.Clear();
            }
            _logUnsupportedProperties = enable;
        }
     
        public string GetUnsupportedProperties()
        {
            // Example: with "DeviceName" and "MuteMicSetting" logged, the result is the header,
            // then ": \n", then " \n - DeviceName \n - MuteMicSetting". With nothing logged,
            // stringList stays null and only the header and ": \n" are returned.
            string returnString = OptionManager.GetOptionFormString("UnsupportedSettings") + ": \n";
            string stringList = null;
            foreach (var property in _unsuportedPropertiesList)
            {
                stringList = stringList + " \n - " + property;
            }
            returnString += stringList;
            return returnString;
        }

        /// <summary>
        /// Writes a value to the public property whose name equals propertyName and marks the
        /// matching enum entry Uninitialized. This requires the SpirocomProperties member and the
        /// C# property to share the exact same name, such as "VpuSetting".
        /// </summary>
        public override void SetUninitializedProperty(string propertyName, object value)
        {
            // Enum.Parse is case-sensitive here and runs outside the try block. A name that is not
            // a SpirocomProperties member throws to the caller before any status changes.
            SpirocomProperties deviceProperty = (SpirocomProperties)Enum.Parse(typeof(SpirocomProperties), propertyName);
            try
            {
                // GetProperty returns null when no public property has this name. The dereference
                // then throws inside the try, and the catch still marks the entry Uninitialized.
                var typeOfproperty = GetType().GetProperty(propertyName).PropertyType;
                // Convert.ChangeType adapts the incoming object to the property's type; for
                // example, an int 3 becomes byte 3 for a byte setting. A value out of range, such
                // as 300 for a byte, throws and is caught below.
                GetType().GetProperty(propertyName).SetValue(this, Convert.ChangeType(value, typeOfproperty), null);
                UpdateDevicePropertyDictionary(deviceProperty, DevicePropertyStatus.Uninitialized);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // The status is set to Uninitialized even when the value could not be written, so
                // both paths leave the same status.
                UpdateDevicePropertyDictionary(deviceProperty, DevicePropertyStatus.Uninitialized);
            }
        }

        /// <summary>
        /// Cancels previous timer and sets up a new timer for remove device
        /// </summary>
        protected void SetupRemoveDeviceDelayTimer(int time)
        {
            // Due time in milliseconds with a period of -1, so the timer fires at most once. A new
            // call replaces any pending due time, and time -1 disarms the timer.
            _removeDeviceDelayTimer.Change(time, -1);
        }

        /// <summary>
        /// Unsubscribe from get device info
        /// </summary>
        /// <param name="sender"></param>
        private void UnsubscribeGetDeviceInfo(SpiroMessageListDataSender sender)
        {
            // The sender is cast with as, so any other sender type becomes null and these removals
            // throw NullReferenceException.
            sender.MsgListSendFail -= GetDeviceInfoFail;
            sender.MsgListSendSuccess -= GetDeviceInfoSendSuccess;
        }

        protected void SetConfigurationReadDone()
        {
            // Once true, the display string no longer triggers a property fetch, as the callers
            // below note.
            ConfigurationRead = true;
        }

        public override void ResetSettingChanged()
        {
            // Clears all three flags, so AnySettingsChanged becomes false and
            // GetMessageForDeviceSettingsChanged returns an empty string.
            UnitSettingsChanged = false;
            SerialNumberChanged = false;
            DeviceNameChanged = false;
        }

        public override string GetMessageForDeviceSettingsChanged()
        {
            // Example: with only DeviceNameChanged set, the result is "\n\n" + the
            // WarningUnsavedSettings text + "\n" + the UpdateSpirocom text. With no flag set, the
            // empty string is returned unchanged.
            string messageToShow = string.Empty;

            //Show information about update name on if name has changed
            if (DeviceNameChanged)
            {
                messageToShow += "\n" + OptionManager.GetOptionFormString("UpdateSpirocom");
            }

            //Show information about the update setting on if a setting have changed
            if (UnitSettingsChanged || SerialNumberChanged)
            {
                // A changed serial number and changed unit settings share one message line. When
                // both are set, the line still appears only once.
                messageToShow += "\n" + OptionManager.GetOptionFormString("SpirocomSettings");
            }

            if (!string.IsNullOrEmpty(messageToShow))
            {
                // The warning header is placed in front of the detail lines, and only when at
                // least one detail line exists.
                messageToShow = messageToShow.Insert(0, "\n\n" + OptionManager.GetOptionFormString("WarningUnsavedSettings"));
            }

            return messageToShow;
        }

        #region Timer callbacks

        /// <summary>
        /// Call timer callback which removes this unit from radio
        /// </summary>
        /// <param name="o"></param>
        protected void RemoveDevice(Object o)
        {
            // Runs on a thread-pool thread. Remove is called first, and then the timer is disarmed
            // so it cannot fire again.
            Remove();
            SetupRemoveDeviceDelayTimer(-1);
        }
        #endregion

        #region Message list callbacks

        /// <summary>
        /// The message list sender invoked this method when turn off messages are sent
        /// 
        /// Sets up timer which removes this device.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="remainingMessagesToSend"></param>
        /// <param name="sucessString"></param>
        private void TurnOffMsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            // Setting up timer, could be post timer callback but it seems to work ok when these lines are used
            SetupRemoveDeviceDelayTimer(RemoveDeviceTimerTime);
        }

        /// <summary>
        /// The message list sender invoked this method when turn off message send failed
        /// 
        /// Sets up timer which removes this unit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="remainingMessagesToSend"></param>
        /// <param name="failString"></param>
        private void TurnOffMsgListSendFailed(object sender, int remainingMessagesToSend, string failString)
        {
            // Setting up timer, could be post timer callback but it seems to work ok when these lines are used
            SetupRemoveDeviceDelayTimer(RemoveDeviceTimerTime);
        }

        /// <summary>
        /// The message list sender invoked this method when a turn off response was received
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="receivedData"></param>
        /// <param name="remainingMessagesToSend"></param>
        private void TurnOffMsgListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            // Setting the online status to false then device will be ignoring all incomming events
            Enabled = false;
        }


        /// <summary>
        /// The message list sender invoked this method when a Fetch Units properties is successful
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="remainingMessagesToSend"></param>
        /// <param name="sucessString"></param>
        protected void GetDeviceInfoSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            //Unscribe from the event
            UnsubscribeGetDeviceInfo(sender as SpiroMessageListDataSender);
            
            // Setting configuration read done to true so the call to Display string will not result in a Get property
            SetConfigurationReadDone();
            // Only the success path raises a display-string change. The fail path below marks
            // configuration as read without raising it.
            DisplayStringChanged();
        }

        /// <summary>
        /// The message list sender invoked this method when a Fetch Units properties fail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="nrOfSentMessages"></param>
        /// <param name="failString"></param>
        protected void GetDeviceInfoFail(object sender, int nrOfSentMessages, string failString)
        {
            //Unscribe from the event
            UnsubscribeGetDeviceInfo(sender as SpiroMessageListDataSender);

            //Setting configuration read done to true so the call to Display string will not result in a Get property
            //Even if some messages was ignored, display string should now be displayed
            SetConfigurationReadDone();
        }
        #endregion
    }
}
