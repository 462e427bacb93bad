using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CytaDor.Communication.DeviceUpdate.SpirocomDongle;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Devices;
using CytaDor.Forms;
using CytaDor.Forms.OptionsFormTabs.SpirocomTabs;
using Xunit;
using static CytaDor.Tests.SpirocomTests;

namespace CytaDor.Tests
{
    /// <summary>
    /// The dongle tab "SpirocomDongleUpdate" on the mock Spirocom dongle. The mock acks the bootloader mode
    /// change; the stand-in bootloader (stubs/SpirocomBootloaderStandIn.cs) is the port the dongle comes back as.
    /// </summary>
    public class SpirocomDongleUpdateTests
    {
        private static readonly string[] Firmware =
        {
            ":020000040000FA",
            ":10000000000102030405060708090A0B0C0D0E0F78",
            ":03002000010203D7",
            ":00000001FF",
        };

        [Fact]
        public void ValidHexIsFlashedThroughTheBootloaderPortAndTheDongleLeaves()
        {
            string folder = TestEnvironment.NewFolder("dongle-firmware");
            string upperCase = Path.Combine(folder, "dongle.HEX");
            string text = Path.Combine(folder, "dongle.txt");
            File.WriteAllLines(upperCase, Firmware);
            File.WriteAllLines(text, Firmware);

            string status = Update(Firmware, page =>
            {
                // only an existing file ending in ".hex" (case sensitive) may be sent
                var path = Field<TextBox>(page, "txtSoftwareUpdate");
                string hex = path.Text;
                foreach (string wrong in new[] { text, upperCase, Path.Combine(folder, "missing.hex") })
                {
                    path.Text = wrong;
                    Assert.False(Field<Button>(page, "btnUpdateSoftware").Enabled, wrong);
                }
                path.Text = hex;
            }, page => Click(page, "btnCancel_Click")); // a Cancel while nothing runs is not kept for the flash that follows
            Assert.Equal(OptionManager.GetOptionFormString("SpirocomDongleUpdateFirmwareSuccess"), status);
        }

        [Fact]
        public void RecordWithAWrongChecksumFailsTheUpdate()
        {
            string[] spoilt = Firmware.ToArray();
            spoilt[2] = ":03002000010203D8";
            Assert.Equal(OptionManager.GetOptionFormString("SpirocomDongleUpdateFirmwareFailed"), Update(spoilt, null, null));
        }

        /// <summary>
        /// A mock dongle joined as Debug › "Create mock Spirocom dongle" joins it, the hex file chosen and "Update
        /// Software" clicked; then the bootloader is plugged in and the scan of Tools › "Refresh dongles" finds it.
        /// Returns the status text once the dongle has left.
        /// </summary>
        private static string Update(string[] hexLines, Action<SpirocomDongleUpdate> chosen, Action<SpirocomDongleUpdate> inBootloaderMode)
        {
            string hex = Path.Combine(TestEnvironment.NewFolder("dongle-firmware"), "dongle.hex");
            File.WriteAllLines(hex, hexLines);
            string flashed = null;
            TestEnvironment.OnUiThread(() =>
            {
                var port = new SpirocomDongleMockSerialPort();
                port.Create(19200);
                port.Open("MockSpirocomDongle-" + LordaDexMockSerialPort.MockSerialPortIndex);
                var dongle = new SpirocomDongle(port);
                var handler = new SerialPortHandler();
                var page = new SpirocomDongleUpdate();
                try
                {
                    handler.AddNewUSBSerialDevice(dongle);
                    Assert.True(TestEnvironment.WaitFor(() => dongle.SupportsConfiguration));
                    var status = new RichTextBox();
                    page.Init(null, new OptionsFormInteraction { ProgressBar = new ProgressBar(), StatusBox = status });
                    page.SelectedDevice = dongle;
                    var update = Field<Button>(page, "btnUpdateSoftware");
                    Field<TextBox>(page, "txtSoftwareUpdate").Text = hex;
                    chosen?.Invoke(page);
                    Assert.True(update.Enabled);

                    Click(page, "btnUpdateSoftware_Click");
                    Assert.True(dongle.BootLoaderMode);
                    Assert.Equal(OptionManager.GetOptionFormString("UploadingSoftware"), status.Text);
                    // the mock's ack of ENTER_SOFTWARE_UPDATE_MODE is taken: no failure clears bootloader mode
                    TestEnvironment.Pump(1200);
                    Assert.True(dongle.BootLoaderMode, status.Text);
                    inBootloaderMode?.Invoke(page);

                    Stubs.SpirocomBootloaderStandIn.SwitchOn();
                    handler.Refresh();
                    Assert.True(TestEnvironment.WaitFor(() => !handler.AttachedUSBSerialDevices.Contains(dongle)), "the dongle stayed: " + status.Text);
                    flashed = status.Text;
                    Assert.False(dongle.BootLoaderMode);
                    Assert.False(UpdateSpirocomDongleSoftware.IsUpdating);
                }
                finally
                {
                    Stubs.SpirocomBootloaderStandIn.SwitchOff();
                    page.Dispose();
                    handler.Dispose();
                }
            });
            return flashed;
        }
    }
}
