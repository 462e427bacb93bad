/*
 * Drives the Spirocom dongle's country setting and a MockInCom unit's settings, reboot, firmware
 * upload, configuration loading and protocol polling, on a SpirocomDongleMockSerialPort dongle.
 * Each test hands a lambda to OnMockDongle, which uses a bare dongle, or to
 * OnMainWindowWithMockInCom, which makes the dongle through the main window's Debug handler. Both
 * helpers run the lambda on the UI thread and dispose the dongles afterwards. The lambdas reach
 * private controls and handlers through Field and Click, and read progress from a status box made
 * by NewInteraction or collected by StatusTexts. Field and Click are internal so that other test
 * classes can import them statically.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Devices;
using CytaDor.Forms;
using CytaDor.Forms.OptionsFormTabs;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// The Spirocom dongle and its units on the mock dongle (SpirocomDongleMockSerialPort) with a MockInCom.
    /// </summary>
    public class SpirocomTests
    {
        [Fact]
        public void DongleCountryIsReadAndSentBack()
        {
            // The dongle here is attached to no port handler or window, so the settings page talks
            // to it directly.
            OnMockDongle(dongle =>
            {
                var page = new SpirocomDongleSettings();
                var status = NewInteraction(page);
                page.SelectedDevice = dongle;
                var us = Field<RadioButton>(page, "rbtnCountryUS");
                var eu = Field<RadioButton>(page, "rbtnCountryEU");
                Assert.True(TestEnvironment.WaitFor(() => us.Checked), "the mock starts on US (0x25)");

                // Checking EU and calling the send handler directly does what choosing EU and
                // pressing the send button would do.
                eu.Checked = true;
                Click(page, "btnSendConfiguration_Click");
                Assert.True(TestEnvironment.WaitFor(() => status.Text == "Settings upload completed"), status.Text);

                // US is checked again before the read, so only the value read back from the dongle
                // can turn EU on.
                us.Checked = true;
                Click(page, "btnReadConfiguration_Click");
                Assert.True(TestEnvironment.WaitFor(() => eu.Checked), "EU is read back from the dongle");
                // After EU was sent, the dongle's configuration byte is expected to be 0x24, where
                // it started at 0x25.
                Assert.Equal(0x24, dongle.CurrentConfiguration);
            });
        }

        [Fact]
        public void UnitSettingIsSavedAndReadBack()
        {
            OnMockDongle(dongle =>
            {
                var unit = AddMockInCom(dongle);
                var page = new SpirocomSettings();
                var status = NewInteraction(page);
                page.SelectedDevice = unit;

                // Save and restart takes the unit off the dongle, so an empty device list shows
                // the save went through; the status text is passed as the failure message.
                Field<RadioButton>(page, "rbtnMuteMicEnable").Checked = true;
                Click(page, "btnSaveAndRestart_Click");
                Assert.True(TestEnvironment.WaitFor(() => dongle.ConnectedMiwiDevices.Count == 0), status.Text);
                Assert.Equal("Restarting device with changed settings", status.Text);

                // the unit comes back (as after its restart) with mute mic on, and "Get Settings" shows it
                dongle.CreateMockDevice((IMockDevice)unit);
                // AddMockInCom waited for 0xff on the fresh unit; 2 is what the test expects once
                // mute mic is enabled.
                Assert.True(TestEnvironment.WaitFor(() => unit.MuteMicSetting == 2), "mute mic read back: " + unit.MuteMicSetting);
                // The unit is selected again after it rejoined through CreateMockDevice, and Get
                // Settings must then check the enable button from the unit's value.
                page.SelectedDevice = unit;
                Click(page, "btnGetSettings_Click");
                Assert.True(TestEnvironment.WaitFor(() => status.Text == "Settings received"), status.Text);
                Assert.True(TestEnvironment.WaitFor(() => Field<RadioButton>(page, "rbtnMuteMicEnable").Checked));
            });
        }

        [Fact]
        public void SaveWithASettingNotChosenIsRefused()
        {
            OnMockDongle(dongle =>
            {
                var unit = AddMockInCom(dongle);
                var page = new SpirocomSettings();
                var status = NewInteraction(page);
                page.SelectedDevice = unit;

                // No radio button was checked on the fresh page, so the refusal text is set at
                // once; the pump then gives the unit 300 ms in which it must not leave the dongle.
                Click(page, "btnSaveAndRestart_Click");
                Assert.Equal("Choose an option for every setting", status.Text);
                TestEnvironment.Pump(300);
                Assert.Contains(unit, dongle.ConnectedMiwiDevices);
            });
        }

        [Fact]
        public void MockInComRebootsAndReappears()
        {
            OnMockDongle(dongle =>
            {
                var unit = (MockInCom)AddMockInCom(dongle);
                // MockReset takes the unit off the device list at once, which the next line checks
                // straight after the call; the unit must then rejoin within 8 seconds.
                unit.MockReset();
                Assert.Empty(dongle.ConnectedMiwiDevices);
                Assert.True(TestEnvironment.WaitFor(() => dongle.ConnectedMiwiDevices.Contains(unit), 8000));
            });
        }

        [Fact]
        public void FirmwareUploadCompletes()
        {
            string file = Path.Combine(TestEnvironment.NewFolder("firmware"), "incom.txt");
            // The file starts with the address line "@4400", and the data lines follow it.
            var text = new StringBuilder("@4400\n");
            for (int i = 0; i < 100; i++)
            {
                // Sixteen bytes go on each line, as i = 15, 31, 47 and so on end a line, so the
                // 100 bytes make six full lines and a last line of four.
                text.Append(i.ToString("X2")).Append(i % 16 == 15 ? "\n" : " ");
            }
            // A closing "q" line ends the file.
            File.WriteAllText(file, text.Append("\nq\n").ToString());

            OnMainWindowWithMockInCom((main, dongle, unit) =>
            {
                // The update page is a private field of the Options form; SetDevice in
                // OnMainWindowWithMockInCom has already pointed that form at the unit.
                var page = Field<UpdateSpirocom>(main.ProductionOptionForm, "updateSpirocomControl");
                // The texts are collected before the click, so a status shown and quickly
                // overwritten is still found by the waits below.
                var statusTexts = StatusTexts(main);
                Field<TextBox>(page, "txtSoftwareUpdate").Text = file;
                Click(page, "btn_update_software_Click");
                Assert.True(TestEnvironment.WaitFor(() => statusTexts.Contains("Software upload complete")), string.Join(" / ", statusTexts));
                // the handler's last step, after it has taken the unit away, before the dongle is disposed
                Assert.True(TestEnvironment.WaitFor(() => dongle.IsPolling), "the dongle does not poll again");
                // 100 bytes are 4 packets of 32 bytes plus the end packet
                Assert.Contains("Packages remaining: 5", statusTexts);
            });
        }

        [Fact]
        public void WrongFirmwareFileIsRefused()
        {
            // data bytes before any "@address" line
            string file = Path.Combine(TestEnvironment.NewFolder("firmware"), "wrong.txt");
            // The data line comes before any "@address" line, so the file has no address for its
            // bytes.
            File.WriteAllText(file, "12 34 56\nq\n");

            OnMainWindowWithMockInCom((main, dongle, unit) =>
            {
                var page = Field<UpdateSpirocom>(main.ProductionOptionForm, "updateSpirocomControl");
                var statusTexts = StatusTexts(main);
                Field<TextBox>(page, "txtSoftwareUpdate").Text = file;
                Click(page, "btn_update_software_Click");
                // The pump gives any delayed step half a second; a refused file must leave no
                // status text, must not put the unit in update mode (its private _updateMode) and
                // must leave it on the dongle.
                TestEnvironment.Pump(500);
                Assert.Empty(statusTexts);
                Assert.False(Field<bool>(unit, "_updateMode"));
                Assert.Contains(unit, dongle.ConnectedMiwiDevices);
            });
        }

        [Fact]
        public void ConfigurationFileIsLoaded()
        {
            // as "Generate Configuration" writes it: mute mic on (05.01.00.02), then save (03.00.00.00)
            string file = Path.Combine(TestEnvironment.NewFolder("configuration"), "settings.inmsp");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<LordaDexSettingsFile>\r\n" +
                "  <Message>05010002</Message>\r\n  <Message>03000000</Message>\r\n</LordaDexSettingsFile>");

            OnMainWindowWithMockInCom((main, dongle, unit) =>
            {
                var page = Field<UpdateSpirocom>(main.ProductionOptionForm, "updateSpirocomControl");
                var statusTexts = StatusTexts(main);
                Field<TextBox>(page, "txtConfiguration").Text = file;
                Click(page, "btnLoadConfiguration_Click");
                // Success is searched for in all collected texts and not in the box itself,
                // because later status texts can replace it before the wait looks.
                Assert.True(TestEnvironment.WaitFor(() => statusTexts.Contains("Configuration loaded successfully")), string.Join(" / ", statusTexts));
                // the handler's last step, after it has taken the unit away: the dongle polls again
                Assert.True(TestEnvironment.WaitFor(() => dongle.IsPolling), "the dongle does not poll again");

                // the unit comes back (as after its restart) with mute mic on
                dongle.CreateMockDevice(unit);
                Assert.True(TestEnvironment.WaitFor(() => unit.MuteMicSetting == 2), "mute mic read back: " + unit.MuteMicSetting);
            });
        }

        [Fact]
        public void ConfigurationFileWithoutLineBreaksIsLoadedWhole()
        {
            // mute mic on (05.01.00.02), then save (03.00.00.00), with the Message elements back to back
            string file = Path.Combine(TestEnvironment.NewFolder("configuration"), "packed.inmsp");
            // The same two messages with no whitespace between the elements; mute mic must still
            // read back as 2 afterwards.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><LordaDexSettingsFile>" +
                "<Message>05010002</Message><Message>03000000</Message></LordaDexSettingsFile>");

            OnMainWindowWithMockInCom((main, dongle, unit) =>
            {
                var page = Field<UpdateSpirocom>(main.ProductionOptionForm, "updateSpirocomControl");
                var statusTexts = StatusTexts(main);
                Field<TextBox>(page, "txtConfiguration").Text = file;
                Click(page, "btnLoadConfiguration_Click");
                Assert.True(TestEnvironment.WaitFor(() => statusTexts.Contains("Configuration loaded successfully")), string.Join(" / ", statusTexts));
                Assert.True(TestEnvironment.WaitFor(() => dongle.IsPolling), "the dongle does not poll again");

                dongle.CreateMockDevice(unit);
                Assert.True(TestEnvironment.WaitFor(() => unit.MuteMicSetting == 2), "mute mic read back: " + unit.MuteMicSetting);
            });
        }

        [Fact]
        public void ProtocolChoiceChangesWhatTheDonglePolls()
        {
            OnMainWindowWithMockInCom((main, dongle, unit) =>
            {
                var tree = Field<MiWiDeviceListForm>(main, "MiWiDeviceListTreeForm");
                // The dongle's _serialport is cast to LordaDexMockSerialPort to hook
                // MiwiMessageSent, which hands over each outgoing message.
                var port = (LordaDexMockSerialPort)dongle._serialport;
                var sent = new List<byte[]>();
                // Every access to sent takes its lock, as the event handler and the waits below
                // can touch the list at the same time.
                port.MiwiMessageSent += (s, m) => { lock (sent) sent.Add(m); };
                // Both predicates skip a message's first two bytes: the text poll reads bytes 2 to
                // 6 as ASCII, and the byte poll reads bytes 2 to 10 as eight zeros followed by 1.
                Func<byte[], bool> textPoll = m => Encoding.ASCII.GetString(m, 2, 5) == "SwRev";
                Func<byte[], bool> bytePoll = m => m.Skip(2).Take(9).SequenceEqual(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 1 });

                Click(tree, "SetSpirocomDongleToStringProtocolClick");
                Assert.True(TestEnvironment.WaitFor(() => { lock (sent) return sent.Any(textPoll); }, 9000), "string protocol polls with SwRev");

                Click(tree, "SetSpirocomDongleToByteProtocolClick");
                // Clearing after the switch drops the polls sent before it, so the final check
                // only looks at traffic since the byte protocol was chosen.
                lock (sent) sent.Clear();
                Assert.True(TestEnvironment.WaitFor(() => { lock (sent) return sent.Any(bytePoll); }, 9000), "byte protocol polls with 00.00.01");
                lock (sent) Assert.DoesNotContain(sent, m => textPoll(m));
            });
        }

        // ---- helpers ----

        internal static T Field<T>(object o, string name)
        {
            // A private field declared on a base class is not returned by GetField on the derived
            // type, so each base type is searched until the field is found.
            for (var type = o.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                    return (T)field.GetValue(o);
            }
            // A name found on no type in the chain throws, so a misspelled control name fails the
            // test at once.
            throw new MissingFieldException(o.GetType().Name, name);
        }

        internal static void Click(object o, string handler)
        {
            // Only non-public instance methods are found; the handler gets a null sender and
            // EventArgs.Empty, so it must not rely on the sender.
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        private static RichTextBox NewInteraction(IGarratixUserControl page)
        {
            var status = new RichTextBox();
            // Init gets null for its first argument; the returned box is where the page writes its
            // status for the test to read.
            page.Init(null, new OptionsFormInteraction { ProgressBar = new ProgressBar(), StatusBox = status });
            return status;
        }

        /// <summary>A mock Spirocom dongle as Debug › "Create mock Spirocom dongle" makes it, with its info read.</summary>
        private static void OnMockDongle(Action<SpirocomDongle> drive)
        {
            TestEnvironment.OnUiThread(() =>
            {
                // The port is made and opened as the Debug menu's mock dongle is, with 19200
                // passed to Create and a name built from MockSerialPortIndex.
                var port = new SpirocomDongleMockSerialPort();
                port.Create(19200);
                port.Open("MockSpirocomDongle-" + LordaDexMockSerialPort.MockSerialPortIndex);
                var dongle = new SpirocomDongle(port);
                // The dongle info is requested explicitly, as no port handler does it here;
                // SupportsConfiguration turning true marks the info as read.
                dongle.GetDongleInfo();
                Assert.True(TestEnvironment.WaitFor(() => dongle.SupportsConfiguration));
                // The dongle is disposed even when the test's assertions throw.
                try { drive(dongle); }
                finally { dongle.Dispose(); }
            });
        }

        /// <summary>Right-click › "Add MockInCom"; waits until the unit's info is read.</summary>
        private static SpiroUnit AddMockInCom(SpirocomDongle dongle)
        {
            // Single requires that exactly one device is connected right after the unit is
            // created, and it throws otherwise.
            dongle.CreateMockDevice(MiwiDeviceTypes.InCom);
            var unit = (SpiroUnit)dongle.ConnectedMiwiDevices.Single();
            // The wait ends only when the version, the name and the 0xff mute mic value have all
            // arrived.
            Assert.True(TestEnvironment.WaitFor(() => unit.SoftwareVersion != null && unit.DeviceName != null && unit.MuteMicSetting == 0xff));
            return unit;
        }

        /// <summary>
        /// The main window with a Developer logged in, a mock Spirocom dongle made through the Debug menu and a
        /// MockInCom on it, selected in the Options window.
        /// </summary>
        internal static void OnMainWindowWithMockInCom(Action<BacMiMDIParent, SpirocomDongle, MockInCom> drive)
        {
            // The user and authorities are set before the window is built, so its menus and
            // Options form match a Developer with Update and FactoryServices, combined bitwise.
            GarraTixSettings.Default.UserCurrentyLogedIn = "spirocom-test";
            GarraTixSettings.Default.UserAuthority = (uint)(LogInHandler.Authorities.Developer | LogInHandler.Authorities.Update | LogInHandler.Authorities.FactoryServices);
            // The production test is kept from opening at start, so it does not cover the window
            // under test.
            GarraTixSettings.Default.ShowProductionTestAtStartup = false;
            TestEnvironment.OnUiThread(() =>
            {
                var main = new BacMiMDIParent();
                main.Show();
                try
                {
                    Click(main, "createMockSpirocomDongleToolStripMenuItem_Click");
                    // Single throws unless the Debug handler attached exactly one Spirocom dongle.
                    var dongle = main.PortHandler.AttachedUSBSerialDevices.OfType<SpirocomDongle>().Single();
                    Assert.True(TestEnvironment.WaitFor(() => dongle.SupportsConfiguration));
                    var unit = (MockInCom)AddMockInCom(dongle);
                    main.ProductionOptionForm.SetDevice(unit);
                    drive(main, dongle, unit);
                }
                finally
                {
                    // The list is copied first, so the loop does not walk the live collection
                    // while its dongles are disposed; disposing comes before closing the window.
                    foreach (var dongle in main.PortHandler.AttachedUSBSerialDevices.ToList())
                    {
                        dongle.Dispose();
                    }
                    main.Close();
                    TestEnvironment.Pump(100);
                }
            });
        }

        /// <summary>Every text the Options window's status box shows from now on.</summary>
        internal static List<string> StatusTexts(BacMiMDIParent main)
        {
            var texts = new List<string>();
            var status = Field<RichTextBox>(main.ProductionOptionForm, "configSettingsStatusTxtBox");
            // Only non-empty texts are kept, so clearing the box adds nothing; each change is
            // appended, repeats included, for as long as the box lives.
            status.TextChanged += (s, e) => { if (status.Text != "") texts.Add(status.Text); };
            return texts;
        }
    }
}
