/*
 * Tests of the NLight device over NLightMockSerialPort. They cover an SREC firmware upload through
 * NorbelorFileUploader, stopping an uploader that never loaded a file, and the reboot and turn-off
 * commands sent from the device tree. The upload test attaches the device to a SerialPortHandler
 * and waits until its configuration has been read, because the uploader is built from
 * ConfigurationAddress. Results arrive through the uploader's success and failure events and are
 * awaited by polling. The values the port received are read back through Devices.Get.
 */
using System;
using System.IO;
using System.Linq;
using CytaDor.Communication.DeviceUploadFile;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    public class NLightTests
    {
        [Fact]
        public void SrecUploadRunsToTheEndOnTheMockNLight()
        {
            var handler = new SerialPortHandler();
            var port = new NLightMockSerialPort();
            port.Create(19200);
            port.Open("MockNLight-" + LordaDexMockSerialPort.MockSerialPortIndex);
            var nlight = new NLight(port);
            handler.AddNewUSBSerialDevice(nlight);
            // The uploader is only made once ConfigurationRead is true and the device is no longer
            // busy.
            Assert.True(TestEnvironment.WaitFor(() => nlight.ConfigurationRead && !nlight.IsBusy));

            // Software 00.02.00 for hardware type 0B, as UpdateNLight loads it.
            string file = SrecFile.Write(TestEnvironment.NewFolder("nlight"), "NLight.srec", 0x0B, new byte[] { 0, 2, 0 },
                Enumerable.Range(0, 400).Select(i => (byte)i).ToArray());
            // The file written above holds 400 payload bytes, each i from 0 to 399 cast to byte,
            // so the values run from 0 to 255 and then wrap round from 0 to 143.
            var uploader = new NorbelorFileUploader(nlight, nlight.ConfigurationAddress);
            // When the file cannot be used, LoadFileToUpload returns false and its ErrorMessage
            // becomes the assertion text.
            Assert.True(uploader.LoadFileToUpload(file), uploader.ErrorMessage);

            string result = null;
            // Both handlers write the same variable, so whichever fires first ends the wait; the
            // failure prefix keeps a failure from matching the success text.
            uploader.UploadSuccess += (sender, text) => result = text;
            uploader.UploadFailure += (sender, text) => result = "failed: " + text;
            uploader.StartUpload();

            // The mock verifies for 10 s before it reports success.
            Assert.True(TestEnvironment.WaitFor(() => result != null, 40000));
            Assert.Equal("File upload complete", result);
            // What the unit was told: the file's size (the record lines as sent), the header's
            // hardware type and software version.
            long size = File.ReadAllLines(file).Sum(line => line.Length + Environment.NewLine.Length);
            // The size counts each line plus the platform newline. For example, a 20-character
            // line adds 22 where NewLine is "\r\n" and 21 where it is "\n".
            Assert.Equal((uint)size, Devices.Get<uint>(port, "uploadFileSize"));
            Assert.Equal(0x0B, Devices.Get<byte>(port, "uploadSrecHwType"));
            Assert.Equal(new byte[] { 0, 2, 0 }, Devices.Get<byte[]>(port, "uploadSrecSwVersion"));

            // The closing message is sent to the dongle before the handler is disposed.
            handler.SendGarraTixClosingToDongle();
            handler.Dispose();
        }

        [Fact]
        public void CancelWithNoFileLoadedStopsNothing()
        {
            // As UpdateNLight's Cancel stops an uploader whose file was refused, so it has no sender.
            var nlight = new NLight(new NLightMockSerialPort());
            var uploader = new NorbelorFileUploader(nlight, nlight.ConfigurationAddress);
            // The file does not exist, so loading fails. StopUpload must then return without
            // throwing and leave Uploading false.
            Assert.False(uploader.LoadFileToUpload(Path.Combine(TestEnvironment.NewFolder("nlight"), "missing.srec")));
            uploader.StopUpload();
            Assert.False(uploader.Uploading);
        }

        [Fact]
        public void ResetAndShutDownFromTheDeviceTreeAreAckedByTheMockNLight()
        {
            Devices.WithMainWindow(LogInHandler.Authorities.Update, main =>
            {
                // Each pass adds a fresh device, since a unit that has been rebooted or shut down
                // leaves the attached list.
                foreach (var handlerAndCommand in new[] {
                    Tuple.Create("RebootNLight", NorbelorProtocol.NorbelorCommandID.REBOOT),
                    Tuple.Create("ShutDownNLight", NorbelorProtocol.NorbelorCommandID.TURN_OFF) })
                {
                    var nlight = Devices.AddMock<NLight>(main, "createMockNLightToolStripMenuItem_Click");
                    var replies = Devices.RecordReplies(nlight);
                    var tree = Devices.SelectInTree(main, nlight);

                    // Calls the tree's handler by name with a null sender.
                    Devices.Invoke(tree, handlerAndCommand.Item1, null, EventArgs.Empty);
                    // Waits for an Ack whose command bytes equal the COMMANDS entry for this pass;
                    // the handler name labels a timeout.
                    Assert.True(TestEnvironment.WaitFor(() => replies.Any(r => r.MessageType == NorbelorProtocol.Ack
                        && r.Command.SequenceEqual(NorbelorProtocol.COMMANDS[handlerAndCommand.Item2]))), handlerAndCommand.Item1);
                    // The unit leaves the list; it comes back as a new Bluetooth connection.
                    Assert.DoesNotContain(nlight, main.PortHandler.AttachedUSBSerialDevices);
                }
            });
        }
    }
}
