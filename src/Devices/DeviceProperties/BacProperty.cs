/*
 * Represents one device setting as a DeviceProperty keyed by a BacProperties value, and holds a
 * table that pairs each of those values with a Version. The constructor hands the enum value to
 * the base class, which stores it boxed as Enum. Equality, hashing and the mutable Status all come
 * from DeviceProperty unchanged. The table is static, so one copy is built when the type is first
 * used and is shared by every instance.
 */
using System;
using System.Collections.Generic;

namespace CytaDor.Devices.DeviceProperties
{
    public class BacProperty : DeviceProperty
    {
        /// <summary>
        /// DeviceProperty compares Type with object.Equals on the boxed enums, so a BacProperty
        /// never equals a property built from another enum such as HudProperties, even when the
        /// numeric value and Name match. Two BacProperty objects are equal only if Type, Name and
        /// Status all match. The hash uses only Type and Name, so changing Status keeps the hash
        /// but can change equality.
        /// </summary>
        public BacProperty(BacProperties type, DevicePropertyStatus status, string name) : base(type, status, name)
        {
        }

        /// <summary>
        /// Every entry maps to Version 0.1.0 except DDUSoftwareVersion, which maps to 2.14.0. The
        /// collection initializer calls Dictionary.Add for each pair, so listing a key twice throws
        /// when the type is initialized and leaves BacProperty unusable. A BacProperties value left
        /// out is simply absent: the indexer would throw KeyNotFoundException for it, while
        /// TryGetValue returns false. Only the reference is readonly; entries can still be added or
        /// changed at run time.
        /// </summary>
        readonly static Dictionary<BacProperties, Version> BacPropertyDictionary = new Dictionary<BacProperties, Version>
        {
           { BacProperties.HardwareType, new Version(0, 1, 0) },
           { BacProperties.PressureUnit, new Version(0, 1, 0) },
           { BacProperties.PassSensitivity, new Version(0, 1, 0) },
           { BacProperties.MaxPressure, new Version(0, 1, 0) },
           { BacProperties.CalibrationMValue, new Version(0, 1, 0) },
           { BacProperties.CalibrationKValue, new Version(0, 1, 0) },
           { BacProperties.RunTime, new Version(0, 1, 0) },
           { BacProperties.DeviceTime, new Version(0, 1, 0) },
           { BacProperties.LanguageName, new Version(0, 1, 0) },
           { BacProperties.DDUSoftwareVersion, new Version(2, 14, 0) },
           { BacProperties.DisplayOrderArray, new Version(0, 1, 0) },
           { BacProperties.EtapRefAck, new Version(0, 1, 0) },
           { BacProperties.Etap50WDEnabled, new Version(0, 1, 0) },
           { BacProperties.EtapRefEnabled, new Version(0, 1, 0) },
           { BacProperties.MaxNumberOfTapRefs, new Version(0, 1, 0) },
           { BacProperties.TallyEnabled, new Version(0, 1, 0) },
           { BacProperties.PassEnabled, new Version(0, 1, 0) },
           { BacProperties.LowAirWarningLevel, new Version(0, 1, 0) },
           { BacProperties.EvacAlarmEnabled, new Version(0, 1, 0) },
           { BacProperties.TurnBackLevel, new Version(0, 1, 0) },
           { BacProperties.DynamicTurnBackLevel, new Version(0, 1, 0) },
           { BacProperties.LowAirWarning, new Version(0, 1, 0) },
           { BacProperties.LowAirWarningTextEnabled, new Version(0, 1, 0) },
           { BacProperties.LowAirWarningMuteEnabled, new Version(0, 1, 0) },
           { BacProperties.LowAirWarningVolume, new Version(0, 1, 0) },
           { BacProperties.RemainingTimeToLowAirWarning, new Version(0, 1, 0) },
           { BacProperties.TemperatureUnitInFahrenheit, new Version(0, 1, 0) },
           { BacProperties.ShortTestEnabled, new Version(0, 1, 0) },
           { BacProperties.FullTestEnabled, new Version(0, 1, 0) },
           { BacProperties.MagnetConnection, new Version(0, 1, 0) },
           { BacProperties.WashmodeEnabled, new Version(0, 1, 0) },
           { BacProperties.TelemetryNFPA, new Version(0, 1, 0) },
           { BacProperties.DoubleClickEnabled, new Version(0, 1, 0) },
           { BacProperties.SetTimeFromBac, new Version(0, 1, 0) },
           { BacProperties.CylinderNotFullLevel, new Version(0, 1, 0) },
           { BacProperties.CylinderNotFullPreEntry, new Version(0, 1, 0) },
           { BacProperties.ShowTestOk, new Version(0, 1, 0) },
           { BacProperties.Name, new Version(0, 1, 0) },
           { BacProperties.LowVolumeModeEnabled, new Version(0, 1, 0) },
           { BacProperties.USDateFormat, new Version(0, 1, 0) },
           { BacProperties.PlaySoundOnTurnback, new Version(0, 1, 0) },
           { BacProperties.TemperatureAlarmLevel, new Version(0, 1, 0) },
           { BacProperties.TemperatureAlarmEnabled, new Version(0, 1, 0) },
           { BacProperties.User, new Version(0, 1, 0) },
           { BacProperties.Team, new Version(0, 1, 0) },
           { BacProperties.NetworkId, new Version(0, 1, 0) },
           { BacProperties.Repeater, new Version(0, 1, 0) },
           { BacProperties.RuntimeSinceLastService, new Version(0, 1, 0) },
           { BacProperties.SerialNumber, new Version(0, 1, 0) },
           { BacProperties.NumberOfLocalizedStrings, new Version(0, 1, 0) },
           { BacProperties.HudSettings, new Version(0, 1, 0) },
           { BacProperties.TurnBackInHud, new Version(0, 1, 0) },
           { BacProperties.AlarmInHud, new Version(0, 1, 0) },
           { BacProperties.NoHudAlarm, new Version(0, 1, 0) },
           { BacProperties.GetOnlyId, new Version(0, 1, 0) },
           { BacProperties.UsernameSetByHud, new Version(0, 1, 0) }
        };
    }
}
