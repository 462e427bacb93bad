/*
 * Describes one device setting keyed by a HudProperties value and pairs Name and SerialNumber, its
 * only two table entries, with Version 0.1.0.
 */
using System;
using System.Collections.Generic;

namespace CytaDor.Devices.DeviceProperties
{
    public class HudProperty : DeviceProperty
    {
        public HudProperty(HudProperties type, DevicePropertyStatus status, string name) : base(type, status, name)
        {
        }

        readonly static Dictionary<HudProperties, Version> HudPropertyDictionary = new Dictionary<HudProperties, Version>
        {
           { HudProperties.Name, new Version(0,1,0)},
           { HudProperties.SerialNumber, new Version(0,1,0)},
        };
    }
}
