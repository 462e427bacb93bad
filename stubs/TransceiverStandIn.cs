// Stands in for the USB I.S. transceiver dongle (USB VID 04D8 / PID 000A) and the two radio units on its
// MiWi network, a BAC (device type 1) and a HUD (device type 4), which cannot be had here.
// Switched on by the environment variable CYTADOR_TRANSCEIVER=1 (read when the program first uses this
// library; a test may call TransceiverStandIn.SwitchOn() instead, and SwitchOff() to unplug it). The serial-port list (System.Management
// stand-in) then also shows the port "STANDIN-TRX" as USB\VID_04D8&PID_000A\STANDIN, and opening that port
// (RJCP.IO.Ports stand-in) connects to this dongle instead of a tty.
// The dongle answers its EUI ('U', frame 18) and version ('V', frame 22) requests, sets its EUI (0x54, frame 19),
// acks each radio message (frame 04 02) and passes it to the unit with that EUI; frame 10 02 for anything else.
// The bootloader command (0x48) it acks with frame 13 02 ("sent"), then, 1 s later, unplugs itself as SwitchOff()
// does, as a dongle that restarts into its HID bootloader leaves the serial-port list.
// Each unit announces itself from 3 s after the port opens, every 2 s (CAN_WE_MATE, then WHO_ARE_YOU with
// "SW <version>HW <hardware>") until the program has answered, then sends a keep-alive packet (payload 06) every
// 4 s. It answers a command 0x12 <c1> <c2> <c3> … with 0x12 0x40 <c1> <c2> <c3> followed by:
//   38 07 <code> <value>   (write setting)  nothing; the value is kept
//   38 06 <code>           (read setting)   the value last written, else the file's answer, else zeros; the user
//                          data (code 39) reads back as <setting 67> <user 16> <team 16> <id> <4 repeaters> <get-only>
//   38 08 <s m h dow d mo y> (set clock)    nothing; setting 36 then reads the running clock as y mo d dow h m s
//   38 03 <8 bytes>        (set EUI)        nothing; the unit takes the new EUI when it is next switched on
//   38 0B 08 / 38 0B 01 <from> <to>  (external flash) the chunk size 64 / the byte count and the bytes (erased: FF)
//   38 0C 00 <name> / 03 <id> <text> / 05  (language) the name becomes settings 47 and 57; the unit then asks for
//                          its strings 0 … n-1 (n = setting 59) with 38 0C 01 <id> (05 <id> after 05) and ends
//                          with 38 0C 02; 38 0C 04 <id> answers the string received for that id
//   38 09 02 …             (end of a display update) also, 1 s later, the message 12 38 09 07
//   43 01 C6               (turn off)       the unit is off for 3 s, then switches on and announces itself again
//   45 01 / 45 05 / 45 06  (log size / next / previous packet) 45 01 <size, 4 bytes> 00 05, 45 05 <packet number
//                          from 1> <byte count> <bytes> (count 0 at the end), from the log in the file; 45 02
//                          clears the log (until the file's log changes)
//   anything else          the file's answer (nothing without one)
// Nothing is stored on disk; every unit starts with zeroed settings; the EUIs (as the program shows them) are
// 0000000000000000 (dongle), 0000000000000001 (BAC), 0000000000000002 (HUD).
// The file: named by the environment variable CYTADOR_TRANSCEIVER_FILE, read again on every use, so a test can
// change it while the program runs. One "key=value" per line; blank lines and lines starting with '#' are
// skipped; <unit> is bac or hud; bytes are hex, separated by spaces or not.
//   <unit>/log=<bytes>            one packet of the unit's event log (raw records); the lines are the packets,
//                                 in order (up to 238 bytes each). No lines: the log is empty (size 0).
//   <unit>/<bytes>=<bytes>        the answer to a command whose bytes after 0x12 begin with the key's bytes
//                                 (the longest key wins), e.g. "bac/43 01 05=20 02" (a production-test
//                                 measurement) or "bac/38 06 07=10 27 00 00 80 3F" (calibration, until written)
//   <unit>/version=<sw> <hw>      what the unit reports (defaults: bac 2.4.0 S8, hud 1.1.7.0 HUD)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;
using RJCP.IO.Ports;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a method the runtime calls when this library is first used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Stubs
{
    /// <summary>
    /// The dongle: it parses what the program writes to its port and answers on the same port.
    /// </summary>
    public sealed class TransceiverStandIn
    {
        public const string PortName = "STANDIN-TRX";
        private const string PnpDeviceId = @"USB\VID_04D8&PID_000A\STANDIN";

        private static readonly object InstanceLock = new object();
        private static TransceiverStandIn _instance;

        private readonly object _lock = new object();
        private readonly List<byte> _received = new List<byte>();
        private readonly Unit[] _units;
        private byte[] _eui = new byte[8];
        private Pipe _pipe;

        private TransceiverStandIn()
        {
            _units = new[]
            {
                new Unit(this, "bac", 1, new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 }, "2.4.0 S8"),
                new Unit(this, "hud", 4, new byte[] { 2, 0, 0, 0, 0, 0, 0, 0 }, "1.1.7.0 HUD"),
            };
            Thread worker = new Thread(Run);
            worker.IsBackground = true;
            worker.Name = "TransceiverStandIn";
            worker.Start();
        }

        /// <summary>
        /// Runs when the program first uses this library.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void SwitchOnIfSet()
        {
            if (Environment.GetEnvironmentVariable("CYTADOR_TRANSCEIVER") == "1")
            { SwitchOn(); }
        }

        /// <summary>
        /// Plugs the dongle in: lists its port and connects the port name to it. Calling it again does nothing.
        /// </summary>
        public static void SwitchOn()
        {
            lock (InstanceLock)
            {
                if (_instance != null)
                {
                    ManagementObjectSearcher.ExtraSerialPorts[PortName] = PnpDeviceId;
                    return;
                }
                _instance = new TransceiverStandIn();
                Func<string, Stream> previous = SerialPortStream.Connector;
                SerialPortStream.Connector = name => name == PortName ? _instance.Connect() : previous?.Invoke(name);
                ManagementObjectSearcher.ExtraSerialPorts[PortName] = PnpDeviceId;
            }
        }

        /// <summary>
        /// Unplugs the dongle: its port leaves the list and an open port is closed. SwitchOn plugs it in again.
        /// </summary>
        public static void SwitchOff()
        {
            lock (InstanceLock)
            {
                ManagementObjectSearcher.ExtraSerialPorts.TryRemove(PortName, out _);
                if (_instance != null)
                {
                    lock (_instance._lock)
                    { _instance._pipe?.End(); }
                }
            }
        }

        /// <summary>
        /// A newly opened port restarts the radio network: the units announce themselves again.
        /// </summary>
        private Stream Connect()
        {
            lock (_lock)
            {
                _pipe?.End();
                _pipe = new Pipe(PortName, FromProgram);
                _received.Clear();
                foreach (Unit unit in _units)
                { unit.Unmate(); }
                return _pipe;
            }
        }

        private void FromProgram(Pipe pipe, byte[] buffer, int offset, int count)
        {
            lock (_lock)
            {
                if (pipe != _pipe)
                { return; }
                for (int i = 0; i < count; i++)
                { _received.Add(buffer[offset + i]); }
                Monitor.PulseAll(_lock);
            }
        }

        internal void Send(params byte[] frame)
        {
            _pipe?.Add(frame);
        }

        /// <summary>
        /// Handles each frame the program wrote (byte 1 is its whole length) and runs the units' timers.
        /// </summary>
        private void Run()
        {
            lock (_lock)
            {
                while (true)
                {
                    while (_received.Count >= 2 && _received.Count >= _received[1])
                    {
                        if (_received[1] < 2)
                        {
                            _received.Clear();
                            break;
                        }
                        byte[] frame = _received.GetRange(0, _received[1]).ToArray();
                        _received.RemoveRange(0, frame.Length);
                        Handle(frame);
                    }
                    foreach (Unit unit in _units)
                    { unit.Tick(); }
                    Monitor.Wait(_lock, 100);
                }
            }
        }

        private void Handle(byte[] frame)
        {
            switch (frame[0])
            {
                case 85: // 'U': the dongle's EUI
                    Send(new byte[] { 18, 10 }.Concat(_eui).ToArray());
                    break;
                case 86: // 'V': the dongle's software version
                    byte[] version = Encoding.ASCII.GetBytes("1.0");
                    Send(new byte[] { 22, (byte)(version.Length + 2) }.Concat(version).ToArray());
                    break;
                case 84: // set the dongle's EUI
                    if (frame.Length >= 10)
                    { _eui = frame.Skip(2).Take(8).ToArray(); }
                    Send(19, 2);
                    break;
                case 66: // radio message: 8-byte EUI, then the payload
                    Send(4, 2);
                    if (frame.Length > 10)
                    { FindUnit(frame, 2)?.Receive(frame.Skip(10).ToArray()); }
                    break;
                case 72: // restart into the bootloader
                    Send(13, 2);
                    ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(1000); SwitchOff(); });
                    break;
                case 67: // drop the connection to a unit
                    FindUnit(frame, 2)?.Unmate();
                    Send(23, 2);
                    break;
                default:
                    Send(10, 2);
                    break;
            }
        }

        private Unit FindUnit(byte[] frame, int euiIndex)
        {
            return frame.Length < euiIndex + 8
                ? null
                : _units.FirstOrDefault(u => u.Eui.SequenceEqual(frame.Skip(euiIndex).Take(8)));
        }

        /// <summary>
        /// The file's key=value lines, in order.
        /// </summary>
        internal static List<KeyValuePair<string, string>> ReadFile()
        {
            var lines = new List<KeyValuePair<string, string>>();
            string path = Environment.GetEnvironmentVariable("CYTADOR_TRANSCEIVER_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            { return lines; }
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || equals < 0)
                { continue; }
                lines.Add(new KeyValuePair<string, string>(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim()));
            }
            return lines;
        }

        /// <summary>
        /// Hex bytes, separated by spaces or not; null when the text is not hex.
        /// </summary>
        internal static byte[] ParseHex(string text)
        {
            string digits = new string(text.Where(c => !char.IsWhiteSpace(c) && c != '-').ToArray());
            if (digits.Length % 2 != 0 || !digits.All(Uri.IsHexDigit))
            { return null; }
            return Enumerable.Range(0, digits.Length / 2).Select(i => Convert.ToByte(digits.Substring(2 * i, 2), 16)).ToArray();
        }
    }

    /// <summary>
    /// The open port of a stand-in device: what the program writes goes to the device, the device's frames are read back
    /// whole.
    /// </summary>
    internal sealed class Pipe : Stream
    {
        private readonly string _portName;
        private readonly Action<Pipe, byte[], int, int> _fromProgram;
        private readonly Queue<byte[]> _frames = new Queue<byte[]>();
        private bool _ended;

        public Pipe(string portName, Action<Pipe, byte[], int, int> fromProgram)
        {
            _portName = portName;
            _fromProgram = fromProgram;
        }

        private static readonly HashSet<string> Connectable = new HashSet<string>();

        /// <summary>
        /// Lists a stand-in's port in the serial-port list; the first time, also connects the port name to the stand-in.
        /// </summary>
        public static void PlugIn(string portName, string pnpDeviceId, Func<Stream> connect)
        {
            lock (Connectable)
            {
                if (Connectable.Add(portName))
                {
                    Func<string, Stream> previous = SerialPortStream.Connector;
                    SerialPortStream.Connector = name => name == portName ? connect() : previous?.Invoke(name);
                }
                ManagementObjectSearcher.ExtraSerialPorts[portName] = pnpDeviceId;
            }
        }

        /// <summary>
        /// Takes the port off the list and closes it if it is open.
        /// </summary>
        public static void Unplug(string portName, Pipe open)
        {
            ManagementObjectSearcher.ExtraSerialPorts.TryRemove(portName, out _);
            open?.End();
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public void Add(byte[] frame)
        {
            lock (_frames)
            {
                _frames.Enqueue(frame);
                Monitor.PulseAll(_frames);
            }
        }

        public void End()
        {
            lock (_frames)
            {
                _ended = true;
                Monitor.PulseAll(_frames);
            }
        }

        /// <summary>
        /// Waits for a frame and returns it (a frame is at most 255 bytes); 0 once the port is closed.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (_frames)
            {
                while (_frames.Count == 0 && !_ended)
                { Monitor.Wait(_frames); }
                if (_ended)
                { return 0; }
                byte[] frame = _frames.Dequeue();
                Array.Copy(frame, 0, buffer, offset, frame.Length);
                return frame.Length;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (_ended)
            { throw new IOException("The port " + _portName + " is closed."); }
            _fromProgram(this, buffer, offset, count);
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            End();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A BAC or HUD on the radio. Runs on the dongle's thread, holding its lock.
    /// </summary>
    internal sealed class Unit
    {
        private const byte Command = 0x12;
        private const byte Answer = 0x40;
        private const int MaxData = 238;
        private const int FlashChunk = 64;
        private const int FlashSize = 0x7F * 4096;

        /// <summary>
        /// Value lengths of the settings that are not one byte, for reading a setting never written.
        /// </summary>
        private static readonly Dictionary<byte, int> SettingLengths = new Dictionary<byte, int>
        {
            { 0, 4 }, { 4, 4 }, { 5, 4 }, { 6, 5 }, { 7, 6 }, { 8, 48 }, { 9, 16 }, { 10, 8 }, { 11, 4 }, { 12, 4 },
            { 31, 2 }, { 36, 7 }, { 39, 39 }, { 40, 2 }, { 44, 2 }, { 47, 16 }, { 57, 16 }, { 68, 3 },
        };

        private enum State { Off, Unmated, Announced, Mated }

        private readonly TransceiverStandIn _dongle;
        private readonly string _name;
        private readonly byte _deviceType;
        private readonly string _defaultVersion;
        private readonly Dictionary<byte, byte[]> _settings = new Dictionary<byte, byte[]>();
        private readonly Dictionary<int, byte[]> _strings = new Dictionary<int, byte[]>();
        private State _state = State.Unmated;
        private DateTime _due = DateTime.MaxValue;
        private DateTime? _displayDoneDue;
        private byte _sequence;
        private byte[] _newEui;
        private TimeSpan? _clockOffset;
        private string _clearedLog;
        private List<byte[]> _logPackets = new List<byte[]>();
        private int _logPacketId;

        public Unit(TransceiverStandIn dongle, string name, byte deviceType, byte[] eui, string defaultVersion)
        {
            _dongle = dongle;
            _name = name;
            _deviceType = deviceType;
            Eui = eui;
            _defaultVersion = defaultVersion;
        }

        public byte[] Eui { get; private set; }

        /// <summary>
        /// The unit starts looking for a dongle again; it first announces itself 3 s later.
        /// </summary>
        public void Unmate()
        {
            if (_state != State.Off)
            {
                _state = State.Unmated;
                _due = DateTime.UtcNow.AddSeconds(3);
            }
        }

        /// <summary>
        /// Announces an unmated unit every 2 s, keeps a mated one alive every 4 s, switches an off unit on.
        /// </summary>
        public void Tick()
        {
            DateTime now = DateTime.UtcNow;
            if (_displayDoneDue != null && now >= _displayDoneDue)
            {
                _displayDoneDue = null;
                SendPacket(Command, 0x38, 0x09, 0x07);
            }
            if (now < _due)
            { return; }
            switch (_state)
            {
                case State.Off:
                    Eui = _newEui ?? Eui;
                    _newEui = null;
                    _state = State.Unmated;
                    Tick();
                    return;
                case State.Unmated:
                    SendPacket(Command, 57, 4); // CAN_WE_MATE
                    break;
                case State.Announced:
                    SendWhoAreYou();
                    break;
                case State.Mated:
                    SendPacket(0x06);
                    break;
            }
            _due = now.AddMilliseconds(_state == State.Mated ? 4000 : 2000);
        }

        private void SendWhoAreYou()
        {
            string[] version = (FileValues("version").LastOrDefault() ?? _defaultVersion)
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] text = Encoding.ASCII.GetBytes("SW " + version[0] + "HW " + (version.Length > 1 ? version[1] : ""));
            SendPacket(new byte[] { Command, 65, 1, 1, _deviceType }.Concat(text).ToArray());
        }

        private void SendPacket(params byte[] payload)
        {
            _sequence++;
            _dongle.Send(new byte[] { 6, (byte)(payload.Length + 11), _sequence }.Concat(Eui).Concat(payload).ToArray());
            if (_state == State.Mated)
            { _due = DateTime.UtcNow.AddMilliseconds(4000); }
        }

        /// <summary>
        /// A radio message for this unit, after the leading 0x12.
        /// </summary>
        public void Receive(byte[] payload)
        {
            if (_state == State.Off || payload.Length < 2 || payload[0] != Command)
            { return; }
            byte[] command = payload.Skip(1).ToArray();
            if (command[0] == 65) // the program's answer to CAN_WE_MATE and to WHO_ARE_YOU
            {
                if (_state == State.Unmated)
                {
                    _state = State.Announced;
                    SendWhoAreYou();
                }
                else if (_state == State.Announced)
                {
                    _state = State.Mated;
                }
                _due = DateTime.UtcNow.AddMilliseconds(_state == State.Mated ? 4000 : 2000);
                return;
            }
            _state = State.Mated;
            byte[] answer = Execute(command);
            if (answer != null)
            { SendPacket(new byte[] { Command, Answer }.Concat(answer).ToArray()); }
            if (command.Length >= 3 && command[0] == 0x43 && command[1] == 0x01 && command[2] == 0xC6)
            {
                _state = State.Off;
                _due = DateTime.UtcNow.AddSeconds(3);
            }
        }

        /// <summary>
        /// The answer: the command's first three bytes, then what it asks for (the log and language
        /// answers are laid out as the top of this file says).
        /// </summary>
        private byte[] Execute(byte[] command)
        {
            List<byte> answer = command.Take(3).ToList();
            byte group = command[0];
            byte operation = command.Length > 1 ? command[1] : (byte)0;
            byte argument = command.Length > 2 ? command[2] : (byte)0;
            if (group == 0x38 && operation == 0x07 && command.Length > 2)
            {
                _settings[argument] = command.Skip(3).ToArray();
            }
            else if (group == 0x38 && operation == 0x06 && command.Length > 2)
            {
                answer.AddRange(ReadSetting(argument, command));
            }
            else if (group == 0x38 && operation == 0x08 && command.Length >= 9)
            {
                try
                {
                    var time = new DateTime(2000 + command[8], command[7], command[6], command[4], command[3], command[2]);
                    _clockOffset = time - DateTime.Now;
                }
                catch (ArgumentOutOfRangeException)
                {
                    _clockOffset = null;
                }
            }
            else if (group == 0x38 && operation == 0x03 && command.Length >= 10)
            {
                _newEui = command.Skip(2).Take(8).ToArray();
            }
            else if (group == 0x38 && operation == 0x0B)
            {
                if (argument == 0x08)
                { answer.Add(FlashChunk); }
                else if (argument == 0x01 && command.Length >= 11)
                {
                    int from = BitConverter.ToInt32(command, 3);
                    int to = Math.Min(BitConverter.ToInt32(command, 7), FlashSize);
                    int count = Math.Max(0, Math.Min(to - from, MaxData));
                    answer.Add((byte)count);
                    answer.AddRange(Enumerable.Repeat((byte)0xFF, count));
                }
            }
            else if (group == 0x38 && operation == 0x0C)
            {
                return Language(command);
            }
            else if (group == 0x38 && (operation == 0x05 || operation == 0x09) && argument == 0x02)
            {
                if (operation == 0x09)
                { _displayDoneDue = DateTime.UtcNow.AddSeconds(1); }
            }
            else if (group == 0x45 && (operation == 0x01 || operation == 0x05 || operation == 0x06 || operation == 0x02))
            {
                return Log(operation);
            }
            else
            {
                answer.AddRange(FileAnswer(command) ?? new byte[0]);
            }
            return answer.ToArray();
        }

        private byte[] ReadSetting(byte code, byte[] command)
        {
            byte[] value;
            if (code == 36 && _clockOffset != null)
            {
                DateTime now = DateTime.Now + _clockOffset.Value;
                return new[] { (byte)(now.Year - 2000), (byte)now.Month, (byte)now.Day, (byte)now.DayOfWeek,
                               (byte)now.Hour, (byte)now.Minute, (byte)now.Second };
            }
            if (_settings.TryGetValue(code, out value))
            {
                // The user data (39) reads back as: name-set flag (setting 67), user, team, network id,
                // 4 repeaters, get-only-id; it is written as user, team, id, repeaters, 0, get-only-id.
                if (code == 39 && value.Length == 39)
                {
                    byte nameSet = _settings.TryGetValue(67, out byte[] flag) && flag.Length > 0 ? flag[0] : (byte)0;
                    return new[] { nameSet }.Concat(value.Take(37)).Concat(value.Skip(38)).ToArray();
                }
                return value;
            }
            return FileAnswer(command) ?? new byte[SettingLengths.TryGetValue(code, out int length) ? length : 1];
        }

        /// <summary>
        /// The unit leads a language upload: it asks for each of its strings (as many as setting 59 says)
        /// that it does not have yet, then reports the end.
        /// </summary>
        private byte[] Language(byte[] command)
        {
            byte operation = command.Length > 2 ? command[2] : (byte)0;
            if (operation == 0x04 && command.Length > 3)
            {
                List<byte> text = new List<byte> { 0x38, 0x0C, 0x04, command[3] };
                if (_strings.TryGetValue(command[3], out byte[] known))
                { text.AddRange(known.TakeWhile(b => b != 0)); }
                return text.ToArray();
            }
            if (operation == 0x00)
            {
                _strings.Clear();
                _settings[47] = command.Skip(3).ToArray();
                _settings[57] = command.Skip(3).ToArray();
            }
            else if (operation == 0x03 && command.Length >= 5)
            {
                _strings[command[3] | (command[4] << 8)] = command.Skip(5).ToArray();
            }
            byte[] count = ReadSetting(59, new byte[] { 0x38, 0x06, 59 });
            int next = Enumerable.Range(0, count.Length > 0 ? count[0] : 0).Where(id => !_strings.ContainsKey(id))
                .DefaultIfEmpty(-1).First();
            if (next < 0)
            { return new byte[] { 0x38, 0x0C, 0x02 }; }
            return new byte[] { 0x38, 0x0C, operation == 0x05 ? (byte)0x05 : (byte)0x01, (byte)next, (byte)(next >> 8) };
        }

        /// <summary>
        /// Log size (little-endian, then 0 and 5: numbered packets), packets numbered from 1 (count 0 ends),
        /// and clearing.
        /// </summary>
        private byte[] Log(byte operation)
        {
            List<byte> answer = new List<byte> { 0x45, operation };
            switch (operation)
            {
                case 0x01:
                    string text = string.Join("\n", FileValues("log"));
                    _logPackets = text == _clearedLog ? new List<byte[]>() : LogPackets();
                    _logPacketId = 0;
                    answer.AddRange(BitConverter.GetBytes(_logPackets.Sum(p => p.Length)));
                    answer.Add(0);
                    answer.Add(5);
                    break;
                case 0x02:
                    _clearedLog = string.Join("\n", FileValues("log"));
                    break;
                default:
                    _logPacketId = operation == 0x05 ? _logPacketId + 1 : Math.Max(1, _logPacketId - 1);
                    byte[] packet = _logPacketId <= _logPackets.Count ? _logPackets[_logPacketId - 1] : new byte[0];
                    answer.Add((byte)_logPacketId);
                    answer.Add((byte)packet.Length);
                    answer.AddRange(packet);
                    break;
            }
            return answer.ToArray();
        }

        private List<byte[]> LogPackets()
        {
            var packets = new List<byte[]>();
            foreach (byte[] line in FileValues("log").Select(TransceiverStandIn.ParseHex).Where(b => b != null))
            {
                for (int i = 0; i < line.Length; i += MaxData)
                { packets.Add(line.Skip(i).Take(MaxData).ToArray()); }
            }
            return packets;
        }

        /// <summary>
        /// The values of this unit's key in the file, in order.
        /// </summary>
        private List<string> FileValues(string key)
        {
            return TransceiverStandIn.ReadFile().Where(l => l.Key == _name + "/" + key).Select(l => l.Value).ToList();
        }

        /// <summary>
        /// The file's answer for the longest key the command begins with, or null.
        /// </summary>
        private byte[] FileAnswer(byte[] command)
        {
            byte[] best = null;
            int bestLength = -1;
            foreach (KeyValuePair<string, string> line in TransceiverStandIn.ReadFile())
            {
                if (!line.Key.StartsWith(_name + "/"))
                { continue; }
                byte[] key = TransceiverStandIn.ParseHex(line.Key.Substring(_name.Length + 1));
                byte[] value = TransceiverStandIn.ParseHex(line.Value);
                if (key != null && value != null && key.Length > 0 && key.Length >= bestLength
                    && command.Take(key.Length).SequenceEqual(key))
                {
                    best = value;
                    bestLength = key.Length;
                }
            }
            return best;
        }
    }
}
