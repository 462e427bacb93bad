/*
 * Callback signature reporting whether a device's running update can still be cancelled.
 */
using CytaDor.Devices;

namespace CytaDor.Communication.DeviceUpdate
{
    public delegate void CanCancelUpdateChangedEventHandler(bool canCancel, Device device);
}
