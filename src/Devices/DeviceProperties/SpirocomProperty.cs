/*
 * Specialises DeviceProperty for SpirocomProperties kinds and keeps a static table that pairs each
 * listed kind with a System.Version. The constructor passes kind, status and name straight to the
 * base class.
 */
using System;
using System.Collections.Generic;

namespace CytaDor.Devices.DeviceProperties
{
    public class SpirocomProperty : DeviceProperty
    {
        #region Fields (1)

        /// <summary>
        /// System.Version compares each component as a number, so 0.10.1 ranks above 0.2.0 even
        /// though it sorts lower as text. Most kinds sit at 0.1.1, three sit at 0.2.0 and three at
        /// 0.10.x. A kind missing here has no entry, and listing a kind twice makes the initializer
        /// throw when the type is first initialised.
        /// </summary>
        private static readonly Dictionary<SpirocomProperties, Version> DevicePropertyDictionary =
            new Dictionary<SpirocomProperties, Version>
            {
                { SpirocomProperties.SerialNumber, new Version(0, 1, 1) },
                { SpirocomProperties.SwVersion, new Version(0, 1, 1) },
                { SpirocomProperties.DeviceName, new Version(0, 1, 1) },
                { SpirocomProperties.VpuSetting, new Version(0, 1, 1) },
                { SpirocomProperties.VpuAmpSetting, new Version(0, 1, 1) },
                { SpirocomProperties.ConnectionType, new Version(0, 2, 0) },
                { SpirocomProperties.BluetoothFwVersion, new Version(0, 1, 1) },
                { SpirocomProperties.LockedGroup, new Version(0, 1, 1) },
                { SpirocomProperties.MuteMic, new Version(0, 1, 1) },
                { SpirocomProperties.DeviceType, new Version(0, 1, 1) },
                { SpirocomProperties.HwRevision, new Version(0, 1, 1) },
                { SpirocomProperties.SwProtocol, new Version(0, 1, 1) },
                { SpirocomProperties.TeamTalk, new Version(0, 1, 1) },
                { SpirocomProperties.RadioType, new Version(0, 1, 1) },
                { SpirocomProperties.BluetoothType, new Version(0, 2, 0) },
                { SpirocomProperties.CountrySelection, new Version(0, 2, 0) },
                { SpirocomProperties.TurnOffTime, new Version(0, 10, 5) },
                { SpirocomProperties.LeaderGroup, new Version(0, 10, 1) },
                { SpirocomProperties.VolumeControl, new Version(0, 10, 6) }
            };

        #endregion Fields

        #region Constructors (1)

        public SpirocomProperty(SpirocomProperties type, DevicePropertyStatus status, string name)
            : base(type, status, name)
        {
        }

        #endregion Constructors
    }
}
