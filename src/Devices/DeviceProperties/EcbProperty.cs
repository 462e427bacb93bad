/*
 * Describes one device setting keyed by an EcbProperties value, built on DeviceProperty for name,
 * status and equality, and keeps a static table pairing each of those values with a Version. The
 * class has no access modifier, so it is visible only inside its assembly.
 */
using System;
using System.Collections.Generic;

namespace CytaDor.Devices.DeviceProperties
{
    class EcbProperty : DeviceProperty
    {
        public EcbProperty(EcbProperties type, DevicePropertyStatus status, string name) : base(type, status, name) { }

        /// <summary>
        /// All entries map to Version 0.1.0 except AlertEnabled and FiftyPercWDEcoAck, which map to
        /// 1.1.16. As with any Dictionary collection initializer, a repeated key throws when the
        /// type is first initialized.
        /// </summary>
        static readonly Dictionary<EcbProperties, Version> ECBPropertyDictionary = new Dictionary<EcbProperties, Version> {
            { EcbProperties.SerialNumber, new Version(0, 1, 0) },
            { EcbProperties.SoftwareVersion, new Version(0, 1, 0) },
            { EcbProperties.DeviceName, new Version(0, 1, 0) },
            { EcbProperties.DeviceType, new Version(0, 1, 0) },
            { EcbProperties.HardwareRevision, new Version(0, 1, 0) },
            { EcbProperties.SoftwareProtocol, new Version(0, 1, 0) },
            { EcbProperties.TapStatic, new Version(0, 1, 0) },
            { EcbProperties.MultiOptionSetting, new Version(0, 1, 0) },
            { EcbProperties.CylinderVolume, new Version(0, 1, 0) },
            { EcbProperties.SafetyMargin, new Version(0, 1, 0) },
            { EcbProperties.LowCylinder, new Version(0, 1, 0) },
            { EcbProperties.LowPressure, new Version(0, 1, 0) },
            { EcbProperties.ConsumptionLtrMin, new Version(0, 1, 0) },
            { EcbProperties.TapPressure, new Version(0, 1, 0) },
            { EcbProperties.TapStr, new Version(0, 1, 0) },
            { EcbProperties.Utc, new Version(0, 1, 0) },
            { EcbProperties.EcoAck, new Version(0, 1, 0) },
            { EcbProperties.RapidDeployment, new Version(0, 1, 0) },
            { EcbProperties.RapidDeploymentString, new Version(0, 1, 0) },
            { EcbProperties.ReEntryLowCylinder, new Version(0, 1, 0) },
            { EcbProperties.AlertEnabled, new Version(1, 1, 16)},
            { EcbProperties.FiftyPercWDEcoAck, new Version(1, 1, 16)},
        };
    }
}
