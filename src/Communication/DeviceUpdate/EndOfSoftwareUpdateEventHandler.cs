/*
 * Callback signature reporting whether a device's software update ended successfully.
 */
using CytaDor.Devices;

namespace CytaDor.Communication.DeviceUpdate
{
    public delegate void EndOfSoftwareUpdateEventHandler(bool success, Device device);
}
