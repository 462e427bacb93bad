/*
 * Stands in for a serial port with no hardware behind it. Open and ClosePort only set a flag and
 * the port name, SendData logs and hands the bytes to Write while the port is open, and the
 * default Write loops them back into buffer and raises DataRecieved on the caller's thread.
 * Subclasses override Write to put a reply in buffer and call port_DataReceived, and listeners
 * then read it through GetData.
 */
using CytaDor.Communication.Messages;
using CytaDor.Utilities;
using NLog;
using NLog.Extensions;
using RJCP.IO.Ports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CytaDor.Communication.LordaDexSerialPort
{
    public class LordaDexMockSerialPort : ISerialport, IDisposable
    {
        protected static Logger logger = LogManager.GetCurrentClassLogger();
        public event EventHandler<SerialDataReceivedEventArgs> DataRecieved;
        public event MiwiMessageSentEventHandler MiwiMessageSent;
        protected static int _lastMockSerialPortIndex = 1;
        protected bool _isOpen = false;
        protected byte[] buffer;

        /// <summary>
        /// Each read returns the counter and then advances it, so successive reads give 1, 2, 3,
        /// shared across all instances because the field is static.
        /// </summary>
        public static int MockSerialPortIndex
        {
            get
            {
                return _lastMockSerialPortIndex++;
            }
        }

        public int BytesToRead
        {
            get;
            set;
        }

        public string PortName
        {
            get;
            set;
        }

        public LordaDexMockSerialPort() { }

        /// <summary>
        /// Only clears buffer, name and open flag; the baud rate argument is not used.
        /// </summary>
        public void Create(int a_baudRate = 19200)
        {
            buffer = null;
            PortName = null;
            _isOpen = false;
        }

        public void Recreate()
        {
            Dispose();
            Create();
        }

        public SerialPortErrorMessage Open(string a_portName)
        {
            if (IsOpen)
            { ClosePort(); }
            PortName = a_portName;
            _isOpen = true;
            return SerialPortErrorMessage.NoError;
        }

        public void ClosePort()
        {
            _isOpen = false;
        }

        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
        }

        public virtual void SendData(byte[] data)
        {
            try
            {
                if (IsOpen)
                {
                    logger.Debug($"Sending data[{DateTime.Now.ToString("HH:mm:fff")}]: {BitConverter.ToString(data)} from Mock");
                    NLogHelper.RadioTx(logger, BitConverter.ToString(data));
                    Write(data, 0, data.Length);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Write, including a subclass's message parsing, end in a message
                // box instead of reaching the caller.
                LordaDexMessageBox.Show("( Error in Write Mock SerialPort)" + Environment.NewLine + ex.ToString(), true);
            }
        }

        public virtual void Write(byte[] data, int index, int length)
        {
            buffer = data;
            BytesToRead = length;
            DataRecieved?.Invoke(this, null);
        }

        private byte[] Read()
        {
            return buffer;
        }

        /// <summary>
        /// Returns the whole buffer rather than BytesToRead bytes and clears neither, so a repeated
        /// call returns the same bytes until the next Write.
        /// </summary>
        public List<byte> GetData()
        {
            if (BytesToRead == 0)
            { return null; }
            byte[] data = new byte[BytesToRead];
            data = Read();
            logger.Debug("recieved raw message: " + BitConverter.ToString(data) + " at port: " + PortName);
            return data.ToList();
        }

        public void Dispose()
        {
            ClosePort();
        }

        protected void InvokeMiwiMessageSent(object sender, byte[] messageSent)
        {
            new Thread(delegate ()
            {
                Thread.CurrentThread.IsBackground = true;
                MiwiMessageSent?.Invoke(sender, messageSent);
            }).Start();
        }

        /// <summary>
        /// Each raise runs on its own background thread, so control returns to the writer at once
        /// and the thread does not keep the process alive.
        /// </summary>
        protected void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            new Thread(delegate ()
            {
                Thread.CurrentThread.IsBackground = true;
                DataRecieved?.Invoke(sender, e);
            }).Start();
        }
    }
}
