using System;
using System.Windows.Forms;
using CytaDor.Forms;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// The Options window's "Console" tab (Developer) on a MockInCom behind the mock Spirocom dongle.
    /// </summary>
    public class ConsoleTests
    {
        [Fact]
        public void HexCommandReachesTheUnitAndItsAnswerIsShown()
        {
            // the log rules the program puts beside itself at start (Program.Main)
            NLog.Extensions.NLogHelper.DeactivateLog();
            SpirocomTests.OnMainWindowWithMockInCom((main, dongle, unit) =>
            {
                var console = SpirocomTests.Field<GarratixConsole>(main.ProductionOptionForm, "garratixConsoleControl");
                var output = SpirocomTests.Field<RichTextBox>(console, "txtOutput");
                SpirocomTests.Field<CheckBox>(console, "chkVerbose").Checked = true;

                // read the device name (00.06.01); the unit answers "defa" (64-65-66-61)
                SpirocomTests.Field<TextBox>(console, "txtCommands").Text = "0x00 06 1";
                SpirocomTests.Click(console, "btnSend_Click");

                // serial number (EUI) and sequence number 65530 go in front of the command
                Assert.Contains("[Info](message Sent from)" + BitConverter.ToString(unit.EUI.ToArray()) + "-FF-FA-00-06-01", output.Text);
                Assert.True(TestEnvironment.WaitFor(() => output.Text.Contains("-06-FF-00-06-01-64-65-66-61-00-")), output.Text);

                // the program's NLog messages come through the "console" target too
                NLog.LogManager.GetLogger("ConsoleTests").Info("logged through NLog");
                Assert.True(TestEnvironment.WaitFor(() => output.Text.Contains("[Info]logged through NLog")), output.Text);
            });
        }

        [Fact]
        public void CommandWithoutADeviceIsRefused()
        {
            TestEnvironment.OnUiThread(() =>
            {
                var console = new GarratixConsole();
                console.Init(null, null);
                try
                {
                    var output = SpirocomTests.Field<RichTextBox>(console, "txtOutput");
                    var commands = SpirocomTests.Field<TextBox>(console, "txtCommands");
                    commands.Text = "00 06 01";
                    SpirocomTests.Click(console, "btnSend_Click");
                    Assert.Equal("[error]please select a valid device\n", output.Text.Replace("\r", ""));
                    Assert.Equal("00 06 01", commands.Text);
                }
                finally
                {
                    console.Destroy();
                }
            });
        }
    }
}
