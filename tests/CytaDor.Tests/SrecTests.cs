using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CytaDor.Communication.DeviceUpdate;
using CytaDor.Communication.DeviceUploadFile;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities.Communication.Srec;
using Xunit;

namespace CytaDor.Tests
{
    public class SrecTests
    {
        [Fact]
        public void SoftwareFileIsReadIntoTheEcbUpdateMessages()
        {
            // Image "123456789" at 0x1000; header version 1, hardware type 05, hardware minor 02,
            // software 01.0B.03 (major.minor.development).
            string file = SrecFile.Write(TestEnvironment.NewFolder("srec"), "good.srec", 0x05,
                new byte[] { 0x03, 0x0B, 0x01 }, Encoding.ASCII.GetBytes("123456789"), hardwareMinor: 0x02);
            var parser = new SrecHexParser();
            parser.LoadFile(file);
            Assert.True(parser.CorrectFile);

            // As EcbUpdater reads a software file.
            var parsed = new SrecSoftwareParsedData(file, Ecb.ConfigurationAddress);
            Assert.True(parsed.FillMemoryList(parser));
            Assert.Equal("01.11.03", parsed.VersionInXML);
            List<NorbelorMessage> messages = parsed.CreateMessagesList(new Ecb(new ECBMockSerialPort())).Cast<NorbelorMessage>().ToList();

            Assert.Equal(12, messages.Count);
            Assert.Equal(new byte[] { 0x05 }, messages[1].Payload);
            Assert.Equal(new byte[] { 0x00, 0x02, 0x00 }, messages[2].Payload);
            Assert.Equal(new byte[] { 0x03, 0x0B, 0x01 }, messages[3].Payload);
            Assert.Equal(new byte[] { 0x01, 0x00 }, messages[4].Payload);                // one data packet
            Assert.Equal(new byte[] { 0x09, 0x00, 0x00, 0x00 }, messages[5].Payload);    // download length, little endian
            Assert.Equal(new byte[] { 0x91, 0x6F }, messages[6].Payload);                // CRC-16/MCRF4XX("123456789") = 0x6F91
            // Packet number, address 0x1000 (both little endian), then the image.
            Assert.Equal(new byte[] { 0x00, 0x00, 0x00, 0x10, 0x00, 0x00 }.Concat(Encoding.ASCII.GetBytes("123456789")), messages[8].Payload);
        }

        [Fact]
        public void EcbUpdateMessagesMadeTwiceFromOneFileAreTheSame()
        {
            // An image of several data packets, so the address moves on from packet to packet.
            string file = SrecFile.Write(TestEnvironment.NewFolder("srec"), "twice.srec", 0x05,
                new byte[] { 0x03, 0x0B, 0x01 }, Enumerable.Range(0, 200).Select(i => (byte)i).ToArray());
            var parser = new SrecHexParser();
            parser.LoadFile(file);
            var parsed = new SrecSoftwareParsedData(file, Ecb.ConfigurationAddress);
            Assert.True(parsed.FillMemoryList(parser));
            var ecb = new Ecb(new ECBMockSerialPort());
            var first = parsed.CreateMessagesList(ecb).Cast<NorbelorMessage>().Select(m => m.Payload).ToList();
            var second = parsed.CreateMessagesList(ecb).Cast<NorbelorMessage>().Select(m => m.Payload).ToList();

            // The first data packet of the second list is again written at 0x1000.
            Assert.Equal(new byte[] { 0x00, 0x00, 0x00, 0x10, 0x00, 0x00 }, second[8].Take(6));
            Assert.Equal(first, second);
        }

        [Theory]
        [InlineData("S1231000000102030405060708090A0B0C0D0E0F101112131415161718191A1B1C1D1E1FDD")]   // checksum off by one
        [InlineData("S1221000000102030405060708090A0B0C0D0E0F101112131415161718191A1B1C1D1E1FDC")]   // byte count one short
        public void BrokenRecordIsRefusedByTheNLightUploader(string brokenRecord)
        {
            string folder = TestEnvironment.NewFolder("srec");
            string file = SrecFile.Write(folder, "broken.srec", 0x0B, new byte[] { 0, 1, 0 }, new byte[32]);
            var lines = File.ReadAllLines(file).ToList();
            lines.Insert(1, brokenRecord);
            File.WriteAllLines(file, lines);

            var nlight = new NLight(new NLightMockSerialPort());
            var uploader = new NorbelorFileUploader(nlight, nlight.ConfigurationAddress);
            Assert.False(uploader.LoadFileToUpload(file));
            Assert.Equal("Error parsing the srec file " + file, uploader.ErrorMessage);
        }
    }

    /// <summary>
    /// Writes Motorola S-record files as the devices' software files are laid out: a header, the
    /// image from 0x1000, the configuration record at 0x300000 and the end record.
    /// </summary>
    internal static class SrecFile
    {
        public static string Write(string folder, string name, byte hardwareType, byte[] versionDevMinorMajor, byte[] image,
            byte hardwareMinor = 0, bool configurationRecord = true)
        {
            var lines = new List<string> { Record(0, 0, Encoding.ASCII.GetBytes(name)) };
            for (int offset = 0; offset < image.Length; offset += 32)
            {
                lines.Add(Record(1, 0x1000 + offset, image.Skip(offset).Take(32).ToArray()));
            }
            if (configurationRecord)
            {
                lines.Add(Record(2, 0x300000, new byte[] { 0x01, hardwareType, hardwareMinor }.Concat(versionDevMinorMajor).ToArray()));
            }
            lines.Add(Record(9, 0x1000, new byte[0]));
            string path = Path.Combine(folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// "S", type, byte count, big-endian address, data, and the ones' complement of the low
        /// byte of the sum as checksum.
        /// </summary>
        public static string Record(int type, int address, byte[] data)
        {
            int addressLength = type == 2 || type == 8 ? 3 : type == 3 || type == 7 ? 4 : 2;
            var bytes = new List<byte> { (byte)(addressLength + data.Length + 1) };
            for (int i = addressLength - 1; i >= 0; i--)
            {
                bytes.Add((byte)(address >> (8 * i)));
            }
            bytes.AddRange(data);
            bytes.Add((byte)~bytes.Sum(b => b));
            return "S" + type + string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
