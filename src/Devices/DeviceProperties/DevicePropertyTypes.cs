using System.Linq;
using CytaDor.Communication.Protocols;

namespace CytaDor.Devices.DeviceProperties
{
    /// <summary>
    /// Members take implicit values from their position, so inserting or reordering shifts every
    /// later value. New properties should go at the end where their numbers matter.
    /// </summary>
    public enum SpirocomProperties
    {
        SerialNumber,
        SwVersion,
        // The name of the device (string) for example "SpiroCom" etc.
        DeviceName,
        VpuSetting,
        VpuAmpSetting,
        ConnectionType,
        BluetoothFwVersion,
        LockedGroup,
        MuteMic,
        // The type of the device (as a number)
        DeviceType,
        // The hardware revision of the device (as a number)
        HwRevision,
        // The software protocol of the device (as a number)
        SwProtocol,
        TeamTalk,
        RadioType,
        BluetoothType,
        CountrySelection,
        TurnOffTime,
        LeaderGroup,
        VolumeControl
    }

    /// <summary>
    /// Values of the VPU, VPU amplification and team talk settings. The three sets overlap in
    /// value; each is only compared with its own setting.
    /// </summary>
    public enum SpirocomTransmitConstants : byte
    {
        VPU_OFF = SpirocomProtocol.VpuOff,
        VPU_TOGGLE = SpirocomProtocol.VpuToggle,
        VPU_XOR = SpirocomProtocol.VpuXorTeamtalk,
        VPU_ON = SpirocomProtocol.VpuOn,
        VPU_AMP_LOW = SpirocomProtocol.VpuAmplificationLow,
        VPU_AMP_MID = SpirocomProtocol.VpuAmplificationMid,
        VPU_AMP_HIGH = SpirocomProtocol.VpuAmplificationHigh,
        TEAM_TALK_ON = SpirocomProtocol.TeamTalkEnabled,
        TEAM_TALK_OFF = SpirocomProtocol.TeamTalkDisabled
    }

    public enum SpirocomLockedGroupSetting : byte
    {
        Off = SpirocomProtocol.LockedGroupOff,
        On = SpirocomProtocol.LockedGroupOn
    }

    /// <summary>
    /// Mute is shown as "Disabled" and UnMute as "Enabled".
    /// </summary>
    public enum SpirocomMuteMicSetting : byte
    {
        Mute = SpirocomProtocol.MuteMicDisable,
        UnMute = SpirocomProtocol.MuteMicEnable
    }

    public enum SpirocomBluetoothTypes : byte
    {
        Internal = SpirocomProtocol.BluetoothTypeInternal,
        DedicatePrymeBlue = SpirocomProtocol.BluetoothTypePrymeBlueBt583
    }

    public enum SpirocomCountrySelection : byte
    {
        US = SpirocomProtocol.CountryUS,
        Europe = SpirocomProtocol.CountryEU
    }

    public enum SpirocomTurnOffTime : byte
    {
        Off5min = SpirocomProtocol.TurnOffTime05,
        Off15min = SpirocomProtocol.TurnOffTime15,
        Off30min = SpirocomProtocol.TurnOffTime30
    }

    /// <summary>
    /// An unset single-byte setting reads 0xFF, as MockInCom's mute mic does until it is set.
    /// </summary>
    public enum SpirocomUninitializedStatus : byte
    {
        UninitializedSingleParameter = 0xFF
    }

    /// <summary>
    /// Radio types, numbered as in SpiroUnit.SpirocomRadioTypes and SpirocomProtocol.
    /// </summary>
    public enum SpirocomRadioTypes : byte
    {
        Apx6000 = SpirocomProtocol.RadioMotorolaApx6000,
        Stp9000 = SpirocomProtocol.RadioSepuraStp9000,
        Viking = SpirocomProtocol.RadioViking6000,
        Sc20 = SpirocomProtocol.RadioSepuraSc20,
        DedicatePrymeBlue = SpirocomProtocol.RadioPrymeBlue,
        Sc21 = SpirocomProtocol.RadioSepuraSc21,
        Stp8x = SpirocomProtocol.RadioSepuraStp8x,
        Vp5000 = SpirocomProtocol.RadioVikingVp5000,
        Icom40xx = SpirocomProtocol.RadioIcom40xx,
        Harris = SpirocomProtocol.RadioHarrisXl200,
        MotoTRBO = SpirocomProtocol.RadioMotoTrbo
    }

