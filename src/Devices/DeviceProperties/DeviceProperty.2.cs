using System.Linq;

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
        Supported
    }
}
