using System;
using System.Collections.Generic;
using RJCP.IO.Ports;

namespace CytaDor.Communication.LordaDexSerialPort
{
    /// <summary>
    /// error messages returned from Open()
    /// </summary>
    public enum SerialPortErrorMessage
    {
        NoError = 0,
        DefaultError,
        CanNotOpen,
        /// <summary>
        /// PortDoesNotExist means that the port is not listed in the systems resources. This is normal
        /// if a port is connected and later disconnected. The program must sustain such a port handling.
        /// </summary>
        PortDoesNotExist
    }

    /// <summary>
    /// interface used to create both mock serialport and serial port
    /// </summary>
    public interface ISerialport : IDisposable
    {
        /// <summary>
        /// Raised when bytes arrive; GetData then collects them.
        /// </summary>
        event EventHandler<SerialDataReceivedEventArgs> DataRecieved;
        string PortName { get; }
        bool IsOpen { get; }
        int BytesToRead { get; }
        
        /// <summary>
        /// Sets up the port at the given baud rate; called before Open.
        /// </summary>
        void Create(int a_baudRate);

        /// <summary>
        /// Returns an error code rather than throwing, so a missing or busy port can be handled by
        /// the caller.
        /// </summary>
        SerialPortErrorMessage Open(string portName);

        List<byte> GetData();
        void SendData(byte[] data);
    }
}
