/*
 * Declares the callback signature for an event about one device.
 */
using CytaDor.Devices.DeviceProperties;
using CytaDor.Communication.Messages;

namespace CytaDor.Devices
{
    public delegate void DeviceEvent(Device device);

}
