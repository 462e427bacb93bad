/*
 * Declares the callback signature for an event about one USB serial device.
 */
using CytaDor.Communication.Messages;

namespace CytaDor.Devices
{
    public delegate void USBSerialDeviceEvent(USBSerialDevice usbSerialDevice);
}
