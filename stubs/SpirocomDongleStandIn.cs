// Stands in for the Spirocom dongle (USB VID 0451 / PID 16A6) with one old Spirocom "1a" unit on its radio, devices
// that cannot be had here. Switched on by the environment variable CYTADOR_SPIROCOM_DONGLE=1 (read when the program
// first uses this library; a test may call SpirocomDongleStandIn.SwitchOn() instead, and SwitchOff() to unplug it).
// The serial-port list (System.Management stand-in) then also shows the port "STANDIN-SPIRO" as
// USB\VID_0451&PID_16A6\STANDIN, and opening that port (RJCP.IO.Ports stand-in) connects to this dongle.
// Each write of the program is taken as one frame:
//   24 bytes: a dongle message (type, sequence, command size, payload size low byte first, command, payload, 0xFF
//             up to 22 bytes, CRC-16 high byte first). GET_SETTINGS (07 01) is answered with the country byte,
//             SET_SETTINGS (07 00) keeps the payload's third byte as the country and answers the payload,
//             GET_INFO_SWREVISION (00 01 01) answers DongleVersion; each answer has the type 06, the request's
//             sequence number and command. Nothing else is answered.
//   36 bytes: radio traffic for the unit (it stays silent while switched off, see SwitchUnit). The unit speaks only
//             the string protocol: to FF EE "SwRev" / "RadioNr" / "ProdId" it answers "SwRev: <UnitVersion>\0",
//             "RadioNr: <4 bytes>", "ProdId: <4 bytes>"; any other FF EE frame (the byte protocol) gets nothing.
//             Other frames with a right CRC are firmware packets (sequence number high byte first): it acks with 36
//             bytes of 06 the packet it expects next (0, 1, 2, ..., then the end packet FFFF, after which it expects
//             0 again) and answers nothing to any other packet.
// Nothing is stored on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Stubs
{
    public static class SpirocomDongleStandIn
    {
        public const string PortName = "STANDIN-SPIRO";
        private const string PnpDeviceId = @"USB\VID_0451&PID_16A6\STANDIN";
        private const string DongleVersion = "02.01.00";
        private const string UnitVersion = "1.4.0";
        private static readonly byte[] UnitRadioNumber = { 0x00, 0x00, 0x30, 0x39 };
        private static readonly byte[] UnitProductionId = { 0x00, 0x01, 0xE2, 0x40 };

        private static readonly object Lock = new object();
        private static Pipe _pipe;
        private static byte _country = 0x24;
        private static bool _unitOn = true;
        private static int _expectedPacket;

        /// <summary>
        /// Runs when the program first uses this library.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void SwitchOnIfSet()
        {
            if (Environment.GetEnvironmentVariable("CYTADOR_SPIROCOM_DONGLE") == "1")
            { SwitchOn(); }
        }

        /// <summary>
        /// Plugs the dongle in: lists its port and connects the port name to it.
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

        /// <summary>
        /// Switches the unit off (it answers nothing) or on; either way it starts a firmware update from packet 0.
        /// </summary>
        public static void SwitchUnit(bool on)
        {
            lock (Lock)
            {
                _unitOn = on;
                _expectedPacket = 0;
            }
        }

        private static Stream Connect()
        {
            lock (Lock)
            {
                _pipe?.End();
                _pipe = new Pipe(PortName, (pipe, buffer, offset, count) =>
                {
                    byte[] frame = buffer.Skip(offset).Take(count).ToArray();
                    byte[] answer;
                    lock (Lock)
                    { answer = frame.Length == 24 ? AnswerDongle(frame) : frame.Length == 36 && _unitOn ? AnswerUnit(frame) : null; }
                    if (answer != null)
                    { pipe.Add(answer); }
                });
                return _pipe;
            }
        }

        private static byte[] AnswerDongle(byte[] frame)
        {
            if (!CrcIsRight(frame))
            { return null; }
            byte[] command = frame.Skip(5).Take(frame[2]).ToArray();
            byte[] payload = frame.Skip(5 + frame[2]).Take(frame[3] | frame[4] << 8).ToArray();
            byte[] answer;
            if (command.SequenceEqual(new byte[] { 0x07, 0x01 }))
            { answer = new[] { _country }; }
            else if (command.SequenceEqual(new byte[] { 0x07, 0x00 }) && payload.Length >= 3)
            {
                _country = payload[2];
                answer = payload;
            }
            else if (command.SequenceEqual(new byte[] { 0x00, 0x01, 0x01 }))
            { answer = Encoding.ASCII.GetBytes(DongleVersion); }
            else
            { return null; }

            var message = new List<byte> { 0x06, frame[1], (byte)command.Length, (byte)answer.Length, (byte)(answer.Length >> 8) };
            message.AddRange(command);
            message.AddRange(answer);
            while (message.Count < 22)
            { message.Add(0xFF); }
            return WithCrc(message);
        }

        private static byte[] AnswerUnit(byte[] frame)
        {
            if (!CrcIsRight(frame))
            { return null; }
            if (frame[0] == 0xFF && frame[1] == 0xEE)
            {
                string query = Encoding.ASCII.GetString(frame.Skip(2).Take(32).TakeWhile(b => b != 0xFF).ToArray());
                switch (query)
                {
                    case "SwRev":
                        return Encoding.ASCII.GetBytes("SwRev: " + UnitVersion + "\0");
                    case "RadioNr":
                        return Encoding.ASCII.GetBytes("RadioNr: ").Concat(UnitRadioNumber).ToArray();
                    case "ProdId":
                        return Encoding.ASCII.GetBytes("ProdId: ").Concat(UnitProductionId).ToArray();
                    default:
                        return null;
                }
            }

            int packet = frame[0] << 8 | frame[1];
            if (packet == 0xFFFF && _expectedPacket > 0)
            { _expectedPacket = 0; }
            else if (packet == _expectedPacket && packet != 0xFFFF)
            { _expectedPacket++; }
            else
            { return null; }
            return Enumerable.Repeat((byte)0x06, 36).ToArray();
        }

        /// <summary>
        /// The last two bytes are the CRC-16 (reflected polynomial 0x8408, start 0xFFFF) of the others, high byte first.
        /// </summary>
        private static bool CrcIsRight(byte[] frame)
        {
            return WithCrc(frame.Take(frame.Length - 2)).SequenceEqual(frame);
        }

        private static byte[] WithCrc(IEnumerable<byte> data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                { crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0x8408) : (ushort)(crc >> 1); }
            }
            return data.Concat(new[] { (byte)(crc >> 8), (byte)crc }).ToArray();
        }
    }
}
