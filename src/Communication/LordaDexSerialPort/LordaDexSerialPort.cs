/*
 * Wraps an RJCP SerialPortStream behind ISerialport. Create builds and configures the stream and
 * subscribes to its DataReceived, which is relayed as DataRecieved so listeners call GetData to
 * drain the waiting bytes, and SendData writes and flushes only while the port is open. Create
 * must run before Open, which dereferences the stream, and since ClosePort drops the stream,
 * Create or Recreate is needed again before a later Open.
 */
using NLog;
using NLog.Extensions;
using RJCP.IO.Ports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Communication.LordaDexSerialPort
{
    public class LordaDexSerialPort : ISerialport, IDisposable
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private RJCP.IO.Ports.SerialPortStream _serialport;
        public event EventHandler<SerialDataReceivedEventArgs> DataRecieved;

        public int BytesToRead
        {
            get
            {
                // Reports zero without touching the stream when it is missing or closed.
                return IsOpen ? _serialport.BytesToRead : 0;
            }
        }

        public string PortName
        {
            get
            {
                // Empty when there is no stream or it has been disposed, as after a failed Open.
                return _serialport == null || _serialport.IsDisposed ? string.Empty : _serialport.PortName;
            }
        }

        public LordaDexSerialPort()
        {
        }

        public bool IsOpen
        {
            get
            {
                return _serialport == null ? false : _serialport.IsOpen;
            }
        }

        /// <summary>
        /// Each call builds a new stream with 300 ms read and write timeouts and RTS and DTR off;
        /// the default baud rate is 19200.
        /// </summary>
        public void Create(int a_baudRate = 19200)
        {
            _serialport = new SerialPortStream();
            _serialport.BaudRate = a_baudRate;
            _serialport.WriteTimeout = 300;
            _serialport.ReadTimeout = 300;
            _serialport.RtsEnable = false;
            _serialport.DtrEnable = false;
            _serialport.DataReceived += new EventHandler<SerialDataReceivedEventArgs>(port_DataReceived);
        }

        public void Recreate()
        {
            Dispose();
            Create();
        }

        public SerialPortErrorMessage Open(string a_portName)
        {
            // Reopening keeps the current baud rate: ClosePort discards the stream, so a new one
            // is built with the saved rate before the new name is set.
            if (_serialport.IsOpen)
            { int baudRate = _serialport.BaudRate; ClosePort(); Create(baudRate); }
            _serialport.PortName = a_portName;
            try
            {
                _serialport.Open();
            }
            catch (Exception e)
            {
                // A failed open leaves a disposed stream in the field and returns CanNotOpen
                // instead of throwing.
                _serialport.Close();
                _serialport.Dispose();
                logger.Error("Could not open com port");
                logger.Error(e.Message);
                logger.Error(e.StackTrace);
                return SerialPortErrorMessage.CanNotOpen;
            }
            return SerialPortErrorMessage.NoError;
        }

        public void ClosePort()
        {
            if (_serialport == null)
            { return; }

            try
            {
                _serialport.Close();
            }
            catch (System.IO.IOException ex)
            {
                Recreate();
                logger.Debug("error while closing serial port: " + ex.Message);
            }
            _serialport = null;
        }

        public void SendData(byte[] data)
        {
            try
            {
                if (_serialport != null && _serialport.IsOpen)
                {
                    NLogHelper.RadioTx(logger, BitConverter.ToString(data));
                    _serialport.Write(data, 0, data.Length);
                    _serialport.Flush();
                }
                else
                {
                    // With no open port the bytes are dropped and only logged.
                    logger.Debug($"Sending data[{DateTime.Now.ToString("HH:mm:fff")}]: {BitConverter.ToString(data)}. Port null or closed!");
                }
            }
            catch (Exception ex)
            {
                Utilities.LordaDexMessageBox.Show("(Error in SendData Serialport)" + Environment.NewLine + ex.ToString(), true);
            }
        }

        public List<byte> GetData()
        {
            // Reads exactly the count waiting when called and returns null when nothing is
            // waiting; the stream must exist, since it is not checked for null here.
            if (_serialport.BytesToRead == 0)
            { return null; }
            byte[] data = new byte[_serialport.BytesToRead];
            _serialport.Read(data, 0, data.Length);
            logger.Debug("received raw message: " + BitConverter.ToString(data) + " at port: " + _serialport.PortName);
            return data.ToList();
        }

        public void Dispose()
        {
            if (_serialport != null)
            {
                // A new delegate over the same instance method compares equal to the one added in
                // Create, so this removes that subscription.
                _serialport.DataReceived -= new EventHandler<SerialDataReceivedEventArgs>(port_DataReceived);
                _serialport.Close();
                _serialport.Dispose();
                _serialport = null;
            }
        }

        private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Relays on the thread that raised the stream's event, without starting a thread of
            // its own as the mock does.
            DataRecieved?.Invoke(sender, e);
        }
    }
}