    /// <summary>
    /// Single member, with the value 0.
    /// </summary>
    public enum SpirocomDongleProperties
    {
        Configuration,
    }

    /// <summary>
    /// Implicit numbering as above: SerialNumber is 0 and FiftyPercWDEcoAck is 21. Add new members
    /// at the end to keep earlier values.
    /// </summary>
    public enum EcbProperties
    {
        SerialNumber,
        SoftwareVersion,
        DeviceName,
        DeviceType,
        HardwareRevision,
        SoftwareProtocol,
        TapStatic,
        MultiOptionSetting,
        CylinderVolume,
        SafetyMargin,
        LowCylinder,
        LowPressure,
        ConsumptionLtrMin,
        TapPressure,
        TapStr,
        Utc,
        EcoAck,
        RapidDeployment,
        RapidDeploymentString,
        ReEntryLowCylinder,
        AlertEnabled,
        FiftyPercWDEcoAck,

    }

    /// <summary>
    /// Name is 0 and SerialNumber is 1 because of member order.
    /// </summary>
    public enum HudProperties
    {
        Name,
        SerialNumber
    }

    /// <summary>
    /// Values follow member order, from SerialNumber at 0 to HardwareRevision at 4.
    /// </summary>
    public enum NLightProperties
    {
        SerialNumber,
        DeviceName,
        SoftwareVersion,
        HardwareType,
        HardwareRevision,
    }

    /// <summary>
    /// The largest set of properties. Values come from position only, so removing or moving one
    /// member renumbers every member after it. Append new properties at the end.
    /// </summary>
    public enum BacProperties
    {
        HardwareType,
        PressureUnit,
        PassSensitivity,
        MaxPressure,
        CalibrationMValue,
        CalibrationKValue,
        RunTime,
        DeviceTime,
        LanguageName,
        DDUSoftwareVersion,
        DisplayOrderArray,
        EtapRefAck,
        Etap50WDEnabled,
        EtapRefEnabled,
        MaxNumberOfTapRefs,
        TallyEnabled,
        PassEnabled,
        LowAirWarningLevel,
        EvacAlarmEnabled,
        TurnBackLevel,
        DynamicTurnBackLevel,
        LowAirWarning,
        LowAirWarningTextEnabled,
        LowAirWarningMuteEnabled,
        LowAirWarningVolume,
        RemainingTimeToLowAirWarning,
        TemperatureUnitInFahrenheit,
        ShortTestEnabled,
        FullTestEnabled,
        MagnetConnection,
        WashmodeEnabled,
        Logo,
        TelemetryNFPA,
        DoubleClickEnabled,
        SetTimeFromBac,
        CylinderNotFullLevel,
        CylinderNotFullPreEntry,
        ShowTestOk,
        Name,
        LowVolumeModeEnabled,
        USDateFormat,
        PlaySoundOnTurnback,
        TemperatureAlarmLevel,
        TemperatureAlarmEnabled,
        User,
        Team,
        NetworkId,
        Repeater,
        RuntimeSinceLastService,
        SerialNumber,
        NumberOfLocalizedStrings,
        HudSettings,
        TurnBackInHud,
        AlarmInHud,
        NoHudAlarm,
        GetOnlyId,
        UsernameSetByHud
    }

