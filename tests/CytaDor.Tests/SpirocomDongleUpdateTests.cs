using System;
using System.IO;
using System.Linq;
using System.Threading;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using System.Reflection;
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
    /// J35: the dongle tab "SpirocomDongleUpdate" on the mock Spirocom dongle. The mock acks the
    /// bootloader mode change, but no bootloader port appears, so the flash itself can't run here.
    /// </summary>
    public class SpirocomDongleUpdateTests
    {
        [Fact]
        public void ValidHexPutsTheDongleInBootloaderModeAndCancelLeavesNothingRunning()
        {
            string folder = TestEnvironment.NewFolder("dongle-firmware");
            string hex = Path.Combine(folder, "dongle.hex");
            string upperCase = Path.Combine(folder, "dongle.HEX");
            string text = Path.Combine(folder, "dongle.txt");
            foreach (string file in new[] { hex, upperCase, text })
            {
                File.WriteAllText(file, ":00000001FF\n");
            }

            TestEnvironment.OnUiThread(() =>
            {
                var port = new SpirocomDongleMockSerialPort();
                port.Create(19200);
                port.Open("MockSpirocomDongle-" + LordaDexMockSerialPort.MockSerialPortIndex);
                var dongle = new SpirocomDongle(port);
                try
                {
                    dongle.GetDongleInfo();
                    Assert.True(TestEnvironment.WaitFor(() => dongle.SupportsConfiguration));
                    var page = new SpirocomDongleUpdate();
                    var status = new RichTextBox();
                    page.Init(null, new OptionsFormInteraction { ProgressBar = new ProgressBar(), StatusBox = status });
                    page.SelectedDevice = dongle;
                    var path = Field<TextBox>(page, "txtSoftwareUpdate");
                    var update = Field<Button>(page, "btnUpdateSoftware");
                    var cancel = Field<Button>(page, "btnCancel");

                    // only an existing file ending in ".hex" (case sensitive) may be sent
                    foreach (string wrong in new[] { text, upperCase, Path.Combine(folder, "missing.hex") })
                    {
                        path.Text = wrong;
                        Assert.False(update.Enabled, wrong);
                    }
                    path.Text = hex;
                    Assert.True(update.Enabled);

                    int modeReplies = 0;
                    var enterUpdateMode = NorbelorProtocolForSpirocom.COMMANDS[NorbelorProtocolForSpirocom.SpirocomDongleCommandID.ENTER_SOFTWARE_UPDATE_MODE];
                    dongle.MessageReceived += (s, m) =>
                    {
                        if ((m as NorbelorMessage)?.Command.SequenceEqual(enterUpdateMode) == true)
                            Interlocked.Increment(ref modeReplies);
                    };
                    Click(page, "btnUpdateSoftware_Click");
                    Assert.True(dongle.BootLoaderMode);
                    Assert.Equal(OptionManager.GetOptionFormString("UploadingSoftware"), status.Text);
                    Assert.True(cancel.Enabled);
                    Assert.False(update.Enabled);
                    // the mock's ack of ENTER_SOFTWARE_UPDATE_MODE is taken: no resend (every 500 ms) is
                    // answered again, no failure clears bootloader mode, and the dongle stays unpolled
                    Assert.True(TestEnvironment.WaitFor(() => modeReplies > 0));
                    TestEnvironment.Pump(1200);
                    Assert.Equal(1, modeReplies);
                    Assert.True(dongle.BootLoaderMode, status.Text);
                    Assert.False(dongle.IsPolling);

                    // no bootloader port came, so no flash runs and Cancel has nothing to stop
                    Click(page, "btnCancel_Click");
                    Assert.False(UpdateSpirocomDongleSoftware.IsUpdating);
                    Assert.False((bool)typeof(UpdateSpirocomDongleSoftware).GetField("_updateCancel", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
                    page.Dispose();
                }
                finally
                {
                    dongle.Dispose();
                }
            });
        }
    }
}
