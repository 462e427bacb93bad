// Stands in for NationalInstruments.DAQmx, the vendor's driver for its data acquisition cards, which cannot be
// had here. The card is a small text file of this stand-in, named by the environment variable CYTADOR_DAQ_FILE.
// No variable or no file means no card: GetPhysicalChannels returns no channels.
// The card is "Dev1" with analog inputs Dev1/ai0 … Dev1/ai15 and digital lines Dev1/port0/line0 … line7 and
// Dev1/port1/line0 … line7 (each line both input and output).
// File format: one "key=value" per line; blank lines and lines starting with '#' are skipped. It is read
// again on every read, so a test can change the values while the program runs.
//   ai/<physical channel>=<volts>   an analog input, e.g. "ai/Dev1/ai0=-0.0543" (invariant culture; a reading
//                                   is clipped to the channel's range; a channel not in the file reads 0)
//   di=<value>                      the digital input port, decimal or 0x-hex (not in the file: 0)
//   do=<value>                      written by the card: the last value written to the digital output port
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace NationalInstruments.DAQmx
{
    public enum PhysicalChannelTypes
    {
        AI = 1,
        DILine = 2,
        DOLine = 3
    }

    public enum PhysicalChannelAccess
    {
        External = 1
    }

    public enum ChannelLineGrouping
    {
        OneChannelForAllLines = 1
    }

    public enum AITerminalConfiguration
    {
        Differential = 1,
        Rse = 2
    }

    public enum AIVoltageUnits
    {
        Volts = 1
    }

    public enum TaskAction
    {
        Verify = 1
    }

    public class DaqException : Exception
    {
        public DaqException(string message) : base(message)
        {
        }
    }

    public class DaqSystem
    {
        public static DaqSystem Local { get; } = new DaqSystem();

        private DaqSystem()
        {
        }

        public string[] GetPhysicalChannels(PhysicalChannelTypes channelTypes, PhysicalChannelAccess access)
        {
            return StandInCard.Read() == null ? new string[0] : StandInCard.Channels(channelTypes);
        }
    }

    public class Task : IDisposable
    {
        public Task()
        {
            DOChannels = new DigitalChannelCollection(this, PhysicalChannelTypes.DOLine);
            DIChannels = new DigitalChannelCollection(this, PhysicalChannelTypes.DILine);
            AIChannels = new AIChannelCollection(this);
            Stream = new DaqStream(this);
        }

        public DigitalChannelCollection DOChannels { get; }

        public DigitalChannelCollection DIChannels { get; }

        public AIChannelCollection AIChannels { get; }

        public DaqStream Stream { get; }

        internal List<string> DigitalLines { get; } = new List<string>();

        internal List<AIChannel> AnalogChannels { get; } = new List<AIChannel>();

        /// <summary>
        /// Verify checks that the task has a channel and that the card is there.
        /// </summary>
        public void Control(TaskAction action)
        {
            if (DigitalLines.Count == 0 && AnalogChannels.Count == 0)
            { throw new DaqException("The task has no channels."); }
            StandInCard.ReadPresent();
        }

        public void Dispose()
        {
        }
    }

    public class DigitalChannelCollection
    {
        private readonly Task _task;
        private readonly PhysicalChannelTypes _type;

        internal DigitalChannelCollection(Task task, PhysicalChannelTypes type)
        {
            _task = task;
            _type = type;
        }

        /// <summary>
        /// lines is a line ("Dev1/port0/line1") or a whole port ("Dev1/port0").
        /// </summary>
        public void CreateChannel(string lines, string nameToAssignToLines, ChannelLineGrouping lineGrouping)
        {
            StandInCard.CheckChannel(_type, lines);
            _task.DigitalLines.Add(lines);
        }
    }

    public class AIChannelCollection
    {
        private readonly Task _task;

        internal AIChannelCollection(Task task)
        {
            _task = task;
        }

        public void CreateVoltageChannel(string physicalChannelName, string nameToAssignChannel, AITerminalConfiguration terminalConfiguration, double minimumValue, double maximumValue, AIVoltageUnits units)
        {
            StandInCard.CheckChannel(PhysicalChannelTypes.AI, physicalChannelName);
            _task.AnalogChannels.Add(new AIChannel(physicalChannelName, minimumValue, maximumValue));
        }
    }

    internal class AIChannel
    {
        public AIChannel(string physicalName, double minimum, double maximum)
        {
            PhysicalName = physicalName;
            Minimum = minimum;
            Maximum = maximum;
        }

        public string PhysicalName { get; }

        public double Minimum { get; }

        public double Maximum { get; }

        public double Read(Dictionary<string, string> card)
        {
            string text;
            double volts = card.TryGetValue("ai/" + PhysicalName, out text) ? double.Parse(text, CultureInfo.InvariantCulture) : 0;
            return Math.Max(Minimum, Math.Min(Maximum, volts));
        }
    }

    public class DaqStream
    {
        internal DaqStream(Task task)
        {
            Task = task;
        }

        internal Task Task { get; }
    }

    public class DigitalSingleChannelWriter
    {
        private readonly DaqStream _stream;

        public DigitalSingleChannelWriter(DaqStream stream)
        {
            _stream = stream;
        }

        public void WriteSingleSamplePort(bool autoStart, uint value)
        {
            if (_stream.Task.DigitalLines.Count == 0)
            { throw new DaqException("The task has no digital output channel."); }
            StandInCard.WriteDigitalOutput(value);
        }

        public void WriteSingleSamplePort(bool autoStart, byte value)
        {
            WriteSingleSamplePort(autoStart, (uint)value);
        }
    }

    public class DigitalSingleChannelReader
    {
        private readonly DaqStream _stream;

        public DigitalSingleChannelReader(DaqStream stream)
        {
            _stream = stream;
        }

        public uint ReadSingleSamplePortUInt32()
        {
            if (_stream.Task.DigitalLines.Count == 0)
            { throw new DaqException("The task has no digital input channel."); }
            string text;
            return StandInCard.ReadPresent().TryGetValue("di", out text) ? StandInCard.ParseUInt(text) : 0;
        }
    }

    public class AnalogMultiChannelReader
    {
        private readonly DaqStream _stream;

        public AnalogMultiChannelReader(DaqStream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// One reading per analog channel of the task, in the order they were created.
        /// </summary>
        public double[] ReadSingleSample()
        {
            if (_stream.Task.AnalogChannels.Count == 0)
            { throw new DaqException("The task has no analog input channel."); }
            Dictionary<string, string> card = StandInCard.ReadPresent();
            return _stream.Task.AnalogChannels.Select(c => c.Read(card)).ToArray();
        }
    }

    public class AnalogSingleChannelReader
    {
        private readonly DaqStream _stream;

        public AnalogSingleChannelReader(DaqStream stream)
        {
            _stream = stream;
        }

        public double ReadSingleSample()
        {
            if (_stream.Task.AnalogChannels.Count != 1)
            { throw new DaqException("The task must have exactly one analog input channel."); }
            return _stream.Task.AnalogChannels[0].Read(StandInCard.ReadPresent());
        }
    }

    /// <summary>
    /// The card file (see the top of this file).
    /// </summary>
    internal static class StandInCard
    {
        private const string Device = "Dev1";
        private static readonly object FileLock = new object();

        private static string FilePath => Environment.GetEnvironmentVariable("CYTADOR_DAQ_FILE");

        public static string[] Channels(PhysicalChannelTypes type)
        {
            if (type == PhysicalChannelTypes.AI)
            { return Enumerable.Range(0, 16).Select(i => Device + "/ai" + i).ToArray(); }
            return Enumerable.Range(0, 2).SelectMany(port => Enumerable.Range(0, 8).Select(line => Device + "/port" + port + "/line" + line)).ToArray();
        }

        /// <summary>
        /// A channel is known when it is one of the card's channels or a port holding some of them.
        /// </summary>
        public static void CheckChannel(PhysicalChannelTypes type, string name)
        {
            ReadPresent();
            if (!Channels(type).Any(c => c == name || c.StartsWith(name + "/")))
            { throw new DaqException("Physical channel " + name + " does not exist on " + Device + "."); }
        }

        /// <summary>
        /// The file's keys and values, or null when there is no card.
        /// </summary>
        public static Dictionary<string, string> Read()
        {
            string path = FilePath;
            lock (FileLock)
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                { return null; }
                var values = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(path))
                {
                    int equals = line.IndexOf('=');
                    if (line.TrimStart().StartsWith("#") || equals < 0)
                    { continue; }
                    values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
                return values;
            }
        }

        public static Dictionary<string, string> ReadPresent()
        {
            Dictionary<string, string> values = Read();
            if (values == null)
            { throw new DaqException("Device " + Device + " is not present."); }
            return values;
        }

        public static uint ParseUInt(string text)
        {
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? uint.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                : uint.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Drops the file's "do=" line and adds one with this value.
        /// </summary>
        public static void WriteDigitalOutput(uint value)
        {
            lock (FileLock)
            {
                ReadPresent();
                string path = FilePath;
                List<string> lines = File.ReadAllLines(path).Where(l => !l.TrimStart().StartsWith("do=")).ToList();
                lines.Add("do=" + value.ToString(CultureInfo.InvariantCulture));
                File.WriteAllLines(path, lines);
            }
        }
    }
}