    /// <summary>
    /// Setting ids the service settings send to a BAC, under older names; the values are the
    /// BAC's setting codes (Bac.SettingCode).
    /// </summary>
    public enum Parameters : byte
    {
        DeviceIdentity = Bac.SettingCode.SerialNumber,
        TurnBackLevel = Bac.SettingCode.TurnBackLevel,
        LowAirWarningLevel = Bac.SettingCode.LowAirWarningLevel,
        DisplayOrderArray = Bac.SettingCode.DisplayOrder,
        DeviceName = Bac.SettingCode.Name,
        DynamicTurnBackLevel = Bac.SettingCode.DynamicTurnBackLevel,
        EvacAlarmEnabled = Bac.SettingCode.EvacAlarm,
        TallyEnabled = Bac.SettingCode.TallyEnabled,
        PassEnabled = Bac.SettingCode.PassEnabled,
        TempertureAlarmEnabled = Bac.SettingCode.TemperatureAlarmEnabled,
        TempUnit = Bac.SettingCode.TemperatureUnit,
        LowAirWarningMuteEnabled = Bac.SettingCode.LowAirWarningMuteEnabled,
        DisplayRemainingTime = Bac.SettingCode.RemainingTimeToLowAirWarning,
        LowAirWarning = Bac.SettingCode.LowAirWarning,
        ShortTestEnabled = Bac.SettingCode.ShortSelfTest,
        FullTestEnabled = Bac.SettingCode.FullSelfTest,
        ShowTestOk = Bac.SettingCode.ShowTestOk,
        TempertureAlarmLevel = Bac.SettingCode.TemperatureAlarmLevel,
        PlaySoundOnTurnback = Bac.SettingCode.PlaySoundOnTurnback,
        EnableReducedVolume = Bac.SettingCode.LowVolumeMode,
        DateFormat = Bac.SettingCode.USDateFormat,
        CylinderNotFullLevel = Bac.SettingCode.CylinderNotFullLevel,
        EtapRefEnabled = Bac.SettingCode.EtapRefEnabled,
        Etap50WDEnabled = Bac.SettingCode.Etap50WD,
        MaxNumberOfTapRefs = Bac.SettingCode.MaxEtapRefNumber,
        CylinderNotFullPreEntry = Bac.SettingCode.CylinderNotFullPreEntry,
        EtapRefAck = Bac.SettingCode.EtapRefAck,
        MagnetConnectionEnabled = Bac.SettingCode.MagnetConnection,
        SetTimeFromBacWhenMagnetPlacedInHUD = Bac.SettingCode.SetTimeFromBac,
        LowAirWarningVolume = Bac.SettingCode.LowAirWarningVolume,
        WashmodeEnabled = Bac.SettingCode.WashMode,
        DoubleClick = Bac.SettingCode.DoubleClickEnabled,
        Telemetry = Bac.SettingCode.TelemetryNFPA,
        Logo = Bac.SettingCode.Logo,
        LowAirWarningTextEnabled = Bac.SettingCode.LowAirWarningTextEnabled
    }

    /// <summary>
    /// Setting ids the factory settings send to a BAC (Bac.SettingCode). Save is setting 24, the
    /// one BacServiceSettings sends as 18, 56, 7, 24.
    /// </summary>
    public enum SettingTypes : byte
    {
        SerialNumber = Bac.SettingCode.SerialNumber,
        PassSensitivity = Bac.SettingCode.PassSensitivity,
        MaxPressure = Bac.SettingCode.MaxPressure,
        CalibrationValues = Bac.SettingCode.Calibration,
        PressureUnit = Bac.SettingCode.PressureUnit,
        Save = 24,
        HardwareType = Bac.SettingCode.HardwareProfile
    }

    /// <summary>
    /// Tally and PASS bytes as the service tab writes them (BacServiceSettings.Configuration.cs:51,55): the tab
    /// writes Enabled for PASS off and Disabled for tally on, and the BAC reads PASS off as 0 and
    /// tally on as 1.
    /// </summary>
    public enum DisabledHex : byte
    {
        Disabled = 0x01,
        Enabled = 0x00
    }

    /// <summary>
    /// The status of the property
    /// </summary>
    public enum DevicePropertyStatus
    {
        /// <summary>
        /// The property is not supported by the device
        /// </summary>
        NotSupported,
        /// <summary>
        /// Value is not read from the device
        /// </summary>
        Uninitialized,
        /// <summary>
        /// The property is supported by the device
        /// </summary>
        Supported,
        /// <summary>
        /// The device answered with an error
        /// </summary>
        Error
    }
}
