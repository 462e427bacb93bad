using System;
using System.Collections.Generic;

namespace CytaDor.Devices.DeviceProperties
{
    /// <summary>
    /// Equality uses Type, Name and Status, but the hash uses only Type and Name. Equal objects
    /// therefore always share a hash, and changing Status does not move an item within a hash set.
    /// </summary>
    public class DeviceProperty : IEquatable<DeviceProperty>
    {

        #region Properties
        public string Name { get; }
        public Enum Type { get; }
        public DevicePropertyStatus Status { get; set; }
        /// <summary>
        /// Starts empty and nothing fills it (the subclasses keep their own maps); Version
        /// returns the same shared instance for every property.

        /// </summary>
        public readonly static Dictionary<Enum, Version> DevicePropertyDictionary = new Dictionary<Enum, Version>();
        public Dictionary<Enum, Version> Version
        {
            get { return DevicePropertyDictionary; }
        }




        #endregion

        public DeviceProperty(Enum type, DevicePropertyStatus status, string name)
        {
            this.Status = status;
            this.Type = type;
            this.Name = name;
        }

        public override bool Equals(object deviceProperty)
        {
            return Equals(deviceProperty as DeviceProperty);
        }

        public virtual bool Equals(DeviceProperty deviceProperty)
        {

            // If parameter is null, return false.
            if (deviceProperty == null)
            {
                return false;
            }

            // Optimization for a common success case.
            if (ReferenceEquals(this, deviceProperty))
            {
                return true;
            }

            // Return true if the fields match.
            return object.Equals(Type, deviceProperty.Type) && Name == deviceProperty.Name && Status == deviceProperty.Status;
        }

        public override int GetHashCode()
        {
            // Convert.ToInt32 on the boxed enum gives its numeric value. An enum whose values fall
            // outside the int range throws OverflowException here.
            return Convert.ToInt32(Type) ^ (Name?.GetHashCode() ?? 0); // xor 
        }

        public static bool operator ==(DeviceProperty dp1, DeviceProperty dp2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(dp1, dp2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)dp1 == null) || ((object)dp2 == null))
            {
                return false;
            }

            return dp1.Equals(dp2);
        }

        public static bool operator !=(DeviceProperty dp1, DeviceProperty dp2)
        {
            return (!(dp1 == dp2));
        }
    }
}
