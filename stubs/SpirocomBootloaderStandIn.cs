// Stands in for the Spirocom dongle restarted into its bootloader (USB VID FFFE / PID 000A), a device that cannot be
// had here. Switched on by the environment variable CYTADOR_SPIROCOM_BOOTLOADER=1 (read when the program first uses
// this library; a test may call SpirocomBootloaderStandIn.SwitchOn() instead, and SwitchOff() to unplug it). The
// serial-port list (System.Management stand-in) then also shows the port "STANDIN-BOOT" as
// USB\VID_FFFE&PID_000A\STANDIN, and opening that port (RJCP.IO.Ports stand-in) connects to this bootloader.
// Each line the program writes is taken as an Intel HEX record (':', then hex: byte count, 2 address bytes, type,
// the data, checksum). The bootloader answers '0' when the record is well formed and its bytes add up to 0 (mod 256),
// '1' otherwise; a well-formed end-of-file record (type 01) and empty lines get no answer. Nothing is kept.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Stubs
{
    public static class SpirocomBootloaderStandIn
    {
        public const string PortName = "STANDIN-BOOT";
        private const string PnpDeviceId = @"USB\VID_FFFE&PID_000A\STANDIN";

        private static readonly object Lock = new object();
        private static Pipe _pipe;

        /// <summary>
        /// Runs when the program first uses this library.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void SwitchOnIfSet()
        {
            if (Environment.GetEnvironmentVariable("CYTADOR_SPIROCOM_BOOTLOADER") == "1")
            { SwitchOn(); }
        }

        /// <summary>
        /// Plugs the dongle in, in bootloader mode: lists its port and connects the port name to it.
        /// </summary>
        public static void SwitchOn()
        {
            Pipe.PlugIn(PortName, PnpDeviceId, Connect);
        }

        /// <summary>
        /// Unplugs it: its port leaves the list and an open port is closed.
        /// </summary>
        public static void SwitchOff()
        {
            lock (Lock)
            { Pipe.Unplug(PortName, _pipe); }
        }

        private static Stream Connect()
        {
            lock (Lock)
            {
                _pipe?.End();
                var line = new StringBuilder();
                _pipe = new Pipe(PortName, (pipe, buffer, offset, count) =>
                {
                    for (int i = offset; i < offset + count; i++)
                    {
                        if (buffer[i] != '\n')
                        {
                            line.Append((char)buffer[i]);
                            continue;
                        }
                        char? answer = Answer(line.ToString().TrimEnd('\r'));
                        line.Clear();
                        if (answer != null)
                        { pipe.Add(new[] { (byte)answer.Value }); }
                    }
                });
                return _pipe;
            }
        }

        /// <summary>
        /// '0' for a well-formed record, '1' for any other line; null for an end-of-file record or an empty line.
        /// </summary>
        private static char? Answer(string record)
        {
            if (record.Length == 0)
            { return null; }
            byte[] bytes = record[0] == ':' && record.Skip(1).All(Uri.IsHexDigit) ? TransceiverStandIn.ParseHex(record.Substring(1)) : null;
            bool wellFormed = bytes != null && bytes.Length >= 5 && bytes.Length == bytes[0] + 5 && bytes.Sum(b => b) % 256 == 0;
            if (wellFormed && bytes[3] == 1)
            { return null; }
            return wellFormed ? '0' : '1';
        }
    }
}
