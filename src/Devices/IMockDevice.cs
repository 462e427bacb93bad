/*
 * A contract for a device that handles message bytes, writes to the serial port and is told of
 * sent messages.
 */
using CytaDor.Communication.Messages;


namespace CytaDor.Devices
{
    public interface IMockDevice
    {
        byte[] MockEUI { get; set; }

        void MockDeviceLogic(byte[] message);

        void WriteToSerialPort(byte[] message);

        void OnMiwiMessageSent(object sender, byte[] message);
    }
}
