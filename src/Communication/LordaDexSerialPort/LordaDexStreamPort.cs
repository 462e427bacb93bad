using RJCP.IO.Ports;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;

namespace CytaDor.Communication.LordaDexSerialPort
{
    /// <summary>
    /// Implementation of LordaDex Serial Port
    /// Onece NetworkStram(BTport) is exposed to LordaDexStreamPort, read callback is created. 
    /// </summary>
    public class LordaDexStreamPort : ISerialport, IDisposable
    {
        public string PortName => "BT device";

        /// <summary>
        /// Open means the stream exists and can both read and write; sends are silently skipped
        /// otherwise.
        /// </summary>
        public bool IsOpen => (_stream != null && _stream.CanWrite && _stream.CanRead);

        public int BytesToRead => _bytesToRead;

        private NetworkStream _stream;

        private byte[] _buffer;

        private int _bytesToRead;

        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public event EventHandler<SerialDataReceivedEventArgs> DataRecieved;

        public LordaDexStreamPort(NetworkStream networkStream)
        {
            _stream = networkStream;
            _buffer = new byte[1024];
            // Reading starts in the constructor and each callback that brings data starts the
            // next read; none is pending after the remote side closes or a read fails.
            _stream.BeginRead(_buffer, 0, 1024, this.ReadCallback, _buffer);
        }

        /// <summary>
        /// Just to override the Iinterface.
        /// </summary>
        /// <param name="a_baudRate"></param>
        public void Create(int a_baudRate)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Just to override the Iinterface.
        /// It is already opend in the lordaDexStreamPort constructor.
        /// </summary>
        /// <param name="portName"></param>
        /// <returns></returns>
        public SerialPortErrorMessage Open(string portName)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            _stream.Close();
            _stream.Dispose();
        }

        public void SendData(byte[] data)
        {
            if (IsOpen)
            {
                try
                {
                    logger.Debug("Send data: " + BitConverter.ToString(data) );
                    _stream.Write(data, 0, data.Length);
                    _stream.Flush();
                }
                catch (Exception ex)
                {
                    logger.Debug("LordaDexStreamPort send data exception: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// GetData based on bytes to read.
        /// </summary>
        /// <returns></returns>
        public List<Byte> GetData()
        {
            // Only the first _bytesToRead bytes are current; the rest of the 1024-byte buffer
            // holds older data. The next read reuses the buffer, so callers must copy before it
            // completes.
            List<byte> receivedBytes = new List<byte>(_buffer);
            logger.Debug("Data received: " + BitConverter.ToString(receivedBytes.Take(_bytesToRead).ToArray()));
            return receivedBytes.Take(_bytesToRead).ToList(); ;
        }

        /// <summary>
        /// Completes an asynchronous read and, when it brought data, starts the next one.

        /// </summary>
        /// <param name="result"></param>
        private void ReadCallback(IAsyncResult result)
        {
            if (IsOpen)
            {
                try
                {
                    _bytesToRead = _stream.EndRead(result);

                    // EndRead returning 0 means the remote side closed; no event is raised for it,
                    // and no further read is started.
                    if (_bytesToRead > 0)
                    {
                        // Event args are null; listeners read via GetData and BytesToRead.
                        DataRecieved?.Invoke(this, null);
                        _stream.BeginRead(_buffer, 0, _buffer.Length, this.ReadCallback, _buffer);
                    }
                }
                catch (Exception ex)
                {
                    logger.Debug("LordaDexStreamPort read exception: " + ex.Message);
                }
            }
        }
    }
}
