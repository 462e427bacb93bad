/*
 * Specialises DeviceProperty for SpirocomDongleProperties kinds; the constructor passes kind,
 * status and name straight to the base class.
 */
using System;
using System.Collections.Generic;

namespace CytaDor.Devices.DeviceProperties
{
    internal class SpirocomDongleProperty : DeviceProperty
    {
        #region Fields (1)

        /// <summary>
        /// Pairs each dongle property kind with a System.Version, which compares component by
        /// component. Only Configuration is listed, at 0.1.1, and a repeated key in this
        /// initializer would throw when the type is first initialised.
        /// </summary>
        private static readonly Dictionary<SpirocomDongleProperties, Version> DevicePropertyDictionary = new Dictionary<SpirocomDongleProperties, Version>
                                                                              {
                                                                                  {
                                                                                      SpirocomDongleProperties.Configuration, new Version(0, 1, 1)
                                                                                  },
                                                                              };

        #endregion Fields

        #region Constructors (1)

        public SpirocomDongleProperty(SpirocomDongleProperties type, DevicePropertyStatus status, string name)
            : base(type, status, name)
        {
        }

        #endregion Constructors
    }
}
