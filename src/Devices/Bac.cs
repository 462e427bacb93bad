/*
 * Models one BAC device: it builds read-setting request frames, sends them in batches through
 * BacMessageListDataSender, and decodes each reply into typed properties that raise change
 * notifications. GetAllSettings queues the factory, service and HUD request lists, and every reply
 * passes through SettingsDataSender_Reply into HandleDeviceRxData. HandleDeviceRxData switches on
 * the setting code and records each property's status in _devicePropertySupported: Supported,
 * Uninitialized when the bytes are all 0xFF, out of range or undecodable, or NotSupported when the
 * reply carries no value. When the batch succeeds, alternative translation texts for the device
 * language are fetched in a second batch before the read is marked finished. UpdateSettings
 * replays stored write messages through the same decoder, and a set of changed flags tracks
 * unsaved edits for the shutdown warning and the unsaved-settings messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Threading;
using System.Text;
using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices;
using CytaDor.Devices.DeviceProperties;
using CytaDor.Language;
using CytaDor.Language.BacLanguage;
using CytaDor.Language.BacLanguage.StorageObjects;
using CytaDor.Utilities;
using Translation = CytaDor.Language.BacLanguage.StorageObjects.Translation;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DialogResult = System.Windows.Forms.DialogResult;

namespace CytaDor.Devices {
    /// <summary>
    /// Holds the decoded settings of one BAC together with the per-property support table. Every
    /// public property setter in the variables region raises NotifyPropertyChanged except the five
    /// settings-group flags, so bindings refresh as soon as a reply is decoded into a property. The
    /// exception is HandleDeviceRxData's in-place copy into DisplayOrderArray, which bypasses the
    /// setter.
    /// </summary>
    public class Bac : MiWiFriend {
        #region Variables
        public static int BacExternalFlashSectors = 0x7F;
        public static int BacExternalFlashSectorsForInvalidate = 1;
        public static byte BacClearRuntimeFirstSectorToErase = 2;
        /// <summary>
        /// Static fields are initialized once, in textual order, so this size is computed from the
        /// initial sector count: 0x7F × 4096 = 127 × 4096 = 520192. Assigning
        /// BacExternalFlashSectors later at run time leaves BacExternalFlashSize at its first value
        /// unless it is recomputed as well.
        /// </summary>
        public static int BacExternalFlashSize = BacExternalFlashSectors * 4096;

        /// <summary>
        /// Keys are display labels and values are in bar. A MaxPressure read reply is accepted only
        /// if its float exactly equals one of these four values. The two psi entries are produced
        /// by the same Utility.ConvertPsiToBar calls that the MaxPressure setter compares against,
        /// which keeps that exact comparison consistent between the two places.
        /// </summary>
        public static readonly Dictionary<string, float> MaxPressures = new Dictionary<string, float> { { "200 Bar", 200 },
                                                                                                                                               { "300 Bar", 300 },
                                                                                                                                               { "2216 Psi", Utility.ConvertPsiToBar(2216) },
                                                                                                                                               { "4500 Psi", Utility.ConvertPsiToBar(4500) } };

        /// <summary>
        /// Outgoing requests are framed as [CommandMessage, SettingsPayloadType, ReadSetting or
        /// LanguagePayload, code, ...]. Replies handed to HandleDeviceRxData start at the payload
        /// type instead: byte 0 is SettingsPayloadType, byte 1 is ReadSetting or WriteSetting, byte
        /// 2 is the setting code and any value follows from byte 3.
        /// </summary>
        private const byte CommandMessage = 18;
        private const byte SettingsPayloadType = 56;
        private const byte ReadSetting = 6;
        private const byte WriteSetting = 7;
        /// <summary>
        /// These two are used only by the alternative translation round trip. A request is
        /// [CommandMessage, SettingsPayloadType, LanguagePayload, AlternativeTextRequest, id], and
        /// the matching reply starts [SettingsPayloadType, LanguagePayload, AlternativeTextRequest,
        /// id] and continues with the text.
        /// </summary>
        private const byte LanguagePayload = 12;
        private const byte AlternativeTextRequest = 4;

        /// <summary>
        /// Setting identifiers as they travel on the wire: the fourth byte of a read request and
        /// byte 2 of every reply. HandleDeviceRxData dispatches on these values, so changing one
        /// changes which reply fills which property. LanguageName and LanguageId share one decoder
        /// case, and both end up in the LanguageName property.
        /// </summary>
        internal static class SettingCode {
            public const byte SerialNumber = 0;
            public const byte PassSensitivity = 1;
            public const byte TurnBackLevel = 3;
            public const byte LowAirWarningLevel = 4;
            public const byte MaxPressure = 5;
            public const byte DisplayOrder = 6;
            public const byte Calibration = 7;
            public const byte HudSettings = 8;
            public const byte Name = 9;
            public const byte RunTime = 11;
            public const byte RuntimeSinceLastService = 12;
            public const byte DynamicTurnBackLevel = 13;
            public const byte AlarmInHud = 14;
            public const byte TurnBackInHud = 15;
            public const byte EvacAlarm = 16;
            public const byte TallyEnabled = 18;
            public const byte PassEnabled = 19;
            public const byte TemperatureAlarmEnabled = 20;
            public const byte TemperatureUnit = 21;
            public const byte PressureUnit = 22;
            public const byte LowAirWarningMuteEnabled = 23;
            public const byte RemainingTimeToLowAirWarning = 25;
            public const byte LowAirWarning = 26;
            public const byte ShortSelfTest = 27;
            public const byte FullSelfTest = 28;
            public const byte ShowTestOk = 30;
            public const byte TemperatureAlarmLevel = 31;
            public const byte PlaySoundOnTurnback = 32;
            public const byte LowVolumeMode = 33;
            public const byte USDateFormat = 34;
            public const byte DeviceTime = 36;
            public const byte UserConfiguration = 39;
            public const byte CylinderNotFullLevel = 40;
            public const byte EtapRefEnabled = 41;
            public const byte Etap50WD = 42;
            public const byte MaxEtapRefNumber = 43;
            public const byte CylinderNotFullPreEntry = 44;
            public const byte HardwareProfile = 45;
            public const byte EtapRefAck = 46;
            public const byte LanguageName = 47;
            public const byte NoHudAlarm = 54;
            public const byte MagnetConnection = 55;
            public const byte SetTimeFromBac = 56;
            public const byte LanguageId = 57;
            public const byte LowAirWarningVolume = 58;
            public const byte LocalizedStringCount = 59;
            public const byte WashMode = 60;
            public const byte DoubleClickEnabled = 61;
            public const byte TelemetryNFPA = 63;
            public const byte Logo = 65;
            public const byte LowAirWarningTextEnabled = 66;
            public const byte UsernameSet = 67;
            public const byte DduSoftwareVersion = 68;
        }

        /// <summary>
        /// Support status per property. It is filled once by CreateBacPropertyDictionary and
        /// afterwards only updated in place, never added to. A property with no entry always reads
        /// as NotSupported and silently ignores status updates.
        /// </summary>
        private readonly Dictionary<BacProperties, BacProperty> _devicePropertySupported;

        /// <summary>
        /// Collects the alternative translation texts from the reply handler.
        /// AskForAlternativeTranslations clears it before each round. Adding items raises no
        /// notification, so the change is announced once, when the round succeeds.
        /// </summary>
        private List<Translation> _pendingTranslationSelections = new List<Translation>();
        /// <summary>
        /// Filled from the LocalizedStringCount reply. It is an auto-property, so unlike the other
        /// decoded values it raises no change notification when it is set.
        /// </summary>
        public int NumberOfLocalizedStrings { get; set; }
        private int _remainingMessagesToSend;

        /// <summary>
        /// Progress counter for a settings read. GetAllSettings sets it to the total number of
        /// requests, each reply sets it to the sender's remaining count, and completion sets it to
        /// zero. Every assignment raises a change notification, so a progress display can bind to
        /// it directly.
        /// </summary>
        public int RemainingMessagestoSend {
            get => _remainingMessagesToSend;
            private set {
                _remainingMessagesToSend = value;
                NotifyPropertyChanged("RemainingMessagestoSend");
            }
        }

        /// <summary>
        /// Unsaved-edit flags, one per settings group. They are set by code outside this class and
        /// cleared after a successful full read or by ResetSettingChanged. Their setters raise no
        /// change notification, so a UI that depends on them must re-query.
        /// </summary>
        private bool _bacIdChanged;
        private bool _factorySettingsChanged;
        private bool _userSettingsChanged;
        private bool _serviceSettingsChanged;
        private bool _hudSettingsChanged;

        public bool BacIdChanged {
            get => _bacIdChanged;
            set {
                _bacIdChanged = value;
            }
        }

        public bool FactorySettingsChanged {
            get => _factorySettingsChanged;
            set {
                _factorySettingsChanged = value;
            }
        }

        public bool UserSettingsChanged {
            get => _userSettingsChanged;
            set {
                _userSettingsChanged = value;
            }
        }

        public bool ServiceSettingsChanged {
            get => _serviceSettingsChanged;
            set {
                _serviceSettingsChanged = value;
            }
        }

        public bool HudSettingsChanged {
            get => _hudSettingsChanged;
            set {
                _hudSettingsChanged = value;
            }
        }

        /// <summary>
        /// Includes the MAC address flag, which CanGetSettings ignores. A change to the MAC address
        /// alone therefore still lets a settings read run, yet still counts as unsaved when the
        /// device is shut down.
        /// </summary>
        public override bool AnySettingsChanged => _macAddressChanged || _bacIdChanged || _factorySettingsChanged || _userSettingsChanged
                                                   || _serviceSettingsChanged || _hudSettingsChanged;

        /// <summary>
        /// A read overwrites every decoded property. It is allowed only while none of the five
        /// settings groups holds unsaved edits, so a read cannot wipe out a pending change.
        /// </summary>
        public override bool CanGetSettings => !_bacIdChanged && !_factorySettingsChanged && !_userSettingsChanged && !_serviceSettingsChanged
                                               && !_hudSettingsChanged;

        /// <summary>
        /// Backing fields for the decoded settings. Most flags are kept as raw bytes exactly as the
        /// device sent them. A few replies are converted on the way in: the turn-back level becomes
        /// text, the HUD flags become bools, the device time becomes a DateTime and the calibration
        /// and level values become numbers.
        /// </summary>
        private byte _hardwareType;
        private byte _pressureUnit;
        private byte _passSensitivity;
        private float _maxPressure;
        private ushort _calibrationMValue;
        private float _calibrationKValue;
        private uint _runTime;
        private DateTime _deviceTime;
        /// <summary>
        /// DisplayOrder replies are copied into this five-byte array in place. A reply's value
        /// bytes must fit into five entries, and the array reference itself never changes during
        /// decoding.
        /// </summary>
        private byte[] _displayOrderArray = new byte[5];
        private string _languageName;
        private Version _dduSoftwareVersion;
        private byte _etapRefAck;
        private byte _etap50WDEnabled;
        private byte _etapRefEnabled;
        private byte _maxNumberOfTapRefs;
        private byte _tallyEnabled;
        private byte _passEnabled;
        private float _lowAirWarningLevel;
        private byte _evacAlarmEnabled;
        private string _turnBackLevel;
        private byte _dynamicTurnBackLevel;
        private byte _lowAirWarning;
        private byte _lowAirWarningTextEnabled;
        private byte _lowAirWarningMuteEnabled;
        private byte _lowAirWarningVolume;
        private byte _remainingTimeToLowAirWarning;
        private byte _temperatureUnitInFahrenheit;
        private byte _shortTestEnabled;
        private byte _fullTestEnabled;
        private byte _magnetConnection;
        private byte _washmodeEnabled;
        private byte _logo;
        private byte _telemetryNFPA;
        private byte _doubleClickEnabled;
        private byte _setTimeFromBac;
        private float _cylinderNotFullLevel;
        private float _cylinderNotFullPreEntry;
        private byte _showTestOk;
        private byte _lowVolumeModeEnabled;
        private byte _USDateFormat;
        private byte _playSoundOnTurnback;
        private float _temperatureAlarmLevel;
        private byte _temperatureAlarmEnabled;
        private string _user;
        private string _team;
        private byte _networkId;
        /// <summary>
        /// Four repeater bytes taken from the UserConfiguration reply. Whenever that reply fails
        /// its range checks this array is replaced by a fresh zeroed one.
        /// </summary>
        private byte[] _repeater = new byte[4];
        private byte _getOnlyId;
        private uint _runtimeSinceLastService;
        private bool _usernameNotSetByHud;
        private bool _turnBackInHud;
        private bool _alarmInHud;
        private byte _noHudAlarm;
        /// <summary>
        /// Starts out null. Every HudSettings read reply replaces it with a new 48-byte array
        /// before anything is copied in.
        /// </summary>
        private byte[] _hudSettings;

        public byte HardwareType {
            get => _hardwareType;
            set {
                _hardwareType = value;
                NotifyPropertyChanged("HardwareType");
            }
        }

        /// <summary>
        /// Any nonzero byte counts as psi and zero counts as bar. Besides storing the byte, the
        /// setter pushes the unit into the static OptionManager selection, so the displayed unit
        /// follows whichever device most recently had its unit set.
        /// </summary>
        public byte PressureUnit {
            get => _pressureUnit;
            set {
                _pressureUnit = value;

                if (PressureUnit > 0) {
                    OptionManager.SetSelectedPressureUnit("psi");
                }
                else {
                    OptionManager.SetSelectedPressureUnit("bar");
                }

                NotifyPropertyChanged("PressureUnit");
            }
        }

        public byte PassSensitivity {
            get => _passSensitivity;
            set {
                _passSensitivity = value;
                NotifyPropertyChanged("PassSensitivity");
            }
        }

        /// <summary>
        /// Setting a maximum pressure also decides the pressure unit. The two psi-derived entries
        /// of MaxPressures select psi and PressureUnit 1, and every other value selects bar and
        /// PressureUnit 0. Because the PressureUnit setter calls OptionManager as well, the same
        /// unit is selected twice. Example: 200 gives bar and unit 0, while ConvertPsiToBar(4500)
        /// gives psi and unit 1.
        /// </summary>
        public float MaxPressure {
            get => _maxPressure;
            set {
                _maxPressure = value;

                // CompareTo returning 0 means exact float equality. A value that differs from the
                // conversion result by any rounding at all falls through to the bar branch.
                if (_maxPressure.CompareTo(Utility.ConvertPsiToBar(4500)) == 0) {
                    OptionManager.SetSelectedPressureUnit("psi");
                    PressureUnit = 1;
                }
                else if (_maxPressure.CompareTo(Utility.ConvertPsiToBar(2216)) == 0) {
                    OptionManager.SetSelectedPressureUnit("psi");
                    PressureUnit = 1;
                }
                else {
                    OptionManager.SetSelectedPressureUnit("bar");
                    PressureUnit = 0;
                }

                NotifyPropertyChanged("MaxPressure");
            }
        }

        public ushort CalibrationMValue {
            get => _calibrationMValue;
            set {
                _calibrationMValue = value;
                NotifyPropertyChanged("CalibrationMValue");
            }
        }

        public float CalibrationKValue {
            get => _calibrationKValue;
            set {
                _calibrationKValue = value;
                NotifyPropertyChanged("CalibrationKValue");
            }
        }

        public uint RunTime {
            get => _runTime;
            set {
                _runTime = value;
                NotifyPropertyChanged("RunTime");
            }
        }

        public DateTime DeviceTime {
            get => _deviceTime;
            set {
                _deviceTime = value;
                NotifyPropertyChanged("DeviceTime");
            }
        }

        public string LanguageName {
            get => _languageName;
            set {
                _languageName = value;
                NotifyPropertyChanged("LanguageName");
            }
        }

        /// <summary>
        /// Replacing the list raises a notification, but adding to or clearing the existing list
        /// does not.
        /// </summary>
        public List<Translation> PendingTranslationSelections {
            get => _pendingTranslationSelections;
            set {
                _pendingTranslationSelections = value;
                NotifyPropertyChanged("PendingTranslationSelections");
            }
        }

        public Version DDUSoftwareVersion {
            get => _dduSoftwareVersion;
            set {
                _dduSoftwareVersion = value;
                NotifyPropertyChanged("DDUSoftwareVersion");
            }
        }

        public byte[] DisplayOrderArray {
            get => _displayOrderArray;
            set {
                _displayOrderArray = value;
                NotifyPropertyChanged("DisplayOrderArray");
            }
        }

        public byte EtapRefAck {
            get => _etapRefAck;
            set {
                _etapRefAck = value;
                NotifyPropertyChanged("EtapRefAck");
            }
        }

        public byte Etap50WDEnabled {
            get => _etap50WDEnabled;
            set {
                _etap50WDEnabled = value;
                NotifyPropertyChanged("Etap50WDEnabled");
            }
        }

        public byte EtapRefEnabled {
            get => _etapRefEnabled;
            set {
                _etapRefEnabled = value;
                NotifyPropertyChanged("EtapRefEnabled");
            }
        }

        public byte MaxNumberOfTapRefs {
            get => _maxNumberOfTapRefs;
            set {
                _maxNumberOfTapRefs = value;
                NotifyPropertyChanged("MaxNumberOfTapRefs");
            }
        }

        public byte TallyEnabled {
            get => _tallyEnabled;
            set {
                _tallyEnabled = value;
                NotifyPropertyChanged("TallyEnabled");
            }
        }

        public byte PassEnabled {
            get => _passEnabled;
            set {
                _passEnabled = value;
                NotifyPropertyChanged("PassEnabled");
            }
        }

        public float LowAirWarningLevel {
            get => _lowAirWarningLevel;
            set {
                _lowAirWarningLevel = value;
                NotifyPropertyChanged("LowAirWarningLevel");
            }
        }

        public byte EvacAlarmEnabled {
            get => _evacAlarmEnabled;
            set {
                _evacAlarmEnabled = value;
                NotifyPropertyChanged("EvacAlarmEnabled");
            }
        }

        /// <summary>
        /// Holds either the literal text Dynamic, when the device sent 0xFF, or the decimal text of
        /// the level byte.
        /// </summary>
        public string TurnBackLevel {
            get => _turnBackLevel;
            set {
                _turnBackLevel = value;
                NotifyPropertyChanged("TurnBackLevel");
            }
        }

        public byte DynamicTurnBackLevel {
            get => _dynamicTurnBackLevel;
            set {
                _dynamicTurnBackLevel = value;
                NotifyPropertyChanged("DynamicTurnBackLevel");
            }
        }

        public byte LowAirWarning {
            get => _lowAirWarning;
            set {
                _lowAirWarning = value;
                NotifyPropertyChanged("LowAirWarning");
            }
        }

        public byte LowAirWarningTextEnabled {
            get => _lowAirWarningTextEnabled;
            set {
                _lowAirWarningTextEnabled = value;
                NotifyPropertyChanged("LowAirWarningTextEnabled");
            }
        }

        public byte LowAirWarningMuteEnabled {
            get => _lowAirWarningMuteEnabled;
            set {
                _lowAirWarningMuteEnabled = value;
                NotifyPropertyChanged("LowAirWarningMuteEnabled");
            }
        }

        public byte LowAirWarningVolume {
            get => _lowAirWarningVolume;
            set {
                _lowAirWarningVolume = value;
                NotifyPropertyChanged("LowAirWarningVolume");
            }
        }

        public byte RemainingTimeToLowAirWarning {
            get => _remainingTimeToLowAirWarning;
            set {
                _remainingTimeToLowAirWarning = value;
                NotifyPropertyChanged("RemainingTimeToLowAirWarning");
            }
        }

        /// <summary>
        /// A value of 1 makes TemperatureAlarmLevel replies be converted with Utility.ConvertCtoF
        /// once both statuses are Supported. Any other value leaves the level exactly as it was
        /// received.
        /// </summary>
        public byte TemperatureUnitInFahrenheit {
            get => _temperatureUnitInFahrenheit;
            set {
                _temperatureUnitInFahrenheit = value;
                NotifyPropertyChanged("TemperatureUnitInFahrenheit");
            }
        }

        public byte ShortTestEnabled {
            get => _shortTestEnabled;
            set {
                _shortTestEnabled = value;
                NotifyPropertyChanged("ShortTestEnabled");
            }
        }

        public byte FullTestEnabled {
            get => _fullTestEnabled;
            set {
                _fullTestEnabled = value;
                NotifyPropertyChanged("FullTestEnabled");
            }
        }

        public byte MagnetConnection {
            get => _magnetConnection;
            set {
                _magnetConnection = value;
                NotifyPropertyChanged("MagnetConnection");
            }
        }

        public byte WashmodeEnabled {
            get => _washmodeEnabled;
            set {
                _washmodeEnabled = value;
                NotifyPropertyChanged("WashmodeEnabled");
            }
        }

        public byte Logo {
            get => _logo;
            set {
                _logo = value;
                NotifyPropertyChanged("Logo");
            }
        }

        public byte TelemetryNFPA {
            get => _telemetryNFPA;
            set {
                _telemetryNFPA = value;
                NotifyPropertyChanged("TelemetryNFPA");
            }
        }

        public byte DoubleClickEnabled {
            get => _doubleClickEnabled;
            set {
                _doubleClickEnabled = value;
                NotifyPropertyChanged("DoubleClickEnabled");
            }
        }

        public byte SetTimeFromBac {
            get => _setTimeFromBac;
            set {
                _setTimeFromBac = value;
                NotifyPropertyChanged("SetTimeFromBac");
            }
        }

        public float CylinderNotFullLevel {
            get => _cylinderNotFullLevel;
            set {
                _cylinderNotFullLevel = value;
                NotifyPropertyChanged("CylinderNotFullLevel");
            }
        }

        public float CylinderNotFullPreEntry {
            get => _cylinderNotFullPreEntry;
            set {
                _cylinderNotFullPreEntry = value;
                NotifyPropertyChanged("CylinderNotFullPreEntry");
            }
        }

        public byte ShowTestOk {
            get => _showTestOk;
            set {
                _showTestOk = value;
                NotifyPropertyChanged("ShowTestOk");
            }
        }

        public byte LowVolumeModeEnabled {
            get => _lowVolumeModeEnabled;
            set {
                _lowVolumeModeEnabled = value;
                NotifyPropertyChanged("LowVolumeModeEnabled");
            }
        }

        public byte USDateFormat {
            get => _USDateFormat;
            set {
                _USDateFormat = value;
                NotifyPropertyChanged("USDateFormat");
            }
        }

        public byte PlaySoundOnTurnback {
            get => _playSoundOnTurnback;
            set {
                _playSoundOnTurnback = value;
                NotifyPropertyChanged("PlaySoundOnTurnback");
            }
        }

        public float TemperatureAlarmLevel {
            get => _temperatureAlarmLevel;
            set {
                _temperatureAlarmLevel = value;
                NotifyPropertyChanged("TemperatureAlarmLevel");
            }
        }

        public byte TemperatureAlarmEnabled {
            get => _temperatureAlarmEnabled;
            set {
                _temperatureAlarmEnabled = value;
                NotifyPropertyChanged("TemperatureAlarmEnabled");
            }
        }

        public string User {
            get => _user;
            set {
                _user = value;
                NotifyPropertyChanged("User");
            }
        }

        public string Team {
            get => _team;
            set {
                _team = value;
                NotifyPropertyChanged("Team");
            }
        }

        public byte NetworkId {
            get => _networkId;
            set {
                _networkId = value;
                NotifyPropertyChanged("NetworkId");
            }
        }

        public byte[] Repeater {
            get => _repeater;
            set {
                _repeater = value;
                NotifyPropertyChanged("Repeater");
            }
        }

        /// <summary>
        /// Taken from byte 41 of a UserConfiguration reply when that byte exists, and set to 1 when
        /// the reply ends before it.
        /// </summary>
        public byte GetOnlyId {
            get => _getOnlyId;
            set {
                _getOnlyId = value;
                NotifyPropertyChanged("GetOnlyId");
            }
        }

        public uint RuntimeSinceLastService {
            get => _runtimeSinceLastService;
            set {
                _runtimeSinceLastService = value;
                NotifyPropertyChanged("RuntimeSinceLastService");
            }
        }

        /// <summary>
        /// True when the UsernameSet reply byte is nonzero. It is false for a zero byte and for a
        /// reply with no value byte. Its support entry starts as Supported, and the decoder never
        /// changes that entry.
        /// </summary>
        public bool UsernameNotSetByHud {
            get => _usernameNotSetByHud;
            set {
                _usernameNotSetByHud = value;
                NotifyPropertyChanged("UsernameNotSetByHud");
            }
        }

        public bool TurnBackInHud {
            get => _turnBackInHud;
            set {
                _turnBackInHud = value;
                NotifyPropertyChanged("TurnBackInHud");
            }
        }

        public bool AlarmInHud {
            get => _alarmInHud;
            set {
                _alarmInHud = value;
                NotifyPropertyChanged("AlarmInHud");
            }
        }

        public byte NoHudAlarm {
            get => _noHudAlarm;
            set {
                _noHudAlarm = value;
                NotifyPropertyChanged("NoHudAlarm");
            }
        }

        public byte[] HudSettings {
            get => _hudSettings;
            set {
                _hudSettings = value;
                NotifyPropertyChanged("HudSettings");
            }
        }

        #endregion

        /// <summary>
        /// The support table must exist before any reply is decoded, so it is built here, with
        /// every entry NotSupported except UsernameSetByHud. DDUSoftwareVersion starts as an empty
        /// Version rather than null. When no SynchronizationContext is passed, a new default one is
        /// used.
        /// </summary>
        public Bac(EUIObject eui, Dongle dong, SynchronizationContext context = null) :base(eui, dong) {
            DDUSoftwareVersion = new Version();
            ConfigurationRead = false;
            DeviceType = EDeviceType.BAC;
            _devicePropertySupported = new Dictionary<BacProperties, BacProperty>();
            CreateBacPropertyDictionary();
            this.context = context ?? new SynchronizationContext();
        }

        /// <summary>
        /// Returns the stored status, or NotSupported for a property without an entry. Callers
        /// therefore never hit a missing-key exception.
        /// </summary>
        public DevicePropertyStatus IsDevicePropertySupported(BacProperties deviceProperty) {
            DevicePropertyStatus returnStatus = DevicePropertyStatus.NotSupported;

            if (_devicePropertySupported.ContainsKey(deviceProperty)) {
                returnStatus = _devicePropertySupported[deviceProperty].Status;
            }

            return returnStatus;
        }

        /// <summary>
        /// Gate used before applying configuration-file values. It is true for Supported or
        /// Uninitialized and false only for NotSupported, so a property whose device answered with
        /// 0xFF can still receive a value from a file. Each call performs the dictionary lookup
        /// twice.
        /// </summary>
        private bool CheckIfPropertySupported(BacProperties deviceProperty) {
            return IsDevicePropertySupported(deviceProperty) == DevicePropertyStatus.Supported || IsDevicePropertySupported(deviceProperty) == DevicePropertyStatus.Uninitialized;
        }

        /// <summary>
        /// Mutates the existing BacProperty entry in place. A property with no entry is silently
        /// ignored, so a new status only sticks for properties registered in
        /// CreateBacPropertyDictionary.
        /// </summary>
        private void UpdateDevicePropertyDictionary(BacProperties deviceProperty, DevicePropertyStatus status) {
            if (_devicePropertySupported.ContainsKey(deviceProperty)) {
                _devicePropertySupported[deviceProperty].Status = status;
            }
        }

        /// <summary>
        /// Sets a property by name through reflection, converting the value with
        /// Convert.ChangeType. It then marks the property Uninitialized whether or not the
        /// assignment worked, and a failure is only logged. Enum.Parse runs before the try, so a
        /// name that is not a BacProperties member throws straight to the caller.
        /// </summary>
        public override void SetUninitializedProperty(string propertyName, object value) {
            BacProperties property = (BacProperties)Enum.Parse(typeof(BacProperties), propertyName);

            try {
                // GetProperty returns null for a name that is an enum member but not a public
                // property of this class. Reading PropertyType then throws, and that exception is
                // caught and logged below, still ending with the Uninitialized status.
                Type propType = GetType().GetProperty(propertyName).PropertyType;
                GetType().GetProperty(propertyName).SetValue(
                    this,
                    Convert.ChangeType(value, propType),
                    null);

                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Uninitialized);
            }
            catch (Exception exception) {
                logger.Error(exception);
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Uninitialized);
            }
        }

        /// <summary>
        /// Registers one entry per tracked property. Dictionary.Add throws on a duplicate key, so
        /// each property may appear here only once, and a property left out always reads as
        /// NotSupported. Each entry starts NotSupported until a reply proves otherwise. The third
        /// argument is stored alongside each entry and does not affect the status logic in this
        /// class.
        /// </summary>
        private void CreateBacPropertyDictionary() {
            _devicePropertySupported.Add(BacProperties.HardwareType,
                                         new BacProperty(BacProperties.HardwareType, DevicePropertyStatus.NotSupported, "HardwareType"));
            _devicePropertySupported.Add(BacProperties.PassSensitivity,
                                         new BacProperty(BacProperties.PassSensitivity, DevicePropertyStatus.NotSupported, "HardwareType"));
            _devicePropertySupported.Add(BacProperties.MaxPressure,
                                         new BacProperty(BacProperties.MaxPressure, DevicePropertyStatus.NotSupported, "MaxPressure"));
            _devicePropertySupported.Add(BacProperties.CalibrationMValue,
                                         new BacProperty(BacProperties.CalibrationMValue, DevicePropertyStatus.NotSupported, "CalibrationMValue"));
            _devicePropertySupported.Add(BacProperties.CalibrationKValue,
                                         new BacProperty(BacProperties.CalibrationKValue, DevicePropertyStatus.NotSupported, "CalibrationKValue"));
            _devicePropertySupported.Add(BacProperties.RunTime,
                                         new BacProperty(BacProperties.RunTime, DevicePropertyStatus.NotSupported, "RunTime"));
            _devicePropertySupported.Add(BacProperties.DeviceTime,
                                         new BacProperty(BacProperties.DeviceTime, DevicePropertyStatus.NotSupported, "DeviceTime"));
            _devicePropertySupported.Add(BacProperties.LanguageName,
                                         new BacProperty(BacProperties.LanguageName, DevicePropertyStatus.NotSupported, "LanguageName"));
            _devicePropertySupported.Add(BacProperties.SerialNumber,
                                         new BacProperty(BacProperties.SerialNumber, DevicePropertyStatus.NotSupported, "SerialNumber"));
            _devicePropertySupported.Add(BacProperties.PressureUnit,
                                         new BacProperty(BacProperties.PressureUnit, DevicePropertyStatus.NotSupported, "PressureUnit"));
            _devicePropertySupported.Add(BacProperties.DisplayOrderArray,
                                         new BacProperty(BacProperties.DisplayOrderArray, DevicePropertyStatus.NotSupported, "DisplayOrderArray"));
            _devicePropertySupported.Add(BacProperties.EtapRefAck,
                                         new BacProperty(BacProperties.EtapRefAck, DevicePropertyStatus.NotSupported, "EtapRefAck"));
            _devicePropertySupported.Add(BacProperties.EtapRefEnabled,
                                         new BacProperty(BacProperties.EtapRefEnabled, DevicePropertyStatus.NotSupported, "EtapRefEnabled"));
            _devicePropertySupported.Add(BacProperties.MaxNumberOfTapRefs,
                                         new BacProperty(BacProperties.MaxNumberOfTapRefs, DevicePropertyStatus.NotSupported, "MaxNumberOfTapRefs"));
            _devicePropertySupported.Add(BacProperties.Etap50WDEnabled,
                                         new BacProperty(BacProperties.Etap50WDEnabled, DevicePropertyStatus.NotSupported, "Etap50WDEnabled"));
            _devicePropertySupported.Add(BacProperties.TallyEnabled,
                                         new BacProperty(BacProperties.TallyEnabled, DevicePropertyStatus.NotSupported, "TallyEnabled"));
            _devicePropertySupported.Add(BacProperties.PassEnabled,
                                         new BacProperty(BacProperties.PassEnabled, DevicePropertyStatus.NotSupported, "PassEnabled"));
            _devicePropertySupported.Add(BacProperties.LowAirWarningLevel,
                                         new BacProperty(BacProperties.LowAirWarningLevel, DevicePropertyStatus.NotSupported, "LowAirWarningLevel"));
            _devicePropertySupported.Add(BacProperties.EvacAlarmEnabled,
                                         new BacProperty(BacProperties.EvacAlarmEnabled, DevicePropertyStatus.NotSupported, "EvacAlarmEnabled"));
            _devicePropertySupported.Add(BacProperties.TurnBackLevel,
                                         new BacProperty(BacProperties.TurnBackLevel, DevicePropertyStatus.NotSupported, "TurnBackLevel"));
            _devicePropertySupported.Add(BacProperties.DynamicTurnBackLevel,
                                         new BacProperty(BacProperties.DynamicTurnBackLevel, DevicePropertyStatus.NotSupported, "DynamicTurnBackLevel"));
            _devicePropertySupported.Add(BacProperties.LowAirWarning,
                                         new BacProperty(BacProperties.LowAirWarning, DevicePropertyStatus.NotSupported, "LowAirWarning"));
            _devicePropertySupported.Add(BacProperties.LowAirWarningTextEnabled,
                                         new BacProperty(BacProperties.LowAirWarningTextEnabled, DevicePropertyStatus.NotSupported, "LowAirWarningTextEnabled"));
            _devicePropertySupported.Add(BacProperties.LowAirWarningMuteEnabled,
                                         new BacProperty(BacProperties.LowAirWarningMuteEnabled, DevicePropertyStatus.NotSupported, "LowAirWarningMuteEnabled"));
            _devicePropertySupported.Add(BacProperties.LowAirWarningVolume,
                                         new BacProperty(BacProperties.LowAirWarningVolume, DevicePropertyStatus.NotSupported, "LowAirWarningVolume"));
            _devicePropertySupported.Add(BacProperties.RemainingTimeToLowAirWarning,
                                         new BacProperty(BacProperties.RemainingTimeToLowAirWarning, DevicePropertyStatus.NotSupported, "RemainingTimeToLowAirWarning"));
            _devicePropertySupported.Add(BacProperties.TemperatureUnitInFahrenheit,
                                         new BacProperty(BacProperties.TemperatureUnitInFahrenheit, DevicePropertyStatus.NotSupported, "TemperatureUnitInFahrenheit"));
            _devicePropertySupported.Add(BacProperties.ShortTestEnabled,
                                         new BacProperty(BacProperties.ShortTestEnabled, DevicePropertyStatus.NotSupported, "ShortTestEnabled"));
            _devicePropertySupported.Add(BacProperties.FullTestEnabled,
                                         new BacProperty(BacProperties.FullTestEnabled, DevicePropertyStatus.NotSupported, "FullTestEnabled"));
            _devicePropertySupported.Add(BacProperties.MagnetConnection,
                                         new BacProperty(BacProperties.MagnetConnection, DevicePropertyStatus.NotSupported, "MagnetConnection"));
            _devicePropertySupported.Add(BacProperties.WashmodeEnabled,
                                         new BacProperty(BacProperties.WashmodeEnabled, DevicePropertyStatus.NotSupported, "WashmodeEnabled"));
            _devicePropertySupported.Add(BacProperties.TelemetryNFPA,
                                         new BacProperty(BacProperties.TelemetryNFPA, DevicePropertyStatus.NotSupported, "TelemetryNFPA"));
            _devicePropertySupported.Add(BacProperties.DoubleClickEnabled,
                                         new BacProperty(BacProperties.DoubleClickEnabled, DevicePropertyStatus.NotSupported, "DoubleClickEnabled"));
            _devicePropertySupported.Add(BacProperties.SetTimeFromBac,
                                         new BacProperty(BacProperties.SetTimeFromBac, DevicePropertyStatus.NotSupported, "SetTimeFromBac"));
            _devicePropertySupported.Add(BacProperties.CylinderNotFullLevel,
                                         new BacProperty(BacProperties.CylinderNotFullLevel, DevicePropertyStatus.NotSupported, "CylinderNotFullLevel"));
            _devicePropertySupported.Add(BacProperties.CylinderNotFullPreEntry,
                                         new BacProperty(BacProperties.CylinderNotFullPreEntry, DevicePropertyStatus.NotSupported, "CylinderNotFullPreEntry"));
            _devicePropertySupported.Add(BacProperties.ShowTestOk,
                                         new BacProperty(BacProperties.ShowTestOk, DevicePropertyStatus.NotSupported, "ShowTestOk"));
            _devicePropertySupported.Add(BacProperties.Name,
                                         new BacProperty(BacProperties.Name, DevicePropertyStatus.NotSupported, "Name"));
            _devicePropertySupported.Add(BacProperties.LowVolumeModeEnabled,
                                         new BacProperty(BacProperties.LowVolumeModeEnabled, DevicePropertyStatus.NotSupported, "LowVolumeModeEnabled"));
            _devicePropertySupported.Add(BacProperties.USDateFormat,
                                         new BacProperty(BacProperties.USDateFormat, DevicePropertyStatus.NotSupported, "USDateFormat"));
            _devicePropertySupported.Add(BacProperties.PlaySoundOnTurnback,
                                         new BacProperty(BacProperties.PlaySoundOnTurnback, DevicePropertyStatus.NotSupported, "PlaySoundOnTurnback"));
            _devicePropertySupported.Add(BacProperties.TemperatureAlarmEnabled,
                                         new BacProperty(BacProperties.TemperatureAlarmEnabled, DevicePropertyStatus.NotSupported, "TemperatureAlarmEnabled"));
            _devicePropertySupported.Add(BacProperties.TemperatureAlarmLevel,
                                         new BacProperty(BacProperties.TemperatureAlarmLevel, DevicePropertyStatus.NotSupported, "TemperatureAlarmLevel"));
            _devicePropertySupported.Add(BacProperties.RuntimeSinceLastService,
                                         new BacProperty(BacProperties.RuntimeSinceLastService, DevicePropertyStatus.NotSupported, "RuntimeSinceLastService"));
            _devicePropertySupported.Add(BacProperties.Logo,
                                         new BacProperty(BacProperties.Logo, DevicePropertyStatus.NotSupported, "Logo"));
            _devicePropertySupported.Add(BacProperties.HudSettings,
                                         new BacProperty(BacProperties.HudSettings, DevicePropertyStatus.NotSupported, "HudSettings"));
            _devicePropertySupported.Add(BacProperties.AlarmInHud,
                                         new BacProperty(BacProperties.AlarmInHud, DevicePropertyStatus.NotSupported, "AlarmInHud"));
            _devicePropertySupported.Add(BacProperties.TurnBackInHud,
                                         new BacProperty(BacProperties.TurnBackInHud, DevicePropertyStatus.NotSupported, "TurnBackInHud"));
            _devicePropertySupported.Add(BacProperties.NoHudAlarm,
                                         new BacProperty(BacProperties.NoHudAlarm, DevicePropertyStatus.NotSupported, "NoHudAlarm"));
            _devicePropertySupported.Add(BacProperties.User,
                                         new BacProperty(BacProperties.User, DevicePropertyStatus.NotSupported, "User"));
            _devicePropertySupported.Add(BacProperties.Team,
                                         new BacProperty(BacProperties.Team, DevicePropertyStatus.NotSupported, "Team"));
            _devicePropertySupported.Add(BacProperties.Repeater,
                                         new BacProperty(BacProperties.Repeater, DevicePropertyStatus.NotSupported, "Repeater"));
            _devicePropertySupported.Add(BacProperties.NetworkId,
                                         new BacProperty(BacProperties.NetworkId, DevicePropertyStatus.NotSupported, "NetworkId"));
            _devicePropertySupported.Add(BacProperties.GetOnlyId,
                                         new BacProperty(BacProperties.GetOnlyId, DevicePropertyStatus.NotSupported, "GetOnlyId"));
            // This entry starts as Supported, and the UsernameSet decoder never touches the table,
            // so it keeps that status for the life of the object.
            _devicePropertySupported.Add(BacProperties.UsernameSetByHud,
                                         new BacProperty(BacProperties.UsernameSetByHud, DevicePropertyStatus.Supported, "UsernameNotSetByHud"));
            _devicePropertySupported.Add(BacProperties.DDUSoftwareVersion,
                                         new BacProperty(BacProperties.DDUSoftwareVersion, DevicePropertyStatus.NotSupported, "DDUSoftwareVersion"));
        }

        #region Messages

        /// <summary>
        /// Starts a full read. The factory, service and HUD request lists are concatenated, 11 + 47
        /// + 4 = 62 messages, and sent through one BacMessageListDataSender. That count is returned
        /// so the caller can track progress. Several codes appear in more than one list (serial
        /// number, run time, pressure unit, max pressure, hardware profile, language id and the two
        /// HUD flags), so their replies are decoded more than once and the later reply wins.
        /// </summary>
        public int GetAllSettings() {
            logger.Debug("Bac::GetAllSettings::EUI:" + EUI);
            // Both flags are reset first, so a previous read's result or error is not shown while
            // this read runs.
            ConfigurationRead = false;
            ConfigurationReadError = false;
            List<Message> messageList = new List<Message>();
            messageList.AddRange(GetFactorySetingsRequestMessageList());
            messageList.AddRange(GetServiceSettingsRequestMessageList());
            messageList.AddRange(GetHudSettingsRequestMessageList());
            int numberOfMessages = messageList.Count();
            RemainingMessagestoSend = numberOfMessages;

            BacMessageListDataSender localSender = new BacMessageListDataSender(this, messageList,
                                                                                OptionManager.GetOptionFormString("FactorySettingsFailed"),
                                                                                OptionManager.GetOptionFormString("FactorySettingsComplete"));
            // On success, handlers run in subscription order. The alternative-string lookup starts
            // first and, being async void, returns to the sender at its first await that does not
            // complete at once, after which the changed flags are reset. ConfigurationRead becomes
            // true only when the translation step finishes, either directly or through the second
            // batch's own handlers. A failure sets ConfigurationReadError instead.
            localSender.MsgListSendFail += SettingsDataSender_MsgListSendFail_OnConnection;
            localSender.MsgListSendSuccess += GetAlternativeStringsOnSenderSuccess;
            localSender.MsgListSendSuccess += GetAllSettingsMessageDataSender_MsgListSendSuccess_ChangedPropReset;
            // Each reply is decoded as it arrives, so properties fill in one by one while the
            // batch is still running.
            localSender.MsgListSendReply += SettingsDataSender_Reply;
            localSender.StartTransmission();

            return numberOfMessages;
        }

        /// <summary>
        /// Builds eleven four-byte read requests, one per code, in a fixed order. Code 17 is
        /// requested here but matches no case in HandleDeviceRxData, so its reply leaves every
        /// property as it was.
        /// </summary>
        private List<RadioTxMessage> GetFactorySetingsRequestMessageList() {
            List<RadioTxMessage> msgList = new List<RadioTxMessage>();

            RadioTxMessage tmpMsg = new RadioTxMessage(this);

            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.SerialNumber);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.RunTime);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.Calibration);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.PassSensitivity);
            msgList.Add(tmpMsg);

            // PressureUnit is requested before MaxPressure. When replies are decoded in that
            // order, the unit derived by the MaxPressure setter replaces the raw PressureUnit
            // byte.
            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.PressureUnit);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.MaxPressure);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(17);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.HardwareProfile);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.LanguageId);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.LocalizedStringCount);
            msgList.Add(tmpMsg);

            tmpMsg = new RadioTxMessage(this);
            tmpMsg.AddByte(CommandMessage);
            tmpMsg.AddByte(SettingsPayloadType);
            tmpMsg.AddByte(ReadSetting);
            tmpMsg.AddByte(SettingCode.DduSoftwareVersion);
            msgList.Add(tmpMsg);

            return msgList;
        }

        /// <summary>
        /// Uses the same four-byte read frame for each of 47 codes, and the order matters for
        /// derived values. TallyEnabled comes before PassEnabled, so a PassEnabled of 0 can force
        /// the tally to 2 without being overwritten. TemperatureUnit comes before
        /// TemperatureAlarmLevel, so the unit is known when the level is converted. PressureUnit
        /// comes before MaxPressure. The literal 10 matches no decoder case.
        /// </summary>
        private List<RadioTxMessage> GetServiceSettingsRequestMessageList() {
            List<RadioTxMessage> msgList = new List<RadioTxMessage>();

            byte[] serviceCodes = {
                SettingCode.SerialNumber, SettingCode.HardwareProfile, SettingCode.EtapRefEnabled, SettingCode.EtapRefAck,
                SettingCode.Etap50WD, SettingCode.MaxEtapRefNumber, SettingCode.TallyEnabled, SettingCode.PassEnabled,
                SettingCode.DeviceTime, SettingCode.DynamicTurnBackLevel, SettingCode.TurnBackLevel, SettingCode.LowAirWarning,
                SettingCode.LowAirWarningTextEnabled, SettingCode.LowAirWarningLevel, SettingCode.LowVolumeMode, SettingCode.LanguageId,
                SettingCode.DisplayOrder, SettingCode.Name, 10, SettingCode.RunTime,
                SettingCode.RuntimeSinceLastService, SettingCode.AlarmInHud, SettingCode.TurnBackInHud, SettingCode.EvacAlarm,
                SettingCode.TemperatureAlarmEnabled, SettingCode.TemperatureUnit, SettingCode.TemperatureAlarmLevel, SettingCode.PressureUnit,
                SettingCode.MaxPressure, SettingCode.LowAirWarningMuteEnabled, SettingCode.LowAirWarningVolume, SettingCode.ShortSelfTest,
                SettingCode.FullSelfTest, SettingCode.MagnetConnection, SettingCode.SetTimeFromBac, SettingCode.WashMode,
                SettingCode.TelemetryNFPA, SettingCode.DoubleClickEnabled, SettingCode.Logo, SettingCode.CylinderNotFullLevel,
                SettingCode.CylinderNotFullPreEntry, SettingCode.PlaySoundOnTurnback, SettingCode.USDateFormat, SettingCode.RemainingTimeToLowAirWarning,
                SettingCode.ShowTestOk, SettingCode.UserConfiguration, SettingCode.UsernameSet
            };

            // Every request in this list differs only in its final code byte, so one loop builds
            // them all in array order.
            foreach (byte code in serviceCodes) {
                RadioTxMessage tmpMsg = new RadioTxMessage(this);
                tmpMsg.AddByte(CommandMessage);
                tmpMsg.AddByte(SettingsPayloadType);
                tmpMsg.AddByte(ReadSetting);
                tmpMsg.AddByte(code);
                msgList.Add(tmpMsg);
            }

            return msgList;
        }

        /// <summary>
        /// Builds four read requests: HudSettings, TurnBackInHud, AlarmInHud and NoHudAlarm. The
        /// method is public and returns the list without sending it, so a caller can send just this
        /// group.
        /// </summary>
        public List<RadioTxMessage> GetHudSettingsRequestMessageList() {
            List<RadioTxMessage> messageDescriptionRequestList = new List<RadioTxMessage>();

            RadioTxMessage messageDescriptionRequestHardcodedTexts = new RadioTxMessage(this);
            messageDescriptionRequestHardcodedTexts.AddByte(CommandMessage);
            messageDescriptionRequestHardcodedTexts.AddByte(SettingsPayloadType);
            messageDescriptionRequestHardcodedTexts.AddByte(ReadSetting);
            messageDescriptionRequestHardcodedTexts.AddByte(SettingCode.HudSettings);
            messageDescriptionRequestList.Add(messageDescriptionRequestHardcodedTexts);

            RadioTxMessage messageDescriptionRequestMaxRunTimeOnDisconnection = new RadioTxMessage(this);
            messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(CommandMessage);
            messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(SettingsPayloadType);
            messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(ReadSetting);
            messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(SettingCode.TurnBackInHud);
            messageDescriptionRequestList.Add(messageDescriptionRequestMaxRunTimeOnDisconnection);

            RadioTxMessage messageDescriptionRequestLtNoMotionAlarmDelay = new RadioTxMessage(this);
            messageDescriptionRequestLtNoMotionAlarmDelay.AddByte(CommandMessage);
            messageDescriptionRequestLtNoMotionAlarmDelay.AddByte(SettingsPayloadType);
            messageDescriptionRequestLtNoMotionAlarmDelay.AddByte(ReadSetting);
            messageDescriptionRequestLtNoMotionAlarmDelay.AddByte(SettingCode.AlarmInHud);
            messageDescriptionRequestList.Add(messageDescriptionRequestLtNoMotionAlarmDelay);

            RadioTxMessage messageDescriptionRequestNoHudAlarm = new RadioTxMessage(this);
            messageDescriptionRequestNoHudAlarm.AddByte(CommandMessage);
            messageDescriptionRequestNoHudAlarm.AddByte(SettingsPayloadType);
            messageDescriptionRequestNoHudAlarm.AddByte(ReadSetting);
            messageDescriptionRequestNoHudAlarm.AddByte(SettingCode.NoHudAlarm);
            messageDescriptionRequestList.Add(messageDescriptionRequestNoHudAlarm);

            return messageDescriptionRequestList;
        }

        /// <summary>
        /// Replays stored messages through the reply decoder with fromConfigurationFile set to
        /// true. WriteSetting entries then apply their values to any property not marked
        /// NotSupported. The first byte of each message is dropped so that the payload type sits at
        /// index 0, as HandleDeviceRxData expects.
        /// </summary>
        public void UpdateSettings(List<Message> messageList) {
            foreach (Message message in messageList) {
                HandleDeviceRxData(message.messageData.Skip(1).ToArray(), true);
            }
        }

        /// <summary>
        /// Decodes one reply laid out as [payload type, read/write, code, value...]. For
        /// ReadSetting, a three-byte reply means the device lacks the setting (NotSupported);
        /// otherwise the value is stored and marked Supported, or Uninitialized when it is all 0xFF
        /// or out of range. For WriteSetting from the device, three bytes acknowledge the write.
        /// When fromConfigurationFile is set, the value bytes are applied instead, provided the
        /// property is not NotSupported.
        /// </summary>
        public void HandleDeviceRxData(byte[] receivedData, bool fromConfigurationFile = false) {
            // Resets the version to an empty Version and records the given status. It is shared by
            // the three failure paths of the DDU version case.
            void SetDduSoftwareVersionDefaultVersion(DevicePropertyStatus status) {
                DDUSoftwareVersion = new Version();
                UpdateDevicePropertyDictionary(BacProperties.DDUSoftwareVersion, status);
            }

            // Replies with any other payload type, including the language replies of the
            // translation round, are ignored by this decoder.
            if (receivedData[0] == SettingsPayloadType) {
                // Only replies whose byte 1 passes the ContainsAny check against ReadSetting and
                // WriteSetting reach the switch. The inner switches then act on exactly those two
                // values, and any other combination does nothing.
                if (receivedData[1].ContainsAny(ReadSetting, WriteSetting)) {
                    // An exception escaping a case, such as an index past the end of a short
                    // reply, ends decoding of this one reply. The catch at the end shows it to the
                    // user and logs it, and later replies in the batch are still decoded.
                    try {
                        switch (receivedData[2]) {
                            // Accepts only profile bytes 0 to 3. Any other byte is logged and
                            // marks the hardware type Uninitialized, while HardwareType keeps its
                            // previous value.
                            case SettingCode.HardwareProfile:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (receivedData[3].ContainsAny(new byte[] { 1, 0, 2, 3 })) {
                                                HardwareType = receivedData[3];
                                                UpdateDevicePropertyDictionary(BacProperties.HardwareType, DevicePropertyStatus.Supported);
                                            }
                                            else {
                                                logger.Error("Wrong hw profile");
                                                UpdateDevicePropertyDictionary(BacProperties.HardwareType, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.HardwareType, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        // Configuration values are applied only when an earlier
                                        // read has not marked the property NotSupported. An
                                        // invalid profile byte from a file is skipped without
                                        // changing the status.
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.HardwareType)) {
                                            if (receivedData[3].ContainsAny(new byte[] { 1, 0, 2, 3 })) {
                                                HardwareType = receivedData[3];
                                                UpdateDevicePropertyDictionary(BacProperties.HardwareType, DevicePropertyStatus.Supported);
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.HardwareType, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Decodes the combined user block: user name, team, network id, four
                            // repeater bytes and the get-only id. Nothing is decoded unless the
                            // reply holds at least 40 bytes. A reply of 4 to 39 bytes changes
                            // neither values nor statuses.
                            case SettingCode.UserConfiguration:
                                if (receivedData.Length > 3) {
                                    if (receivedData.Length >= 40) {
                                        StringBuilder userNameString = new StringBuilder();
                                        StringBuilder teamString = new StringBuilder();
                                        int indexCounter;

                                        // The user name is taken only from device replies, never
                                        // from a configuration file. EvaluateInput looks at bytes
                                        // 3 to 18. The loop then copies up to 16 characters
                                        // starting at byte 4, stops at the first zero, and copies
                                        // nothing when byte 3 is zero. Example: bytes 3 to 7 = 1,
                                        // 'A', 'B', 'C', 0 give User "ABC".
                                        if (EvaluateInput(BacProperties.User, receivedData.Skip(3).Take(16).ToArray()) && fromConfigurationFile == false) {
                                            for (int i = 0; i < 16; i++) {
                                                if (receivedData[3] != 0) {
                                                    if (receivedData[4 + i] == 0) {
                                                        break;
                                                    }
                                                    userNameString.Append((char)receivedData[4 + i]);
                                                }
                                            }

                                            User = userNameString.ToString().Trim();
                                        }

                                        // The team text starts at byte 20 in a device reply and at
                                        // byte 19 in a configuration message. EvaluateInput checks
                                        // the 16 bytes starting one position before that offset.
                                        // For a device reply it checks bytes 19 to 34 while the
                                        // loop reads from byte 20 up to byte 35.
                                        indexCounter = 20;

                                        if (fromConfigurationFile) {
                                            indexCounter = indexCounter - 1;
                                        }

                                        // The team is decoded for both sources. It is taken up to
                                        // the first zero byte or 16 characters, then trimmed of
                                        // surrounding white space before it is stored.
                                        if (EvaluateInput(BacProperties.Team, receivedData.Skip(indexCounter - 1).Take(16).ToArray())) {
                                            for (int i = 0; i < 16; i++) {
                                                if (receivedData[indexCounter + i] == 0) {
                                                    break;
                                                }
                                                teamString.Append((char)receivedData[indexCounter + i]);
                                            }

                                            Team = teamString.ToString().Trim();
                                        }

                                        // The network id and four repeater bytes follow the team
                                        // field. Each must be present and 0..99, or all five are
                                        // cleared and marked Uninitialized.
                                        indexCounter += 16;

                                        // For a device reply the network id sits at byte 36 and
                                        // the repeaters at bytes 37 to 40, so at least 41 bytes
                                        // are needed. For a configuration message every field sits
                                        // one byte earlier, so 40 bytes suffice. Example: a
                                        // 40-byte device reply passes the earlier length gate but
                                        // fails this one and is cleared.
                                        if (receivedData.Length > indexCounter + 4
                                            && receivedData[indexCounter] <= 99
                                            && receivedData[indexCounter + 1] <= 99
                                            && receivedData[indexCounter + 2] <= 99
                                            && receivedData[indexCounter + 3] <= 99
                                            && receivedData[indexCounter + 4] <= 99) {
                                            try {
                                                NetworkId = receivedData[indexCounter];
                                                Repeater = receivedData.Skip(indexCounter + 1).Take(4).ToArray();
                                                // Byte 41 is read at this fixed index whatever the
                                                // source. A reply that ends before it sets the id to
                                                // 1.
                                                if (receivedData.Length > 41) {
                                                    GetOnlyId = receivedData[41];
                                                }
                                                else {
                                                    GetOnlyId = 1;
                                                }

                                                UpdateDevicePropertyDictionary(BacProperties.NetworkId, DevicePropertyStatus.Supported);
                                                UpdateDevicePropertyDictionary(BacProperties.Repeater, DevicePropertyStatus.Supported);
                                                UpdateDevicePropertyDictionary(BacProperties.GetOnlyId, DevicePropertyStatus.Supported);
                                            }
                                            catch (ArgumentOutOfRangeException) {
                                                NetworkId = 0;
                                                Repeater = new byte[4];
                                                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("UserSettingsOOR") + OptionManager.GetOptionFormString("resetSettings"), false);
                                                UpdateDevicePropertyDictionary(BacProperties.NetworkId, DevicePropertyStatus.Uninitialized);
                                                UpdateDevicePropertyDictionary(BacProperties.Repeater, DevicePropertyStatus.Uninitialized);
                                                UpdateDevicePropertyDictionary(BacProperties.GetOnlyId, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            NetworkId = 0;
                                            Repeater = new byte[4];
                                            UpdateDevicePropertyDictionary(BacProperties.NetworkId, DevicePropertyStatus.Uninitialized);
                                            UpdateDevicePropertyDictionary(BacProperties.Repeater, DevicePropertyStatus.Uninitialized);
                                            UpdateDevicePropertyDictionary(BacProperties.GetOnlyId, DevicePropertyStatus.Uninitialized);
                                        }
                                    }
                                }
                                else if (receivedData.Length == 3 && receivedData[1] == WriteSetting) {
                                    UpdateDevicePropertyDictionary(BacProperties.User, DevicePropertyStatus.Supported);
                                    UpdateDevicePropertyDictionary(BacProperties.Team, DevicePropertyStatus.Supported);
                                    UpdateDevicePropertyDictionary(BacProperties.NetworkId, DevicePropertyStatus.Supported);
                                    UpdateDevicePropertyDictionary(BacProperties.Repeater, DevicePropertyStatus.Supported);
                                    UpdateDevicePropertyDictionary(BacProperties.GetOnlyId, DevicePropertyStatus.Supported);
                                }
                                else {
                                    UpdateDevicePropertyDictionary(BacProperties.User, DevicePropertyStatus.NotSupported);
                                    UpdateDevicePropertyDictionary(BacProperties.Team, DevicePropertyStatus.NotSupported);
                                    UpdateDevicePropertyDictionary(BacProperties.NetworkId, DevicePropertyStatus.NotSupported);
                                    UpdateDevicePropertyDictionary(BacProperties.Repeater, DevicePropertyStatus.NotSupported);
                                    UpdateDevicePropertyDictionary(BacProperties.GetOnlyId, DevicePropertyStatus.NotSupported);
                                }

                                break;

                            // The serial number is four little-endian bytes at offsets 3 to 6.
                            // Example: 0x78, 0x56, 0x34, 0x12 give 0x12345678 = 305419896. The
                            // number is stored both as SerialNumber and as its decimal text in
                            // DeviceID.
                            case SettingCode.SerialNumber:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            try {
                                                // Four 0xFF bytes leave SerialNumber and DeviceID
                                                // unchanged and mark the serial number
                                                // Uninitialized. A reply with fewer than seven bytes
                                                // throws inside the try and is marked Uninitialized
                                                // as well.
                                                if (EvaluateInput(BacProperties.SerialNumber, receivedData.Skip(3).Take(4).ToArray())) {
                                                    uint tempSerial = (uint)receivedData[6] << 24 | (uint)receivedData[5] << 16 | (uint)receivedData[4] << 8 | (uint)receivedData[3];

                                                    SerialNumber = tempSerial;
                                                    DeviceID = tempSerial.ToString();
                                                }
                                            }
                                            catch (Exception exception) {
                                                logger.Error(exception);
                                                UpdateDevicePropertyDictionary(BacProperties.SerialNumber, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.SerialNumber, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        // From a file the four bytes are applied without the 0xFF
                                        // check. A message too short for them is only logged, and
                                        // its status stays as it was.
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.SerialNumber)) {
                                            try {
                                                uint tempSerial = (uint)receivedData[6] << 24 | (uint)receivedData[5] << 16 | (uint)receivedData[4] << 8 | (uint)receivedData[3];

                                                SerialNumber = tempSerial;
                                                DeviceID = tempSerial.ToString();
                                                UpdateDevicePropertyDictionary(BacProperties.SerialNumber, DevicePropertyStatus.Supported);
                                            }
                                            catch (Exception exception) {
                                                logger.Error(exception);
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.SerialNumber, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // The M value is a little-endian ushort at bytes 3 and 4; for example
                            // 0x10, 0x27 give 0x2710 = 10000. The K value is a float that
                            // BitConverter reads from bytes 5 to 8 in the host's byte order.
                            case SettingCode.Calibration:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            try {
                                                if (EvaluateInput(BacProperties.CalibrationMValue, receivedData.Skip(3).Take(2).ToArray())) {
                                                    ushort tempCalMValue = (ushort)((receivedData[4] << 8) | receivedData[3]);
                                                    CalibrationMValue = tempCalMValue;
                                                }

                                                // The K check spans bytes 3 to 7. An M value that is
                                                // not all 0xFF is therefore enough for K to count as
                                                // initialized, and the float itself is then range
                                                // checked below.
                                                if (EvaluateInput(BacProperties.CalibrationKValue, receivedData.Skip(3).Take(5).ToArray())) {
                                                    float tempCalKValue = BitConverter.ToSingle(receivedData, 5);
                                                    // NaN fails every comparison, so it needs its own
                                                    // test. A negative value, NaN or a value above
                                                    // 4294967295 resets K to 0 and marks it
                                                    // Uninitialized. A reply too short for the float
                                                    // throws, and the catch marks both M and K
                                                    // Uninitialized.
                                                    if (tempCalKValue < 0 || tempCalKValue > 4294967295 || float.IsNaN(tempCalKValue)) {
                                                        CalibrationKValue = 0;
                                                        UpdateDevicePropertyDictionary(BacProperties.CalibrationKValue, DevicePropertyStatus.Uninitialized);
                                                    }
                                                    else {
                                                        CalibrationKValue = tempCalKValue;
                                                    }
                                                }
                                            }
                                            catch (Exception exception) {
                                                logger.Error(exception);
                                                UpdateDevicePropertyDictionary(BacProperties.CalibrationKValue, DevicePropertyStatus.Uninitialized);
                                                UpdateDevicePropertyDictionary(BacProperties.CalibrationMValue, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.CalibrationKValue, DevicePropertyStatus.NotSupported);
                                            UpdateDevicePropertyDictionary(BacProperties.CalibrationMValue, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.CalibrationKValue) && CheckIfPropertySupported(BacProperties.CalibrationMValue)) {
                                            // M is decoded before the try here. A file message
                                            // shorter than five bytes therefore goes to the outer
                                            // catch rather than the inner one.
                                            ushort tempCalMValue = (ushort)((receivedData[4] << 8) | receivedData[3]);

                                            try {
                                                float tempCalKValue = BitConverter.ToSingle(receivedData, 5);

                                                CalibrationKValue = tempCalKValue;
                                                CalibrationMValue = tempCalMValue;
                                                UpdateDevicePropertyDictionary(BacProperties.CalibrationKValue, DevicePropertyStatus.Supported);
                                                UpdateDevicePropertyDictionary(BacProperties.CalibrationMValue, DevicePropertyStatus.Supported);
                                            }
                                            catch (Exception exception) {
                                                logger.Error(exception);
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.CalibrationKValue, DevicePropertyStatus.Supported);
                                            UpdateDevicePropertyDictionary(BacProperties.CalibrationMValue, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // A valid sensitivity lies between 0 and 30. 0xFF already fails
                            // EvaluateInput. Any other byte above 30 resets the value to 0 and
                            // replaces the Supported status that EvaluateInput just set with
                            // Uninitialized.
                            case SettingCode.PassSensitivity:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.PassSensitivity, receivedData[3])) {
                                                if (receivedData[3] > 30) {
                                                    PassSensitivity = 0;
                                                    UpdateDevicePropertyDictionary(BacProperties.PassSensitivity, DevicePropertyStatus.Uninitialized);
                                                }
                                                else {
                                                    PassSensitivity = receivedData[3];
                                                }
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.PassSensitivity, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        // File values are applied without the 0 to 30 range check.
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.PassSensitivity)) {
                                            PassSensitivity = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.PassSensitivity, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.PassSensitivity, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Only read replies are handled. The version is built as
                            // major.minor.build from bytes 3, 4 and 5, so 2, 1, 7 give 2.1.7.
                            // Fewer than three value bytes throw inside the try, and all-0xFF
                            // value bytes fail the check; both paths reset to an empty Version
                            // marked Uninitialized.
                            case SettingCode.DduSoftwareVersion:
                                if (receivedData[1] == ReadSetting) {
                                    if (receivedData.Length > 3) {
                                        // EvaluateInput sets Supported when any value byte differs
                                        // from 0xFF. The reset paths below then replace that
                                        // status when decoding still fails.
                                        if (EvaluateInput(BacProperties.DDUSoftwareVersion, receivedData.Skip(3).ToArray())) {
                                            try {
                                                DDUSoftwareVersion = new Version(receivedData[3], receivedData[4], receivedData[5]);
                                            }
                                            catch (Exception) {
                                                SetDduSoftwareVersionDefaultVersion(DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            SetDduSoftwareVersionDefaultVersion(DevicePropertyStatus.Uninitialized);
                                        }
                                    }
                                    else {
                                        SetDduSoftwareVersionDefaultVersion(DevicePropertyStatus.NotSupported);
                                    }
                                }

                                break;

                            // Stored as a single raw byte with no 0xFF check, so any read reply
                            // that has a value byte marks the property Supported. The Etap
                            // reference flags below follow the same pattern.
                            case SettingCode.Etap50WD:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            Etap50WDEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.Etap50WDEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.Etap50WDEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.Etap50WDEnabled)) {
                                            Etap50WDEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.Etap50WDEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.Etap50WDEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw acknowledgement byte, stored as received. Only an empty read
                            // reply changes its status to NotSupported.
                            case SettingCode.EtapRefAck:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            EtapRefAck = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.EtapRefAck, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.EtapRefAck, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.EtapRefAck)) {
                                            EtapRefAck = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.EtapRefAck, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.EtapRefAck, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw enable byte, stored as received. It is decoded exactly like the
                            // two Etap cases above.
                            case SettingCode.EtapRefEnabled:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            EtapRefEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.EtapRefEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.EtapRefEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.EtapRefEnabled)) {
                                            EtapRefEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.EtapRefEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.EtapRefEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // A 0xFF byte marks the value Uninitialized and leaves
                            // MaxNumberOfTapRefs as it was. Any other byte is stored and marked
                            // Supported.
                            case SettingCode.MaxEtapRefNumber:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.MaxNumberOfTapRefs, receivedData[3])) {
                                                MaxNumberOfTapRefs = receivedData[3];
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.MaxNumberOfTapRefs, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.MaxNumberOfTapRefs)) {
                                            MaxNumberOfTapRefs = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.MaxNumberOfTapRefs, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.MaxNumberOfTapRefs, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // 0xFF is stored as the text Dynamic instead of being treated as
                            // uninitialized, so this property is Supported for any value byte. For
                            // example, a byte of 50 becomes the text "50".
                            case SettingCode.TurnBackLevel:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (receivedData[3] == 0xFF) {
                                                TurnBackLevel = "Dynamic";
                                            }
                                            else {
                                                TurnBackLevel = receivedData[3].ToString();
                                            }
                                            UpdateDevicePropertyDictionary(BacProperties.TurnBackLevel, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.TurnBackLevel, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.TurnBackLevel)) {
                                            if (receivedData[3] == 0xFF) {
                                                TurnBackLevel = "Dynamic";
                                            }
                                            else {
                                                TurnBackLevel = receivedData[3].ToString();
                                            }
                                            UpdateDevicePropertyDictionary(BacProperties.TurnBackLevel, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.TurnBackLevel, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // The level is a float at bytes 3 to 6 and must be between 0 and 5000
                            // and not NaN. If BitConverter throws because fewer than four value
                            // bytes arrived, the level becomes 0 and Uninitialized.
                            case SettingCode.LowAirWarningLevel:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.LowAirWarningLevel, receivedData.Skip(3).ToArray())) {
                                                try {
                                                    LowAirWarningLevel = BitConverter.ToSingle(receivedData, 3);
                                                }
                                                catch (Exception) {
                                                    LowAirWarningLevel = 0;
                                                    UpdateDevicePropertyDictionary(BacProperties.LowAirWarningLevel, DevicePropertyStatus.Uninitialized);
                                                }

                                                // The range check also runs after the catch. A level
                                                // of 0 passes it, so the check never undoes the
                                                // catch's Uninitialized status.
                                                if (LowAirWarningLevel < 0
                                                    || LowAirWarningLevel > 5000
                                                    || float.IsNaN(LowAirWarningLevel)) {
                                                    LowAirWarningLevel = 0;
                                                    UpdateDevicePropertyDictionary(BacProperties.LowAirWarningLevel, DevicePropertyStatus.Uninitialized);
                                                }
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningLevel, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.LowAirWarningLevel)) {
                                            try {
                                                LowAirWarningLevel = BitConverter.ToSingle(receivedData, 3);
                                                UpdateDevicePropertyDictionary(BacProperties.LowAirWarningLevel, DevicePropertyStatus.Supported);
                                            }
                                            catch (Exception exception) {
                                                logger.Error(exception);
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningLevel, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw tally flag. A PassEnabled reply of 0 can later overwrite it with
                            // 2.
                            case SettingCode.TallyEnabled:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            TallyEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.TallyEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.TallyEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.TallyEnabled)) {
                                            TallyEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.TallyEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.TallyEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // A PassEnabled byte of 0 forces TallyEnabled to 2 and leaves the
                            // tally's status untouched. TallyEnabled is requested earlier in the
                            // service list, so within one read a later tally reply does not
                            // overwrite this forced value.
                            case SettingCode.PassEnabled:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            PassEnabled = receivedData[3];
                                            if (PassEnabled == 0) {
                                                TallyEnabled = 2;
                                            }
                                            UpdateDevicePropertyDictionary(BacProperties.PassEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.PassEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.PassEnabled)) {
                                            PassEnabled = receivedData[3];
                                            if (PassEnabled == 0) {
                                                TallyEnabled = 2;
                                            }
                                            UpdateDevicePropertyDictionary(BacProperties.PassEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.PassEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Copies every value byte into the existing five-byte array in place.
                            // The reference does not change, so unlike assigning DisplayOrderArray
                            // no change notification is raised. A payload of more than five bytes
                            // throws from Array.Copy and is reported by the outer catch.
                            case SettingCode.DisplayOrder:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.DisplayOrderArray, receivedData.Skip(3).ToArray())) {
                                                Array.Copy(receivedData, 3, DisplayOrderArray, 0, receivedData.Length - 3);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.DisplayOrderArray, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.DisplayOrderArray)) {
                                            Array.Copy(receivedData, 3, DisplayOrderArray, 0, receivedData.Length - 3);
                                            UpdateDevicePropertyDictionary(BacProperties.DisplayOrderArray, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.DisplayOrderArray, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Reads characters from byte 3 up to the first zero byte or the end of
                            // the reply, one byte per char. The name is then written to the
                            // device-name log record and traced. Value bytes that are all 0xFF
                            // leave Name unchanged and mark it Uninitialized.
                            case SettingCode.Name:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.Name, receivedData.Skip(3).ToArray())) {
                                                StringBuilder name = new StringBuilder();
                                                for (int i = 3; i < receivedData.Length; i++) {
                                                    if (receivedData[i] == 0x00) {
                                                        break;
                                                    }
                                                    name.Append((char)receivedData[i]);
                                                }
                                                Name = name.ToString();
                                                LogXmlHandler.UpdateBacDeviceName(this);
                                                logger.Trace(this);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.Name, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.Name)) {
                                            StringBuilder name = new StringBuilder();
                                            for (int i = 3; i < receivedData.Length; i++) {
                                                if (receivedData[i] == 0x00) {
                                                    break;
                                                }
                                                name.Append((char)receivedData[i]);
                                            }
                                            Name = name.ToString();
                                            LogXmlHandler.UpdateBacDeviceName(this);
                                            logger.Trace(this);
                                            UpdateDevicePropertyDictionary(BacProperties.Name, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.Name, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Little-endian uint at bytes 3 to 6. The all-ones value 0xFFFFFFFF is
                            // reported as 0 but still marked Supported. Example: 0x10, 0x0E, 0x00,
                            // 0x00 give 0x0E10 = 3600.
                            case SettingCode.RunTime:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            uint value = (uint)receivedData[6] << 24 | (uint)receivedData[5] << 16 | (uint)receivedData[4] << 8 | (uint)receivedData[3];
                                            if (value == 0xFFFFFFFF) {
                                                value = 0;
                                            }
                                            RunTime = value;
                                            UpdateDevicePropertyDictionary(BacProperties.RunTime, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.RunTime, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.RunTime)) {
                                            uint value = (uint)receivedData[6] << 24 | (uint)receivedData[5] << 16 | (uint)receivedData[4] << 8 | (uint)receivedData[3];
                                            if (value == 0xFFFFFFFF) {
                                                value = 0;
                                            }
                                            RunTime = value;
                                            UpdateDevicePropertyDictionary(BacProperties.RunTime, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.RunTime, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Decoded exactly like RunTime: a little-endian uint in which all ones
                            // becomes 0. A reply shorter than seven bytes goes to the outer catch.
                            case SettingCode.RuntimeSinceLastService:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            uint value = (uint)receivedData[6] << 24 | (uint)receivedData[5] << 16 | (uint)receivedData[4] << 8 | (uint)receivedData[3];
                                            if (value == 0xFFFFFFFF) {
                                                value = 0;
                                            }
                                            RuntimeSinceLastService = value;
                                            UpdateDevicePropertyDictionary(BacProperties.RuntimeSinceLastService, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.RuntimeSinceLastService, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.RuntimeSinceLastService)) {
                                            uint value = (uint)receivedData[6] << 24 | (uint)receivedData[5] << 16 | (uint)receivedData[4] << 8 | (uint)receivedData[3];
                                            if (value == 0xFFFFFFFF) {
                                                value = 0;
                                            }
                                            RuntimeSinceLastService = value;
                                            UpdateDevicePropertyDictionary(BacProperties.RuntimeSinceLastService, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.RuntimeSinceLastService, DevicePropertyStatus.Supported);
                                        }
                                        break;
                                }

                                break;

                            // Raw level byte with no 0xFF check. This is separate from
                            // TurnBackLevel, whose 0xFF becomes the text Dynamic.
                            case SettingCode.DynamicTurnBackLevel:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            DynamicTurnBackLevel = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.DynamicTurnBackLevel, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.DynamicTurnBackLevel, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.DynamicTurnBackLevel)) {
                                            DynamicTurnBackLevel = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.DynamicTurnBackLevel, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.DynamicTurnBackLevel, DevicePropertyStatus.Supported);
                                        }
                                        break;
                                }

                                break;

                            // Raw evacuation alarm byte, stored as received and marked Supported.
                            case SettingCode.EvacAlarm:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            EvacAlarmEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.EvacAlarmEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.EvacAlarmEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.EvacAlarmEnabled)) {
                                            EvacAlarmEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.EvacAlarmEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.EvacAlarmEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // EvaluateInput checks every value byte, but only byte 3 is stored.
                            case SettingCode.RemainingTimeToLowAirWarning:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.RemainingTimeToLowAirWarning, receivedData.Skip(3).ToArray())) {
                                                RemainingTimeToLowAirWarning = receivedData[3];
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.RemainingTimeToLowAirWarning, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.RemainingTimeToLowAirWarning)) {
                                            RemainingTimeToLowAirWarning = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.RemainingTimeToLowAirWarning, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.RemainingTimeToLowAirWarning, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Stored raw. The TemperatureAlarmLevel case later reads both this
                            // value and its status when it decides whether to convert.
                            case SettingCode.TemperatureUnit:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            TemperatureUnitInFahrenheit = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureUnitInFahrenheit, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureUnitInFahrenheit, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.TemperatureUnitInFahrenheit)) {
                                            TemperatureUnitInFahrenheit = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureUnitInFahrenheit, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureUnitInFahrenheit, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Goes through the PressureUnit setter, which also switches the
                            // OptionManager unit. A later MaxPressure reply in the same read can
                            // overwrite both the value and the unit.
                            case SettingCode.PressureUnit:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            PressureUnit = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.PressureUnit)) {
                                            PressureUnit = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // A float at bytes 3 to 6 is accepted only if it exactly equals one of
                            // the MaxPressures values. Otherwise the property keeps its old value
                            // and both MaxPressure and PressureUnit become Uninitialized. On
                            // success the setter derives PressureUnit, whose status is then set
                            // Supported, while MaxPressure's status comes from EvaluateInput.
                            case SettingCode.MaxPressure:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.MaxPressure, receivedData.Skip(3).ToArray())) {
                                                try {
                                                    float value = BitConverter.ToSingle(receivedData, 3);

                                                    if (MaxPressures.Values.Contains(value)) {
                                                        MaxPressure = value;
                                                        UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Supported);
                                                    }
                                                    else {
                                                        UpdateDevicePropertyDictionary(BacProperties.MaxPressure, DevicePropertyStatus.Uninitialized);
                                                        UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Uninitialized);
                                                    }
                                                }
                                                catch (Exception exception) {
                                                    logger.Error(exception);
                                                    UpdateDevicePropertyDictionary(BacProperties.MaxPressure, DevicePropertyStatus.NotSupported);
                                                    UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.NotSupported);
                                                }
                                            }
                                            else {
                                                UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.MaxPressure, DevicePropertyStatus.NotSupported);
                                            UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        // From a file any float is applied without the
                                        // MaxPressures check. The setter still derives the
                                        // pressure unit from it.
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.MaxPressure)) {
                                            try {
                                                MaxPressure = BitConverter.ToSingle(receivedData, 3);
                                                UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Supported);
                                                UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Supported);
                                            }
                                            catch (Exception exception) {
                                                logger.Error(exception);
                                                UpdateDevicePropertyDictionary(BacProperties.MaxPressure, DevicePropertyStatus.NotSupported);
                                                UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.NotSupported);
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.MaxPressure, DevicePropertyStatus.Supported);
                                            UpdateDevicePropertyDictionary(BacProperties.PressureUnit, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw low-air warning byte, stored as received.
                            case SettingCode.LowAirWarning:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            LowAirWarning = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarning, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarning, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.LowAirWarning)) {
                                            LowAirWarning = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarning, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarning, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw text-enable byte, stored as received.
                            case SettingCode.LowAirWarningTextEnabled:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            LowAirWarningTextEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningTextEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningTextEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        // Unlike most file paths, this one requires the status to
                                        // be exactly Supported, so an Uninitialized entry does not
                                        // receive the file value.
                                        if (fromConfigurationFile && IsDevicePropertySupported(BacProperties.LowAirWarningTextEnabled) == DevicePropertyStatus.Supported) {
                                            LowAirWarningTextEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningTextEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningTextEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw mute-enable byte, stored as received.
                            case SettingCode.LowAirWarningMuteEnabled:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            LowAirWarningMuteEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningMuteEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningMuteEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.LowAirWarningMuteEnabled)) {
                                            LowAirWarningMuteEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningMuteEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningMuteEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // A 0xFF volume byte marks the value Uninitialized and leaves the
                            // previous volume in place. Any other byte is stored and marked
                            // Supported.
                            case SettingCode.LowAirWarningVolume:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.LowAirWarningVolume, receivedData[3])) {
                                                LowAirWarningVolume = receivedData[3];
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningVolume, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.LowAirWarningVolume)) {
                                            LowAirWarningVolume = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningVolume, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.LowAirWarningVolume, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw flag byte, stored as received.
                            case SettingCode.PlaySoundOnTurnback:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            PlaySoundOnTurnback = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.PlaySoundOnTurnback, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.PlaySoundOnTurnback, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.PlaySoundOnTurnback)) {
                                            PlaySoundOnTurnback = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.PlaySoundOnTurnback, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.PlaySoundOnTurnback, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Two encodings are accepted. A five-byte reply carries a
                            // little-endian 16-bit integer, so 0x3C, 0x00 give 60; any longer
                            // reply carries a float. The level is range checked in the device's
                            // unit, -40 to 500, before any conversion.
                            case SettingCode.TemperatureAlarmLevel:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (receivedData.Length == 5) {
                                                if (EvaluateInput(BacProperties.TemperatureAlarmLevel, receivedData.Skip(3).ToArray())) {
                                                    TemperatureAlarmLevel = (receivedData[4] << 8) | receivedData[3];
                                                }
                                            }
                                            else {
                                                try {
                                                    if (EvaluateInput(BacProperties.TemperatureAlarmLevel, receivedData.Skip(3).ToArray())) {
                                                        TemperatureAlarmLevel = BitConverter.ToSingle(receivedData, 3);
                                                    }
                                                }
                                                catch (Exception exception) {
                                                    logger.Error(exception);
                                                    // -100 lies outside the valid range, so the check
                                                    // below turns a decode failure into 0 marked
                                                    // Uninitialized.
                                                    TemperatureAlarmLevel = -100;
                                                }
                                            }

                                            // NaN needs its own test because it fails every
                                            // comparison. Out-of-range values reset to 0 and
                                            // replace the Supported status set by EvaluateInput.
                                            if (TemperatureAlarmLevel < -40
                                                || TemperatureAlarmLevel > 500
                                                || float.IsNaN(TemperatureAlarmLevel)) {
                                                TemperatureAlarmLevel = 0;
                                                UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmLevel, DevicePropertyStatus.Uninitialized);
                                            }

                                            // Converts to Fahrenheit only when both the level and
                                            // the unit are Supported and the unit byte is 1. This
                                            // depends on the TemperatureUnit reply having been
                                            // decoded earlier in the same read; otherwise the
                                            // level stays in the received unit.
                                            if (IsDevicePropertySupported(BacProperties.TemperatureAlarmLevel) == DevicePropertyStatus.Supported
                                                && IsDevicePropertySupported(BacProperties.TemperatureUnitInFahrenheit) == DevicePropertyStatus.Supported) {
                                                if (TemperatureUnitInFahrenheit == 1) {
                                                    TemperatureAlarmLevel = Utility.ConvertCtoF(TemperatureAlarmLevel);
                                                }
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmLevel, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.TemperatureAlarmLevel)) {
                                            if (receivedData.Length == 5) {
                                                TemperatureAlarmLevel = (receivedData[4] << 8) | receivedData[3];
                                            }
                                            else {
                                                try {
                                                    TemperatureAlarmLevel = BitConverter.ToSingle(receivedData, 3);
                                                }
                                                catch (Exception exception) {
                                                    logger.Error(exception);
                                                    TemperatureAlarmLevel = -100;
                                                }
                                            }

                                            // The file path marks Supported explicitly, because no
                                            // EvaluateInput call has set a status for it.
                                            if (TemperatureAlarmLevel < -40 || TemperatureAlarmLevel > 500) {
                                                TemperatureAlarmLevel = 0;
                                                UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmLevel, DevicePropertyStatus.Uninitialized);
                                            }
                                            else {
                                                UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmLevel, DevicePropertyStatus.Supported);
                                            }

                                            if (IsDevicePropertySupported(BacProperties.TemperatureAlarmLevel) == DevicePropertyStatus.Supported
                                                && IsDevicePropertySupported(BacProperties.TemperatureUnitInFahrenheit) == DevicePropertyStatus.Supported) {
                                                if (TemperatureUnitInFahrenheit == 1) {
                                                    TemperatureAlarmLevel = Utility.ConvertCtoF(TemperatureAlarmLevel);
                                                }
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmLevel, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw enable byte for the temperature alarm, stored as received.
                            case SettingCode.TemperatureAlarmEnabled:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            TemperatureAlarmEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.TemperatureAlarmEnabled)) {
                                            TemperatureAlarmEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.TemperatureAlarmEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw date-format flag, stored as received.
                            case SettingCode.USDateFormat:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            USDateFormat = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.USDateFormat, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.USDateFormat, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.USDateFormat)) {
                                            USDateFormat = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.USDateFormat, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.USDateFormat, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw low-volume flag, stored as received.
                            case SettingCode.LowVolumeMode:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            LowVolumeModeEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowVolumeModeEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.LowVolumeModeEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.LowVolumeModeEnabled)) {
                                            LowVolumeModeEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.LowVolumeModeEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.LowVolumeModeEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Updates only the value and never the support table. An empty read
                            // reply counts as false.
                            case SettingCode.UsernameSet:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            UsernameNotSetByHud = receivedData[3] > 0;
                                        }
                                        else {
                                            UsernameNotSetByHud = false;
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.LowVolumeModeEnabled)) {
                                            UsernameNotSetByHud = receivedData[3] > 0;
                                        }

                                        break;
                                }

                                break;

                            // Both codes decode into LanguageName. The value bytes are read as
                            // Windows-1252 text and trimmed at both ends of spaces, NULs and 'ÿ',
                            // which is how a 0xFF filler byte decodes in that code page.
                            // GetAlternativeStringsOnSenderSuccess looks up alternative
                            // translations by this name.
                            case SettingCode.LanguageName:
                            case SettingCode.LanguageId:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.LanguageName, receivedData.Skip(3).ToArray())) {
                                                var name = Encoding.GetEncoding(1252).GetString(receivedData.Skip(3).ToArray());
                                                LanguageName = name.Trim(new[] { ' ', 'ÿ', '\0' });
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.LanguageName, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        // From a file the name is applied but no status is set, so
                                        // the entry keeps whatever status it had.
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.LanguageName)) {
                                            var name = Encoding.GetEncoding(1252).GetString(receivedData.Skip(3).ToArray());
                                            LanguageName = name.Trim(new[] { ' ', 'ÿ', '\0' });
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.LanguageName, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Date and time are single bytes: the year as an offset from 2000 at
                            // byte 3, month at 4, day at 5, hour at 7, minute at 8 and second at
                            // 9. Byte 6 is not read. An impossible value such as a month of 0 or
                            // 0xFF, or a reply shorter than ten bytes, throws, and the time
                            // becomes DateTime.MinValue marked Uninitialized.
                            case SettingCode.DeviceTime:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            try {
                                                DeviceTime = new DateTime(2000 + receivedData[3],
                                                                          receivedData[4],
                                                                          receivedData[5],
                                                                          receivedData[7],
                                                                          receivedData[8],
                                                                          receivedData[9]);
                                                UpdateDevicePropertyDictionary(BacProperties.DeviceTime, DevicePropertyStatus.Supported);
                                            }
                                            catch (Exception) {
                                                DeviceTime = DateTime.MinValue;
                                                UpdateDevicePropertyDictionary(BacProperties.DeviceTime, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.DeviceTime, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.DeviceTime)) {
                                            try {
                                                DeviceTime = new DateTime(2000 + receivedData[3],
                                                                          receivedData[4],
                                                                          receivedData[5],
                                                                          receivedData[7],
                                                                          receivedData[8],
                                                                          receivedData[9]);
                                                UpdateDevicePropertyDictionary(BacProperties.DeviceTime, DevicePropertyStatus.Supported);
                                            }
                                            catch (Exception) {
                                                DeviceTime = DateTime.MinValue;
                                                UpdateDevicePropertyDictionary(BacProperties.DeviceTime, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.DeviceTime, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // A 0xFF count leaves NumberOfLocalizedStrings unchanged. Any other
                            // byte is stored directly.
                            case SettingCode.LocalizedStringCount:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.NumberOfLocalizedStrings, receivedData[3])) {
                                                NumberOfLocalizedStrings = receivedData[3];
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.NumberOfLocalizedStrings, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.NumberOfLocalizedStrings)) {
                                            NumberOfLocalizedStrings = receivedData[3];
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.NumberOfLocalizedStrings, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }
                                break;

                            // A read reply first replaces HudSettings with a new zeroed 48-byte
                            // array. Unless every value byte is 0xFF, it then copies 48 bytes
                            // starting at byte 3, which needs a reply of at least 51 bytes. An
                            // all-0xFF reply leaves the new array zeroed and marked Uninitialized.
                            case SettingCode.HudSettings:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        HudSettings = new byte[48];
                                        if (receivedData.Length > 3) {
                                            if (EvaluateInput(BacProperties.HudSettings, receivedData.Skip(3).ToArray())) {
                                                Array.Copy(receivedData, 3, HudSettings, 0, HudSettings.Length);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.HudSettings, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.HudSettings)) {
                                            // The file path also copies 48 bytes, so the message
                                            // must hold at least 51 bytes; it sets no status.
                                            HudSettings = new byte[48];
                                            Array.Copy(receivedData, 3, HudSettings, 0, HudSettings.Length);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.HudSettings, DevicePropertyStatus.Supported);
                                        }
                                        break;
                                }

                                break;

                            // Any nonzero byte counts as true.
                            case SettingCode.AlarmInHud:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            AlarmInHud = receivedData[3] > 0;
                                            UpdateDevicePropertyDictionary(BacProperties.AlarmInHud, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.AlarmInHud, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.AlarmInHud)) {
                                            AlarmInHud = receivedData[3] > 0;
                                            UpdateDevicePropertyDictionary(BacProperties.AlarmInHud, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.AlarmInHud, DevicePropertyStatus.Supported);
                                        }
                                        break;
                                }

                                break;

                            // Any nonzero byte counts as true, as for AlarmInHud.
                            case SettingCode.TurnBackInHud:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            TurnBackInHud = receivedData[3] > 0;
                                            UpdateDevicePropertyDictionary(BacProperties.TurnBackInHud, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.TurnBackInHud, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.TurnBackInHud)) {
                                            TurnBackInHud = receivedData[3] > 0;
                                            UpdateDevicePropertyDictionary(BacProperties.TurnBackInHud, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.TurnBackInHud, DevicePropertyStatus.Supported);
                                        }
                                        break;
                                }

                                break;

                            // Kept as the raw byte, unlike the two HUD flags above, which are
                            // reduced to bools.
                            case SettingCode.NoHudAlarm:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            NoHudAlarm = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.NoHudAlarm, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.NoHudAlarm, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.NoHudAlarm)) {
                                            NoHudAlarm = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.NoHudAlarm, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.NoHudAlarm, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // The value's width chooses the decoding. With at most two value
                            // bytes, a little-endian integer is read from bytes 3 and 4; with
                            // more, a float is read from bytes 3 to 6. The result must lie between
                            // 0 and 5000 and not be NaN, or it becomes 0 marked Uninitialized.
                            // Example: 0xE8, 0x03 give 0x03E8 = 1000.
                            case SettingCode.CylinderNotFullPreEntry:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (receivedData.Length <= 5) {
                                                if (EvaluateInput(BacProperties.CylinderNotFullPreEntry, receivedData.Skip(3).ToArray())) {
                                                    CylinderNotFullPreEntry = (receivedData[4] << 8) | receivedData[3];
                                                }
                                            }
                                            else {
                                                try {
                                                    if (EvaluateInput(BacProperties.CylinderNotFullPreEntry, receivedData.Skip(3).ToArray())) {
                                                        CylinderNotFullPreEntry = BitConverter.ToSingle(receivedData, 3);
                                                    }
                                                }
                                                catch (Exception exception) {
                                                    logger.Error(exception);
                                                    CylinderNotFullPreEntry = 0;
                                                    UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullPreEntry, DevicePropertyStatus.Uninitialized);
                                                }
                                            }

                                            // The range check runs for both encodings and after
                                            // the catch. A value of 0 passes, so the check only
                                            // ever downgrades a decoded value.
                                            if (CylinderNotFullPreEntry < 0
                                                || CylinderNotFullPreEntry > 5000
                                                || float.IsNaN(CylinderNotFullPreEntry)) {
                                                CylinderNotFullPreEntry = 0;
                                                UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullPreEntry, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullPreEntry, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.CylinderNotFullPreEntry)) {
                                            // The file path picks the encoding by width in the
                                            // same way but applies no range check.
                                            if (receivedData.Length <= 5) {
                                                CylinderNotFullPreEntry = (receivedData[4] << 8) | receivedData[3];
                                                UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullPreEntry, DevicePropertyStatus.Supported);
                                            }
                                            else {
                                                try {
                                                    CylinderNotFullPreEntry = BitConverter.ToSingle(receivedData, 3);
                                                    UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullPreEntry, DevicePropertyStatus.Supported);
                                                }
                                                catch (Exception exception) {
                                                    logger.Error(exception);
                                                    UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullPreEntry, DevicePropertyStatus.NotSupported);
                                                }
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullPreEntry, DevicePropertyStatus.Supported);
                                        }
                                        break;
                                }

                                break;

                            // Decoded exactly like CylinderNotFullPreEntry: integer or float by
                            // width, then limited to 0 to 5000.
                            case SettingCode.CylinderNotFullLevel:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            if (receivedData.Length <= 5) {
                                                if (EvaluateInput(BacProperties.CylinderNotFullLevel, receivedData.Skip(3).ToArray())) {
                                                    CylinderNotFullLevel = (receivedData[4] << 8) | receivedData[3];
                                                }
                                            }
                                            else {
                                                try {
                                                    if (EvaluateInput(BacProperties.CylinderNotFullLevel, receivedData.Skip(3).ToArray())) {
                                                        CylinderNotFullLevel = BitConverter.ToSingle(receivedData, 3);
                                                    }
                                                }
                                                catch (Exception exception) {
                                                    logger.Error(exception);
                                                    CylinderNotFullLevel = 0;
                                                    UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullLevel, DevicePropertyStatus.Uninitialized);
                                                }
                                            }

                                            if (CylinderNotFullLevel < 0
                                                || CylinderNotFullLevel > 5000
                                                || float.IsNaN(CylinderNotFullLevel)) {
                                                CylinderNotFullLevel = 0;
                                                UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullLevel, DevicePropertyStatus.Uninitialized);
                                            }
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullLevel, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.CylinderNotFullLevel)) {
                                            if (receivedData.Length <= 5) {
                                                CylinderNotFullLevel = (receivedData[4] << 8) | receivedData[3];
                                                UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullLevel, DevicePropertyStatus.Supported);
                                            }
                                            else {
                                                try {
                                                    CylinderNotFullLevel = BitConverter.ToSingle(receivedData, 3);
                                                    UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullLevel, DevicePropertyStatus.Supported);
                                                }
                                                catch (Exception exception) {
                                                    logger.Error(exception);
                                                    UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullLevel, DevicePropertyStatus.NotSupported);
                                                }
                                            }
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.CylinderNotFullLevel, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw flag byte, stored as received.
                            case SettingCode.ShowTestOk:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            ShowTestOk = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.ShowTestOk, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.ShowTestOk, DevicePropertyStatus.NotSupported);
                                        }
                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.ShowTestOk)) {
                                            ShowTestOk = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.ShowTestOk, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.ShowTestOk, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw flag for the short self test, stored as received.
                            case SettingCode.ShortSelfTest:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            ShortTestEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.ShortTestEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.ShortTestEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.ShortTestEnabled)) {
                                            ShortTestEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.ShortTestEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.ShortTestEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw flag for the full self test, stored as received.
                            case SettingCode.FullSelfTest:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            FullTestEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.FullTestEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.FullTestEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.FullTestEnabled)) {
                                            FullTestEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.FullTestEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.FullTestEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw byte, stored as received.
                            case SettingCode.MagnetConnection:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            MagnetConnection = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.MagnetConnection, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.MagnetConnection, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.MagnetConnection)) {
                                            MagnetConnection = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.MagnetConnection, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.MagnetConnection, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw flag byte, stored as received.
                            case SettingCode.SetTimeFromBac:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            SetTimeFromBac = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.SetTimeFromBac, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.SetTimeFromBac, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.SetTimeFromBac)) {
                                            SetTimeFromBac = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.SetTimeFromBac, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.SetTimeFromBac, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw wash mode flag, stored as received.
                            case SettingCode.WashMode:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            WashmodeEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.WashmodeEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.WashmodeEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.WashmodeEnabled)) {
                                            WashmodeEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.WashmodeEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.WashmodeEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw telemetry byte, stored as received.
                            case SettingCode.TelemetryNFPA:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            TelemetryNFPA = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.TelemetryNFPA, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.TelemetryNFPA, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.TelemetryNFPA)) {
                                            TelemetryNFPA = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.TelemetryNFPA, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.TelemetryNFPA, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw logo byte, stored as received.
                            case SettingCode.Logo:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            Logo = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.Logo, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.Logo, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        // Like LowAirWarningTextEnabled, this file path needs the
                                        // status to be exactly Supported, so an Uninitialized logo
                                        // is not overwritten from a file.
                                        if (fromConfigurationFile && IsDevicePropertySupported(BacProperties.Logo) == DevicePropertyStatus.Supported) {
                                            Logo = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.Logo, DevicePropertyStatus.Supported);
                                        }
                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.Logo, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;

                            // Raw double-click flag, stored as received.
                            case SettingCode.DoubleClickEnabled:
                                switch (receivedData[1]) {
                                    case ReadSetting:
                                        if (receivedData.Length > 3) {
                                            DoubleClickEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.DoubleClickEnabled, DevicePropertyStatus.Supported);
                                        }
                                        else {
                                            UpdateDevicePropertyDictionary(BacProperties.DoubleClickEnabled, DevicePropertyStatus.NotSupported);
                                        }

                                        break;

                                    case WriteSetting:
                                        if (fromConfigurationFile && CheckIfPropertySupported(BacProperties.DoubleClickEnabled)) {
                                            DoubleClickEnabled = receivedData[3];
                                            UpdateDevicePropertyDictionary(BacProperties.DoubleClickEnabled, DevicePropertyStatus.Supported);
                                        }

                                        else if (receivedData.Length == 3) {
                                            UpdateDevicePropertyDictionary(BacProperties.DoubleClickEnabled, DevicePropertyStatus.Supported);
                                        }

                                        break;
                                }

                                break;
                        }
                    }
                    catch (Exception exception) {
                        LordaDexMessageBox.Show(exception.Message + Environment.NewLine + exception.StackTrace, true);
                        logger.Error(exception);
                    }
                }
            }
        }


        /// <summary>
        /// Runs after the full settings read succeeds. It asks BacLanguages for alternative
        /// description ids of the current LanguageName; if there are any, it starts a second batch
        /// requesting each text, otherwise it finishes the read directly. A null result also takes
        /// the finishing path because the null-conditional comparison is false.
        /// </summary>
        private async void GetAlternativeStringsOnSenderSuccess(object sender, int remainingMessagesToSend, string sucessString) {
            var alternativeIds = await new BacLanguages().GetAlternativeIds(LanguageName);
            if (alternativeIds?.Count > 0) {
                AskForAlternativeTranslations(alternativeIds,
                                                               sucessString,
                                                               OptionManager.GetOptionFormString("failedToGetAlternativeStrings"));
            }
            else {
                SettingsDataSender_MsgListSendSuccess(sender, remainingMessagesToSend, sucessString);
            }
        }

        /// <summary>
        /// Accepts only language replies with at least one text byte. The id at byte 3 indexes the
        /// loaded descriptions to name the translation, and the text from byte 4 on is decoded with
        /// Encoding.Default. All other replies in the batch are ignored. The description XML is
        /// loaded again for every matching reply.
        /// </summary>
        private async void GetAlternativeStringsHandleReply(object sender, byte[] receivedData, int remainingMessagesToSend) {
            if (receivedData.Length > 4 && receivedData[0] == SettingsPayloadType && receivedData[1] == LanguagePayload && receivedData[2] == AlternativeTextRequest)
            {
                LanguageDescription languageDescription = await new BacLanguages().LoadDescriptionXml();
                var text = System.Text.Encoding.Default.GetString(receivedData.Skip(4).ToArray());
                var translation = new Translation() { Text = text, Name = languageDescription.Descriptions[receivedData[3]].Name };
                PendingTranslationSelections.Add(translation);
            }
        }

        /// <summary>
        /// Sends one five-byte request per alternative id; for example, ids 3 and 7 give two
        /// requests ending in 3 and 7. The pending list is cleared first so only this round's
        /// replies collect. Success publishes them and finishes the settings read, and failure runs
        /// SettingsDataSender_MsgListSendFail, which also marks the read finished.
        /// </summary>
        private void AskForAlternativeTranslations(List<byte> alternativeIds, string sucessString, string failureString) {
            List<Message> messageList = new List<Message>();
            foreach (var languageDescriptionId in alternativeIds) {
                var messageDescriptionRequestMaxRunTimeOnDisconnection = new RadioTxMessage(this);

                messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(CommandMessage);
                messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(SettingsPayloadType);
                messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(LanguagePayload);
                messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(AlternativeTextRequest); //asking for translation
                messageDescriptionRequestMaxRunTimeOnDisconnection.AddByte(languageDescriptionId);

                messageList.Add(messageDescriptionRequestMaxRunTimeOnDisconnection);
            }

            PendingTranslationSelections.Clear();

            BacMessageListDataSender localSender = new BacMessageListDataSender(this, messageList, failureString, sucessString);
            localSender.MsgListSendSuccess += GetAlternativesStringsHandleSuccess;
            localSender.MsgListSendFail += SettingsDataSender_MsgListSendFail;
            localSender.MsgListSendReply += GetAlternativeStringsHandleReply;
            localSender.StartTransmission();
        }

        /// <summary>
        /// Adding to the list raises no notification, so one is raised here once all replies are
        /// in. The handlers are then detached from this sender, and the read is finished with this
        /// object as sender. That makes SettingsDataSender_MsgListSendSuccess skip its own
        /// detaching step.
        /// </summary>
        private void GetAlternativesStringsHandleSuccess(object sender, int remainingMessagesToSend, string sucessString) {
            NotifyPropertyChanged("PendingTranslationSelections");
            (sender as BacMessageListDataSender).MsgListSendSuccess -= GetAlternativesStringsHandleSuccess;
            (sender as BacMessageListDataSender).MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
            (sender as BacMessageListDataSender).MsgListSendFail -= SettingsDataSender_MsgListSendFail;
            (sender as BacMessageListDataSender).MsgListSendReply -= GetAlternativeStringsHandleReply;
            SettingsDataSender_MsgListSendSuccess(this, remainingMessagesToSend, sucessString);
        }

        /// <summary>
        /// Returns true when any byte differs from 0xFF and records Supported; otherwise it records
        /// Uninitialized and returns false. For example, FF FF FF FF gives false, FF 01 gives true
        /// and an empty array gives false. Callers decode the value only on true and may still
        /// downgrade the status afterwards with a range check.
        /// </summary>
        private bool EvaluateInput(BacProperties property, byte[] input) {
            bool returnBool = PropertyInitialized(input);

            if (returnBool) {
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Supported);
            }
            else {
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Uninitialized);
            }

            return returnBool;
        }

        /// <summary>
        /// Single-byte form: only 0xFF counts as uninitialized, so 0 and every other value are
        /// accepted.
        /// </summary>
        private bool EvaluateInput(BacProperties property, byte input) {
            bool returnBool = PropertyInitialized(input);
            if (returnBool) {
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Supported);
            }
            else {
                UpdateDevicePropertyDictionary(property, DevicePropertyStatus.Uninitialized);
            }

            return returnBool;
        }

        /// <summary>
        /// Returns true as soon as one byte is initialized, so a partly filled value still counts
        /// as present.
        /// </summary>
        private bool PropertyInitialized(byte[] input) {
            foreach (var inputByte in input) {
                if (PropertyInitialized(inputByte)) {
                    return true;
                }
            }

            return false;
        }

        private bool PropertyInitialized(byte input) {
            return input != 0xFF;
        }


        /// <summary>
        /// With unsaved edits, the user must confirm a Yes/No warning that lists the changed
        /// groups, and answering No returns false without shutting down. Without edits the device
        /// shuts down straight away. The result is whatever the base shutdown returns.
        /// </summary>
        public override bool ShutDownAndRemove() {
            var shutDownSuccessfull = false;
            if (AnySettingsChanged) {
                if (LordaDexMessageBox.Show($"BAC {EUI}\n {OptionManager.GetOptionFormString("WarningUnsavedChanges") + GetMessageForDeviceSettingsChanged()}",
                                          OptionManager.GetOptionFormString("ShutDown"),
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Warning,
                                          false) == DialogResult.Yes) {
                    shutDownSuccessfull = base.ShutDownAndRemove();
                }
            }
            else {
                shutDownSuccessfull = base.ShutDownAndRemove();
            }

            return shutDownSuccessfull;
        }

        /// <summary>
        /// Clears all six flags, including the MAC flag. The reset after a full read leaves
        /// MacAddressChanged set.
        /// </summary>
        public override void ResetSettingChanged() {
            BacIdChanged = false;
            MacAddressChanged = false;
            FactorySettingsChanged = false;
            ServiceSettingsChanged = false;
            UserSettingsChanged = false;
            HudSettingsChanged = false;
        }

        /// <summary>
        /// Builds one line per changed group. The factory and service groups appear only for users
        /// with the matching authority, and a changed BAC id is reported under both. Example: a
        /// user with only service authority and BacIdChanged sees the WarningUnsavedSettings header
        /// and one ServiceSettings line. When nothing applies it returns an empty string, with no
        /// header.
        /// </summary>
        public override string GetMessageForDeviceSettingsChanged() {
            var msg = string.Empty;
            if (MacAddressChanged) {
                msg += "\n" + OptionManager.GetOptionFormString("MacAddress");
            }

            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices)) {
                if (FactorySettingsChanged || BacIdChanged) {
                    msg += "\n" + OptionManager.GetOptionFormString("FactorySettings");
                }
            }

            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ServiceSettings)) {
                if (ServiceSettingsChanged || BacIdChanged) {
                    msg += "\n" + OptionManager.GetOptionFormString("ServiceSettings");
                }
            }

            if (UserSettingsChanged) {
                msg += "\n" + OptionManager.GetOptionFormString("TelemetrySettings");
            }

            if (HudSettingsChanged) {
                msg += "\n" + OptionManager.GetOptionFormString("HUDSettings");
            }

            if (!string.IsNullOrEmpty(msg)) {
                msg = msg.Insert(0, "\n\n" + OptionManager.GetOptionFormString("WarningUnsavedSettings"));
            }

            return msg;
        }

        /// <summary>
        /// Same as GetMessageForDeviceSettingsChanged but without the MAC address line.
        /// </summary>
        public override string GetMessageForAffectedTabsChanged() {
            var msg = string.Empty;
            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.FactoryServices)) {
                if (FactorySettingsChanged || BacIdChanged) {
                    msg += "\n" + OptionManager.GetOptionFormString("FactorySettings");
                }
            }

            if (LogInHandler.CurrentUserHasAuthority(LogInHandler.Authorities.ServiceSettings)) {
                if (ServiceSettingsChanged || BacIdChanged) {
                    msg += "\n" + OptionManager.GetOptionFormString("ServiceSettings");
                }
            }

            if (UserSettingsChanged) {
                msg += "\n" + OptionManager.GetOptionFormString("TelemetrySettings");
            }

            if (HudSettingsChanged) {
                msg += "\n" + OptionManager.GetOptionFormString("HUDSettings");
            }

            if (!string.IsNullOrEmpty(msg)) {
                msg = msg.Insert(0, "\n\n" + OptionManager.GetOptionFormString("WarningUnsavedSettings"));
            }

            return msg;
        }

        /// <summary>
        /// Ends a read attempt: ConfigurationRead becomes true even though the batch failed, so
        /// code waiting on it stops waiting. The settings and reset handlers are then detached from
        /// the sender.
        /// </summary>
        private void SettingsDataSender_MsgListSendFail(object sender, int nrOfSentMessages, string failureText) {
            ConfigurationRead = true;
            (sender as BacMessageListDataSender).MsgListSendFail -= SettingsDataSender_MsgListSendFail;
            (sender as BacMessageListDataSender).MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
            (sender as BacMessageListDataSender).MsgListSendReply -= SettingsDataSender_Reply;
            (sender as BacMessageListDataSender).MsgListSendSuccess -= GetAllSettingsMessageDataSender_MsgListSendSuccess_ChangedPropReset;
        }

        /// <summary>
        /// Failure handler for the full read started by GetAllSettings. It sets only
        /// ConfigurationReadError, leaves ConfigurationRead false, and detaches the settings
        /// handlers.
        /// </summary>
        private void SettingsDataSender_MsgListSendFail_OnConnection(object sender, int nrOfSentMessages, string failureText) {
            ConfigurationReadError = true;
            (sender as BacMessageListDataSender).MsgListSendFail -= SettingsDataSender_MsgListSendFail;
            (sender as BacMessageListDataSender).MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
            (sender as BacMessageListDataSender).MsgListSendReply -= SettingsDataSender_Reply;
        }

        /// <summary>
        /// Marks a read finished and resets the progress counter to zero. Detaching is skipped when
        /// the sender is not a BacMessageListDataSender, which happens when
        /// GetAlternativesStringsHandleSuccess calls this with this object as sender.
        /// </summary>
        private void SettingsDataSender_MsgListSendSuccess(object sender, int nrOfSentMessages, string failureText) {
            RemainingMessagestoSend = 0;
            ConfigurationRead = true;
            if (sender is BacMessageListDataSender) {
                (sender as BacMessageListDataSender).MsgListSendFail -= SettingsDataSender_MsgListSendFail;
                (sender as BacMessageListDataSender).MsgListSendSuccess -= SettingsDataSender_MsgListSendSuccess;
                (sender as BacMessageListDataSender).MsgListSendReply -= SettingsDataSender_Reply;
            }
        }

        /// <summary>
        /// Decodes each device reply with fromConfigurationFile false, then publishes the sender's
        /// remaining count for progress display.
        /// </summary>
        private void SettingsDataSender_Reply(object sender, byte[] receivedData, int remainingMessagesToSend) {
            HandleDeviceRxData(receivedData);
            RemainingMessagestoSend = remainingMessagesToSend;
        }

        /// <summary>
        /// After a successful full read, the five settings-group flags are cleared while the MAC
        /// flag is kept. InvokeDisplaystringChanged is then raised for this device, and the handler
        /// detaches itself from the sender.
        /// </summary>
        private void GetAllSettingsMessageDataSender_MsgListSendSuccess_ChangedPropReset(object sender, int nrOfSentMessages, string failString) {
            BacIdChanged = false;
            FactorySettingsChanged = false;
            ServiceSettingsChanged = false;
            UserSettingsChanged = false;
            HudSettingsChanged = false;
            InvokeDisplaystringChanged(this);
            (sender as BacMessageListDataSender).MsgListSendSuccess -= GetAllSettingsMessageDataSender_MsgListSendSuccess_ChangedPropReset;
        }

        #endregion Messages
    }
}
