// Stands in for RJCP.IO.Ports (the SerialPortStream library), which no package registry here serves.
// The port itself is System.IO.Ports.SerialPort; a reader thread of this class buffers what arrives and
// raises DataReceived, because Mono's SerialPort never raises its own DataReceived event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace RJCP.IO.Ports
{
    /// <summary>
    /// What a DataReceived event reports.
    /// </summary>
    public enum SerialData
    {
        Chars = 1
    }

    public class SerialDataReceivedEventArgs : EventArgs
    {
        public SerialDataReceivedEventArgs(SerialData eventType)
        {
            EventType = eventType;
        }

        public SerialData EventType { get; }
    }

    /// <summary>
    /// A serial port whose received bytes are buffered here: BytesToRead, Read and ReadChar serve from
    /// the buffer, and DataReceived is raised on the reader thread whenever bytes were added to it.
    /// </summary>
    public class SerialPortStream : IDisposable
    {
        /// <summary>
        /// The one place that decides what a port name opens. When set, Open asks it first; a stream it
        /// returns is used instead of a real port (its Read must block until bytes come and return 0 at
        /// its end). Returning null opens the port name as a real serial port.
        /// </summary>
        public static Func<string, Stream> Connector;

        /// <summary>
        /// How long one read of the real port waits, so the reader thread notices Close.
        /// </summary>
        private const int ReaderPollTimeout = 100;

        private readonly System.IO.Ports.SerialPort _port = new System.IO.Ports.SerialPort();
        private readonly List<byte> _received = new List<byte>();
        private volatile Stream _stream;

        public event EventHandler<SerialDataReceivedEventArgs> DataReceived;

        public string PortName
        {
            get { return _port.PortName; }
            set { _port.PortName = value; }
        }

        public int BaudRate
        {
            get { return _port.BaudRate; }
            set { _port.BaudRate = value; }
        }

        public int DataBits
        {
            get { return _port.DataBits; }
            set { _port.DataBits = value; }
        }

        public bool RtsEnable
        {
            get { return _port.RtsEnable; }
            set { _port.RtsEnable = value; }
        }

        public bool DtrEnable
        {
            get { return _port.DtrEnable; }
            set { _port.DtrEnable = value; }
        }

        /// <summary>
        /// Milliseconds Read and ReadChar wait for a byte before throwing TimeoutException; -1 waits
        /// for ever.
        /// </summary>
        public int ReadTimeout { get; set; } = -1;

        public int WriteTimeout
        {
            get { return _port.WriteTimeout; }
            set { _port.WriteTimeout = value; }
        }

        public bool IsOpen => _stream != null;

        public bool IsDisposed { get; private set; }

        public int BytesToRead
        {
            get
            {
                lock (_received)
                {
                    return _received.Count;
                }
            }
        }

        /// <summary>
        /// Opens the port with the settings made so far. A port name that names no port throws (an
        /// IOException from the system).
        /// </summary>
        public void Open()
        {
            if (IsDisposed)
            { throw new ObjectDisposedException(nameof(SerialPortStream)); }
            if (IsOpen)
            { throw new InvalidOperationException("Port " + PortName + " is already open."); }

            Stream stream = Connector?.Invoke(PortName);
            if (stream == null)
            {
                _port.ReadTimeout = ReaderPollTimeout;
                _port.Open();
                stream = _port.BaseStream;
            }
            lock (_received)
            {
                _received.Clear();
            }
            _stream = stream;
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Name = "SerialPortStream " + PortName;
            reader.Start(stream);
        }

        /// <summary>
        /// Opens the port with the settings already made; the same as Open here.
        /// </summary>
        public void OpenDirect()
        {
            Open();
        }

        public void Close()
        {
            Stream stream = _stream;
            _stream = null;
            if (stream == null)
            { return; }

            lock (_received)
            {
                Monitor.PulseAll(_received);
            }
            if (_port.IsOpen)
            { _port.Close(); }
            else
            { stream.Dispose(); }
        }

        public void Dispose()
        {
            Close();
            _port.Dispose();
            IsDisposed = true;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            OpenStream().Write(buffer, offset, count);
        }

        /// <summary>
        /// Writes the text as ASCII followed by "\n".
        /// </summary>
        public void WriteLine(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text + "\n");
            Write(bytes, 0, bytes.Length);
        }

        public void Flush()
        {
            OpenStream().Flush();
        }

        /// <summary>
        /// Takes up to count buffered bytes, waiting up to ReadTimeout for the first one.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (_received)
            {
                WaitForBytes();
                int length = Math.Min(count, _received.Count);
                _received.CopyTo(0, buffer, offset, length);
                _received.RemoveRange(0, length);
                return length;
            }
        }

        /// <summary>
        /// Takes one buffered byte as an ASCII character, waiting up to ReadTimeout for it.
        /// </summary>
        public int ReadChar()
        {
            lock (_received)
            {
                WaitForBytes();
                byte b = _received[0];
                _received.RemoveAt(0);
                return b;
            }
        }

        /// <summary>
        /// Called holding the lock on _received.
        /// </summary>
        private void WaitForBytes()
        {
            while (_received.Count == 0)
            {
                OpenStream();
                if (!Monitor.Wait(_received, ReadTimeout))
                { throw new TimeoutException("No byte arrived on " + PortName + " within " + ReadTimeout + " ms."); }
            }
        }

        private Stream OpenStream()
        {
            Stream stream = _stream;
            if (stream == null)
            { throw new InvalidOperationException("Port " + PortName + " is not open."); }
            return stream;
        }

        /// <summary>
        /// Runs while the stream it was started for is the open one; ends when the port is closed,
        /// unplugged or the stream ends.
        /// </summary>
        private void ReadLoop(object state)
        {
            Stream stream = (Stream)state;
            byte[] chunk = new byte[4096];
            while (_stream == stream)
            {
                int length;
                try
                {
                    length = stream.Read(chunk, 0, chunk.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    return;
                }
                if (length <= 0)
                { return; }

                lock (_received)
                {
                    for (int i = 0; i < length; i++)
                    { _received.Add(chunk[i]); }
                    Monitor.PulseAll(_received);
                }
                DataReceived?.Invoke(this, new SerialDataReceivedEventArgs(SerialData.Chars));
            }
        }
    }
}
