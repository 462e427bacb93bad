/*
 * Drives the program's main window through its own controls and through reflection, to check BAC
 * and HUD jobs end to end: settings saved to a unit and read back, clock, language, flash,
 * calibration, sounders, configuration files, log downloads, MAC addresses and firmware.
 * StandInWindow is one shared fixture. It switches on Stubs.TransceiverStandIn, makes the main
 * window on the UI thread, waits for both units to join, and takes it all down again in Dispose.
 * The tests reach controls only through Ui, which marshals onto the UI thread with Control.Invoke,
 * and through Field, which reads fields by name. Most read-back tests follow one order: edit,
 * save, clear the model, wait for the view to follow, reset the changed flags, request the values
 * from the unit, then compare. A UI timer answers queued modal dialogs in order and records and
 * closes message boxes, while WaitFor and WaitForStatus poll for results and rethrow the first
 * UI-thread exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CytaDor.Devices;
using CytaDor.Forms;
using CytaDor.Utilities;
using Xunit;

namespace CytaDor.Tests
{
    /// <summary>
    /// The BAC and HUD jobs from the Options window, over the stand-in transceiver: its BAC and HUD
    /// join the device tree under the dongle, and each job runs from its tab's own buttons.
    /// </summary>
    public class BacTests : IClassFixture<StandInWindow>
    {
        /// <summary>
        /// Shared by every test in the class. xUnit builds the fixture once for the class and
        /// disposes it after the last test, so the window, the units and their stored values carry
        /// over from one test to the next.
        /// </summary>
        private readonly StandInWindow _window;

        public BacTests(StandInWindow window)
        {
            _window = window;
            // Runs before each test, because xUnit makes a new instance of the class per test.
            // Every test therefore starts with user bac-tests and authority 255 in the settings.
            _window.LogIn();
        }

        [Fact]
        public void BacAndHudAppearUnderTheTransceiver()
        {
            // For each top-level node of the device tree, builds an array whose first entry is the
            // type name of the node's tag and whose other entries are the type names of its
            // children's tags.
            string[][] tree = _window.Ui(() => _window.Main.MiWiDeviceListTreeForm.MiWiDeviceTree.Nodes.Cast<TreeNode>()
                .Select(n => new[] { n.Tag.GetType().Name }.Concat(n.Nodes.Cast<TreeNode>().Select(c => c.Tag.GetType().Name)).ToArray()).ToArray());
            // At least one of those arrays must start with the transceiver type and also hold both
            // unit type names.
            Assert.Contains(tree, n => n[0] == "ISTransiever" && n.Contains("Bac") && n.Contains("Hud"));
        }

        /// <summary>
        /// Writes the factory values from the tab to the BAC, clears them in the model, reads them
        /// back from the unit, then checks both the model and the controls.
        /// </summary>
        [Fact]
        public void FactorySettingsAreSavedAndReadBack()
        {
            Bac bac = _window.Select<Bac>();
            // ShowTab selects the tab page by its field name and returns the user control held in
            // the options form's field of that name.
            var tab = _window.ShowTab<Control>("FactorySettingsTab", "CtrlBacFactorySettings");
            // Control properties are only set inside Ui, because WinForms controls must be touched
            // on the thread that created them.
            _window.Ui(() =>
            {
                StandInWindow.Field<NumericUpDown>(tab, "nudBacId").Value = 4711;
                StandInWindow.Field<NumericUpDown>(tab, "nudPassSensitivity").Value = 7;
                StandInWindow.Field<RadioButton>(tab, "rbtnS8").Checked = true;
                StandInWindow.Field<RadioButton>(tab, "rbtn300Bar").Checked = true;
                StandInWindow.Field<CheckBox>(tab, "chkLanguageEnabled").Checked = false;
            });
            // Click waits until the button is enabled and visible. WaitForStatus then blocks until
            // the unit is idle and the status box has turned green or red, so comparing the text
            // tells a successful upload from a failed one.
            _window.Click(tab, "btnSaveFactorySettings");
            Assert.Equal(Text("FactorySettingsUploadCompleted"), _window.WaitForStatus(bac));

            // Only the unit still has the values once the model is cleared.
            _window.Ui(() => { bac.SerialNumber = 0; bac.PassSensitivity = 0; bac.HardwareType = BAC_HW_ID.S7; bac.MaxPressure = 200; });
            // Waiting for the control to show 0 proves that the model change reached the tab.
            // Without it, the read-back assertions could pass on values the tab still showed from
            // the save.
            Assert.True(_window.WaitFor(() => StandInWindow.Field<NumericUpDown>(tab, "nudPassSensitivity").Value == 0));
            // Marks the cleared values as unchanged, so the tab holds no pending edits when the
            // unit's settings are requested.
            _window.Ui(() => bac.ResetSettingChanged());
            _window.Click(tab, "btnGetFactorySettings");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(bac));
            _window.Ui(() =>
            {
                // nudBacId feeds the model's SerialNumber, so the 4711 set in the control before
                // the save comes back from the unit as that serial number.
                Assert.Equal(4711u, bac.SerialNumber);
                Assert.Equal(7, StandInWindow.Field<NumericUpDown>(tab, "nudPassSensitivity").Value);
                Assert.True(StandInWindow.Field<RadioButton>(tab, "rbtnS8").Checked);
                Assert.True(StandInWindow.Field<RadioButton>(tab, "rbtn300Bar").Checked);
            });
        }

        /// <summary>
        /// Checks five radio choices across a save and a read-back; in between, the model values
        /// for those settings are cleared.
        /// </summary>
        [Fact]
        public void ServiceSettingsAreSavedAndReadBack()
        {
            Bac bac = _window.Select<Bac>();
            var tab = _window.ShowTab<Control>("serviceSettingsTab", "CtrlBacServiceSettings");
            // Each name is a radio that must be checked again once the unit's values have been
            // read back.
            string[] chosen = { "rbtnTempUnitF", "rbtnEvacAlarmYes", "rbtnWashModeEnabled", "rbtnTallyEnabled", "rbtnTelemetryNFPA" };
            _window.Ui(() => { foreach (string radio in chosen) StandInWindow.Field<RadioButton>(tab, radio).Checked = true; });
            _window.Click(tab, "btnSaveServiceSettings");
            Assert.Equal(OptionManager.GetOptionFormString("SettingsUploadCompleted"), _window.WaitForStatus(bac));

            // Clears the five settings in the model. Of these, only the temperature unit is then
            // confirmed in the view, through its Celsius radio becoming checked.
            _window.Ui(() => { bac.TemperatureUnitInFahrenheit = 0; bac.EvacAlarmEnabled = 0; bac.WashmodeEnabled = 0; bac.TallyEnabled = 2; bac.TelemetryNFPA = 0; });
            Assert.True(_window.WaitFor(() => StandInWindow.Field<RadioButton>(tab, "rbtnTempUnitC").Checked));
            _window.Ui(() => bac.ResetSettingChanged());
            _window.Click(tab, "btnGetServiceSettings");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(bac));
            // Assert.All passes the radio name as the message, so a failure names the first radio
            // that is not checked.
            _window.Ui(() => Assert.All(chosen, radio => Assert.True(StandInWindow.Field<RadioButton>(tab, radio).Checked, radio)));
        }

        /// <summary>
        /// Depends on the factory save inside the test itself: the service read-back must come
        /// after it, so that the service tab works from the new hardware type and the 300 bar
        /// maximum pressure.
        /// </summary>
        [Fact]
        public void AlpHardwareGetsItsFixedLowAirWarningLevel()
        {
            Bac bac = _window.Select<Bac>();
            var factory = _window.ShowTab<Control>("FactorySettingsTab", "CtrlBacFactorySettings");
            _window.Ui(() =>
            {
                StandInWindow.Field<RadioButton>(factory, "rbtnS8").Checked = true; // profile 2: ALP1TW
                StandInWindow.Field<RadioButton>(factory, "rbtn300Bar").Checked = true;
            });
            _window.Click(factory, "btnSaveFactorySettings");
            Assert.Equal(Text("FactorySettingsUploadCompleted"), _window.WaitForStatus(bac));

            var tab = _window.ShowTab<Control>("serviceSettingsTab", "CtrlBacServiceSettings");
            // Clears pending edits before the request, as the other read-backs do.
            _window.Ui(() => bac.ResetSettingChanged());
            _window.Click(tab, "btnGetServiceSettings");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(bac));
            _window.Ui(() => StandInWindow.Field<RadioButton>(tab, "rbtnLowAirWarningEnabledYes").Checked = true);
            // 35 % of 300 bar, and the level can't be edited.
            Assert.True(_window.WaitFor(() => StandInWindow.Field<NumericUpDown>(tab, "nudLowAirWarningLevel").Value == 105),
                _window.Ui(() => StandInWindow.Field<NumericUpDown>(tab, "nudLowAirWarningLevel").Value.ToString()));
            // The group holding the level must be disabled once the hardware fixes the value.
            _window.Ui(() => Assert.False(StandInWindow.Field<GroupBox>(tab, "grpLowAirWarningLevel").Enabled));
        }

        /// <summary>
        /// Saves the name, team, network ID, four repeater values and the ID-only flag, clears them
        /// in the model, and checks that they come back from the unit into the controls.
        /// </summary>
        [Fact]
        public void UserDataIsSavedAndReadBack()
        {
            Bac bac = _window.Select<Bac>();
            var tab = _window.ShowTab<Control>("UserSettingsTab", "CtrlBacUserSettings");
            // The four repeater controls. The loop below sets them to 21 + i for i from 0 to 3,
            // that is 21, 22, 23 and 24.
            string[] repeaters = { "numericUpDownR1", "numericUpDownR2", "numericUpDownR3", "numericUpDownR4" };
            _window.Ui(() =>
            {
                StandInWindow.Field<CheckBox>(tab, "SetUserNameCheckBox").Checked = true;
                StandInWindow.Field<TextBox>(tab, "userInfoLine1TextBox").Text = "Alice";
                StandInWindow.Field<TextBox>(tab, "TeamTextBox").Text = "Team A";
                StandInWindow.Field<NumericUpDown>(tab, "numericUpDownID").Value = 12;
                for (int i = 0; i < 4; i++) StandInWindow.Field<NumericUpDown>(tab, repeaters[i]).Value = 21 + i;
                StandInWindow.Field<CheckBox>(tab, "GetOnlyIdCheckBox").Checked = true;
            });
            _window.Click(tab, "saveUserButton");
            // This status is compared as a literal string rather than through a key looked up with
            // Text.
            Assert.Equal("User was stored to device", _window.WaitForStatus(bac));

            // Repeater gets a fresh four-byte array, one byte per repeater control.
            _window.Ui(() => { bac.User = ""; bac.Team = ""; bac.NetworkId = 0; bac.Repeater = new byte[4]; bac.GetOnlyId = 0; });
            // Both the team box and the ID-only check box must follow the cleared model before the
            // read-back starts.
            Assert.True(_window.WaitFor(() => StandInWindow.Field<TextBox>(tab, "TeamTextBox").Text == "" && !StandInWindow.Field<CheckBox>(tab, "GetOnlyIdCheckBox").Checked));
            _window.Ui(() => bac.ResetSettingChanged());
            _window.Click(tab, "getUserButton");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(bac));
            _window.Ui(() =>
            {
                // Text values are compared after Trim, so padding around what comes back from the
                // unit does not fail the check.
                Assert.Equal("Alice", StandInWindow.Field<TextBox>(tab, "userInfoLine1TextBox").Text.Trim());
                Assert.Equal("Team A", StandInWindow.Field<TextBox>(tab, "TeamTextBox").Text.Trim());
                Assert.Equal(12, StandInWindow.Field<NumericUpDown>(tab, "numericUpDownID").Value);
                // The four repeater values are compared in order, R1 to R4, against 21 to 24.
                Assert.Equal(new decimal[] { 21, 22, 23, 24 }, repeaters.Select(r => StandInWindow.Field<NumericUpDown>(tab, r).Value));
                Assert.True(StandInWindow.Field<CheckBox>(tab, "GetOnlyIdCheckBox").Checked);
            });
        }

        /// <summary>
        /// Switches the factory hardware type, then fetches the HUD settings once so the tab is
        /// filled. It edits the first display line and the warning, turn-back and alarm options,
        /// saves them, clears them in the model and reads them back.
        /// </summary>
        [Fact]
        public void HudSettingsAreSavedToTheBacAndReadBack()
        {
            // The display lines and turn-back are GarraTix hardware's only (profile 0), set on the factory tab.
            Bac bac = _window.Select<Bac>();
            var factory = _window.ShowTab<Control>("FactorySettingsTab", "CtrlBacFactorySettings");
            _window.Ui(() => StandInWindow.Field<RadioButton>(factory, "rbtnS7").Checked = true);
            _window.Click(factory, "btnSaveFactorySettings");
            // The factory save must succeed before the HUD tab is opened, so the tab works from
            // the new hardware type.
            Assert.Equal(Text("FactorySettingsUploadCompleted"), _window.WaitForStatus(bac));

            var tab = _window.ShowTab<Control>("hudSettingsForBacTab", "hudSettingsForBacControl");
            _window.Click(tab, "getHudSettingsButton");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(bac));
            // Editing starts only after the default-settings check box has become enabled
            // following the fetch.
            Assert.True(_window.WaitFor(() => StandInWindow.Field<CheckBox>(tab, "defaultHudSettingsCheckBox").Enabled));
            _window.Ui(() =>
            {
                StandInWindow.Field<CheckBox>(tab, "defaultHudSettingsCheckBox").Checked = false;
                StandInWindow.Field<CheckBox>(tab, "enableHudLineCheck1").Checked = true;
                StandInWindow.Field<NumericUpDown>(tab, "upperHudUpDown1").Value = 150;
                StandInWindow.Field<NumericUpDown>(tab, "lowerHudUpDown1").Value = 60;
                // Item index 2 of the red combo is read back below by its text, Flash.
                StandInWindow.Field<ComboBox>(tab, "redCombo1").SelectedIndex = 2;
                StandInWindow.Field<CheckBox>(tab, "showTbInHudCheck").Checked = true;
                StandInWindow.Field<CheckBox>(tab, "showWarningsInHudCheck").Checked = true;
                StandInWindow.Field<CheckBox>(tab, "chkNoHudAlarm").Checked = true;
            });
            _window.Click(tab, "saveHudSettingsButton");
            Assert.Equal(Text("HUDSettingsUploadCompleted"), _window.WaitForStatus(bac));

            // HudSettings is replaced by a 48-byte array, clearing every display-line setting in
            // the model in one step.
            _window.Ui(() => { bac.AlarmInHud = false; bac.NoHudAlarm = 0; bac.TurnBackInHud = false; bac.HudSettings = new byte[48]; });
            Assert.True(_window.WaitFor(() => !StandInWindow.Field<CheckBox>(tab, "chkNoHudAlarm").Checked));
            _window.Ui(() => bac.ResetSettingChanged());
            _window.Click(tab, "getHudSettingsButton");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(bac));
            // This wait covers the tab's update after the request. The other controls are checked
            // only once chkNoHudAlarm is back on.
            Assert.True(_window.WaitFor(() => StandInWindow.Field<CheckBox>(tab, "chkNoHudAlarm").Checked));
            _window.Ui(() =>
            {
                Assert.True(StandInWindow.Field<CheckBox>(tab, "showWarningsInHudCheck").Checked);
                Assert.True(StandInWindow.Field<CheckBox>(tab, "showTbInHudCheck").Checked);
                Assert.False(StandInWindow.Field<CheckBox>(tab, "defaultHudSettingsCheckBox").Checked);
                Assert.True(StandInWindow.Field<CheckBox>(tab, "enableHudLineCheck1").Checked);
                Assert.Equal(150, StandInWindow.Field<NumericUpDown>(tab, "upperHudUpDown1").Value);
                Assert.Equal(60, StandInWindow.Field<NumericUpDown>(tab, "lowerHudUpDown1").Value);
                Assert.Equal("Flash", StandInWindow.Field<ComboBox>(tab, "redCombo1").Text);
                // The second display line was never touched, so it must still be off after the
                // round trip.
                Assert.False(StandInWindow.Field<CheckBox>(tab, "enableHudLineCheck2").Checked);
            });
        }

        /// <summary>
        /// Sets the model's device time far into the past and asks the unit to take the PC clock.
        /// The model's time must then lie within one minute either side of now.
        /// </summary>
        [Fact]
        public void ClockIsSetFromThePc()
        {
            Bac bac = _window.Select<Bac>();
            // With the main window as owner, ShowTab selects the log tab and returns the main
            // window's options form field itself.
            OptionsForm options = _window.ShowTab<OptionsForm>("logTab", "ProductionOptionForm", _window.Main);
            _window.Ui(() => bac.DeviceTime = new DateTime(2001, 1, 1));
            _window.Click(options, "setTimeButton");
            Assert.Equal(Text("TimeWasSetToDevice"), _window.WaitForStatus(bac));
            // The one-minute margin on each side covers the time spent between the set and this
            // check.
            Assert.InRange(_window.Ui(() => bac.DeviceTime), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void LanguageIsUploadedWithTheFactorySettings()
        {
            // The BAC has 4 display strings, as many as the description file.
            File.WriteAllText(_window.UnitFile, "bac/38 06 3B=04\n");
            Bac bac = _window.Select<Bac>();
            var tab = _window.ShowTab<Control>("FactorySettingsTab", "CtrlBacFactorySettings");
            // The factory settings are read first, so the tab holds the unit's current values
            // before the language is enabled and chosen.
            _window.Click(tab, "btnGetFactorySettings");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(bac));
            _window.Ui(() =>
            {
                StandInWindow.Field<CheckBox>(tab, "chkLanguageEnabled").Checked = true;
                // SelectedItem is set by string, so the combo must already hold an item equal to
                // eng_us.
                StandInWindow.Field<ComboBox>(tab, "cmbLanguage").SelectedItem = "eng_us";
            });
            _window.Click(tab, "btnSaveFactorySettings");
            // Allows 30 s, rather than the default 20 s, for the language upload.
            Assert.Equal(OptionManager.GetOptionFormString("SuccessSetLanguage"), _window.WaitForStatus(bac, 30000));

            _window.Ui(() => bac.LanguageName = "");
            // An empty language name leaves the combo with no selection (index -1), which shows
            // that the model change reached the tab.
            Assert.True(_window.WaitFor(() => StandInWindow.Field<ComboBox>(tab, "cmbLanguage").SelectedIndex == -1));
            _window.Ui(() => bac.ResetSettingChanged());
            _window.Click(tab, "btnGetFactorySettings");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(bac));
            // The name is read from the model, which the request has filled from the unit.
            Assert.Equal("eng_us", _window.Ui(() => bac.LanguageName));
        }

        [Fact]
        public void ExternalFlashIsInvalidatedAndRunTimeReset()
        {
            Bac bac = _window.Select<Bac>();
            var tab = _window.ShowTab<Control>("FactorySettingsTab", "CtrlBacFactorySettings");
            // Erasing the external flash is judged only by its success status text.
            _window.Click(tab, "btnInvalidateExternalFlash");
            Assert.Equal(OptionManager.GetOptionFormString("SuccessEraseExternalFlash"), _window.WaitForStatus(bac));

            // Sends one raw command to the BAC and waits for its answer before the run-time steps.
            _window.SendToUnit(bac, new byte[] { 0x12, 0x38, 0x07, 0x0B, 0x2C, 0x01, 0, 0 });
            // The model's run time is made non-zero first, so the box showing 0:0 afterwards can
            // only come from the reset.
            _window.Ui(() => bac.RunTime = 300);
            _window.Click(tab, "btnResetTotalRunTime");
            Assert.Equal(Text("RuntimeWasReseted"), _window.WaitForStatus(bac));
            Assert.True(_window.WaitFor(() => StandInWindow.Field<TextBox>(tab, "txtTotalRunTime").Text == "0:0"));
        }

        /// <summary>
        /// Each click of the single calibration button moves to the next step. The prompt box must
        /// show four texts in order: zero pressure, the chosen maximum, save, and success.
        /// </summary>
        [Fact]
        public void CalibrationStepsThroughZeroMaxAndSave()
        {
            _window.Select<Bac>();
            OptionsForm options = _window.ShowTab<OptionsForm>("calibrationTab", "ProductionOptionForm", _window.Main);
            RichTextBox prompt = StandInWindow.Field<RichTextBox>(options, "calibrationTextBox");
            // The second prompt is built from the maximum set just below: the SetPressureTo text
            // plus " 300 bar".
            string[] prompts = { Text("SetPressureTo0Bar"), Text("SetPressureTo") + " 300 bar", Text("PressButtonToSaveCalibration"), Text("CalibrationSucceeded") };
            _window.Ui(() => StandInWindow.Field<NumericUpDown>(options, "calibMaxPressureUpDown").Value = 300);
            foreach (string expected in prompts)
            {
                _window.Click(options, "setCalibrationButton");
                // The failure message quotes both the expected prompt and the one actually shown.
                Assert.True(_window.WaitFor(() => prompt.Text == expected), "expected \"" + expected + "\", shown \"" + _window.Ui(() => prompt.Text) + "\"");
            }
        }

        /// <summary>
        /// Starts a 2000 Hz test on the left sounder and stops it, then starts the full alarm and
        /// the pre-alarm. The texts compared are literal strings as the program writes them, and
        /// both alarm buttons end with the same stop text.
        /// </summary>
        [Fact]
        public void DeliveryTestsStartAndStopTheSounders()
        {
            Bac bac = _window.Select<Bac>();
            OptionsForm options = _window.ShowTab<OptionsForm>("deliveryTestTab", "ProductionOptionForm", _window.Main);
            _window.Ui(() =>
            {
                StandInWindow.Field<NumericUpDown>(options, "frequencyUpDown").Value = 2000;
                StandInWindow.Field<CheckBox>(options, "leftSounderCheckBox").Checked = true;
            });
            _window.Click(options, "testSoundButton");
            Assert.Equal("Sound was started", _window.WaitForStatus(bac));
            _window.Click(options, "stopSoundButton");
            Assert.Equal("Sound was stoped", _window.WaitForStatus(bac));
            _window.Click(options, "startFullalarmButton");
            Assert.Equal("Sound was stoped", _window.WaitForStatus(bac));
            _window.Click(options, "startPreAlarmButton");
            Assert.Equal("Sound was stoped", _window.WaitForStatus(bac));
        }

        [Fact]
        public void ConfigurationFileIsSavedAndOpenedIntoTheTabs()
        {
            string file = Path.Combine(TestEnvironment.NewFolder("bcf"), "BacSettings.bcf");
            Bac bac = _window.Select<Bac>();
            var user = _window.ShowTab<Control>("UserSettingsTab", "CtrlBacUserSettings");
            _window.Ui(() => StandInWindow.Field<TextBox>(user, "TeamTextBox").Text = "Blue Team");
            // The answer is queued before the menu handler runs, because the handler shows a modal
            // save dialog and blocks until it closes. The dialog timer puts the path into the
            // dialog's editable combo box and clicks Save.
            _window.Answer("Save", file);
            // The handler is private, so it is found by reflection and invoked on the UI thread
            // with a null sender and empty event args.
            _window.Ui(() => typeof(OptionsForm).GetMethod("saveAsToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_window.Main.ProductionOptionForm, new object[] { null, EventArgs.Empty }));
            // The saved file is XML whose root holds Message elements. One of them must start with
            // the expected command prefix and contain the expected hex payload.
            Assert.Contains(System.Xml.Linq.XDocument.Load(file).Root.Elements("Message"), m => m.Value.StartsWith("12380727") && m.Value.Contains("426C7565205465616D"));

            // An edit made after saving is unsaved: the user agrees to overwrite it with the file.
            _window.Ui(() => StandInWindow.Field<TextBox>(user, "TeamTextBox").Text = "Red Team");
            // Answers are used in queue order, and only the head of the queue is tried against
            // each dialog. So the Yes for the overwrite question must be queued before the Open
            // for the file dialog.
            _window.Answer("Yes");
            _window.Answer("Open", file);
            _window.Ui(() => typeof(OptionsForm).GetMethod("openToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_window.Main.ProductionOptionForm, new object[] { null, EventArgs.Empty }));
            Assert.Equal(OptionManager.GetOptionFormString("SuccesfullConfigurationLoading"), _window.WaitForStatus(bac));
            // The team text returns to the value in the file, replacing the later edit.
            Assert.True(_window.WaitFor(() => StandInWindow.Field<TextBox>(user, "TeamTextBox").Text.Trim() == "Blue Team"));
            // Loading from the file leaves the model's UserSettingsChanged flag set.
            Assert.True(_window.Ui(() => bac.UserSettingsChanged));
        }

        // The BAC's log: a header record (2024-03-15 14:30:00) with user data, then two events 10 s
        // and 20 s later (event 65 with data 03 04, event 70 with data 05 06), over two packets.
        private const string Log =
            "bac/log=0A 00 00 00 00 00 18 03 0F 00 00 0E 1E 00 00 31 05 00 01 02\n" +
            "bac/log=41 0A 00 03 04 46 14 00 05 06\n";

        /// <summary>
        /// Downloads the log into the database and opens the log book through the main window's
        /// menu handler. It picks this BAC and event kind 65, then expects a row stamped 10 s after
        /// the header record.
        /// </summary>
        [Fact]
        public void LogIsDownloadedIntoTheDatabaseAndShownInTheLogBook()
        {
            File.WriteAllText(_window.UnitFile, Log);
            Bac bac = _window.Select<Bac>();
            OptionsForm options = _window.ShowTab<OptionsForm>("logTab", "ProductionOptionForm", _window.Main);
            _window.Click(options, "downLoadLogButton");
            Assert.Equal(OptionManager.GetOptionFormString("LogSaveDone"), _window.WaitForStatus(bac));

            // The private menu handler is invoked by reflection, and it opens the log book.
            _window.Ui(() => typeof(BacMiMDIParent).GetMethod("logToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_window.Main, new object[] { null, EventArgs.Empty }));
            // The opened log book is taken from the main window's Log field.
            LogForm book = StandInWindow.Field<LogForm>(_window.Main, "Log");
            try
            {
                _window.Ui(() =>
                {
                    ComboBox devices = StandInWindow.Field<ComboBox>(book, "deviceComboBox");
                    // The device entry is matched on both EUI and serial number as strings. First
                    // throws if the database holds no such device.
                    devices.SelectedItem = devices.Items.Cast<object>().First(i => StandInWindow.Field<CytaDor.DataBase.Device>(i, "Value").EUI == bac.EUI.ToString()
                        && StandInWindow.Field<CytaDor.DataBase.Device>(i, "Value").SerialNr == bac.SerialNumber.ToString());
                    ComboBox kinds = StandInWindow.Field<ComboBox>(book, "eventKindComboBox");
                    // Single requires exactly one event kind with value 65 in the combo.
                    kinds.SelectedItem = kinds.Items.Cast<object>().Single(i => StandInWindow.Field<byte>(i, "Value") == 65);
                    // The expected text uses the current culture's general date and time format,
                    // so it must match how the list writes its first column.
                    Assert.Contains(new DateTime(2024, 3, 15, 14, 30, 10).ToString("G"),
                        StandInWindow.Field<ListView>(book, "eventsListView").Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text));
                });
            }
            finally
            {
                // The finally block closes the log book even when an assertion fails, so it is not
                // left open behind the shared window.
                _window.Ui(() => book.Close());
            }
        }

        [Fact]
        public void ClearedLogIsEmptyAtTheNextDownload()
        {
            // The unit file holds the two-packet log plus one more record.
            File.WriteAllText(_window.UnitFile, Log + "bac/log=46 1E 00 07 08\n");
            Bac bac = _window.Select<Bac>();
            OptionsForm options = _window.ShowTab<OptionsForm>("logTab", "ProductionOptionForm", _window.Main);
            _window.Click(options, "clearLogButton");
            Assert.Equal(Text("LogWasErased"), _window.WaitForStatus(bac));
            // Clearing the log must have stored a service event (type 997, subtype 0x4D) for this
            // BAC in the database, read through ServiceEvents.
            Assert.Contains(_window.Ui(() => ServiceEvents(bac)), e => e.SubType == 0x4D);

            _window.Click(options, "downLoadLogButton");
            Assert.Equal(OptionManager.GetOptionFormString("LogSaveDone"), _window.WaitForStatus(bac));
            // After the clear, the next download must bring no events, even though the unit file
            // still holds log lines.
            Assert.Empty(_window.Ui(() => StandInWindow.Field<CytaDor.Communication.MessageListSender.BacLogDataSender>(options, "MessageDataSender").TotalLogEventList));
        }

        /// <summary>
        /// Splits the same log inside one record at the packet boundary; only the download's
        /// success status is checked.
        /// </summary>
        [Fact]
        public void LogWithARecordCutBetweenTwoPacketsIsDownloaded()
        {
            // The same log, with the packets split inside the 5-byte record 31 05 00 01 02.
            File.WriteAllText(_window.UnitFile, "bac/log=0A 00 00 00 00 00 18 03 0F 00 00 0E 1E 00 00 31 05\n" +
                "bac/log=00 01 02 41 0A 00 03 04 46 14 00 05 06\n");
            Bac bac = _window.Select<Bac>();
            OptionsForm options = _window.ShowTab<OptionsForm>("logTab", "ProductionOptionForm", _window.Main);
            _window.Click(options, "downLoadLogButton");
            Assert.Equal(OptionManager.GetOptionFormString("LogSaveDone"), _window.WaitForStatus(bac));
        }

        [Fact]
        public void MacAddressFromTheRangeFileIsWrittenAndTheBacRejoinsUnderIt()
        {
            string file = Path.Combine(TestEnvironment.NewFolder("mac"), "range.txt");
            // START, END and LAST USED each sit on their own line. The next free address is the
            // last used one plus one: 0A0010 gives 0A0011.
            File.WriteAllText(file, "START 00000000000A0000" + Environment.NewLine + "END 00000000000A00FF" + Environment.NewLine + "LAST USED 00000000000A0010");
            Bac bac = _window.Select<Bac>();
            OptionsForm options = _window.ShowTab<OptionsForm>("macAddressTab", "ProductionOptionForm", _window.Main);
            // The file is chosen through the MAC tab's FileOk handler, as Browse would do.
            _window.ChooseMacFile(file);
            _window.Click(options, "getMacFFileButton");
            // The address is shown across eight text boxes, MacAddressTextBox1 to 8; joined, they
            // give the 16 hex digits.
            Assert.Equal("00000000000A0011", _window.Ui(() => string.Concat(Enumerable.Range(1, 8).Select(i => StandInWindow.Field<TextBox>(options, "MacAddressTextBox" + i).Text))));
            _window.Click(options, "SetMacButton");

            // Setting the MAC makes the BAC join again under the new address. Unit<Bac> finds it
            // only once it is back, configured and idle, within 30 s.
            Assert.True(_window.WaitFor(() => _window.Unit<Bac>()?.EUI.ToString() == "00000000000A0011", 30000), "the BAC did not rejoin under its new address");
            // Index 2 is the third line of the file, which now carries the address just written.
            Assert.Equal("LAST USED 00000000000A0011", File.ReadAllLines(file)[2]);
            // Exactly one BAC node may be in the tree, so the old entry must not remain beside the
            // rejoined one.
            Assert.Single(_window.Ui(() => _window.Main.MiWiDeviceListTreeForm.MiWiDeviceTree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Where(n => n.Tag is Bac).ToList()));
            // The handler's last step takes the old unit away, and the tabs' updates it queues may come after the
            // rejoined BAC was selected; the transceiver is clicked so that the next selection of the BAC sets them up.
            Assert.True(_window.WaitFor(() => bac.EUI == null), "the old unit was not taken away");
            // SelectNode gets past the tree's BeforeSelect guard, as every selection made by these
            // tests does.
            _window.Ui(() => StandInWindow.SelectNode(_window.Main.MiWiDeviceListTreeForm, _window.Main.MiWiDeviceListTreeForm.MiWiDeviceTree.Nodes.Cast<TreeNode>().First(n => n.Tag is ISTransiever)));
        }

        [Fact]
        public void RangeFileWithCrLfLineBreaksAndNoLastUsedLineGivesTheAddressAfterStart()
        {
            // As a new range file written on Windows: CRLF line breaks, the last line ended too, no LAST USED line yet.
            string file = Path.Combine(TestEnvironment.NewFolder("mac"), "range.txt");
            // With no LAST USED line, the address after START is used: C0000 gives C0001.
            File.WriteAllText(file, "START 00000000000C0000\r\nEND 00000000000C00FF\r\n");
            _window.Select<Bac>();
            OptionsForm options = _window.ShowTab<OptionsForm>("macAddressTab", "ProductionOptionForm", _window.Main);
            _window.ChooseMacFile(file);
            _window.Click(options, "getMacFFileButton");
            // The eight MAC text boxes are joined in order and compared with that next address.
            Assert.Equal("00000000000C0001", _window.Ui(() => string.Concat(Enumerable.Range(1, 8).Select(i => StandInWindow.Field<TextBox>(options, "MacAddressTextBox" + i).Text))));
        }

        [Fact]
        public void HudNameAndSerialAreSetAndReadBack()
        {
            // The HUD is selected by type, like the BAC, after it has joined and read its
            // configuration.
            Hud hud = _window.Select<Hud>();
            var tab = _window.ShowTab<Control>("HudSettingsTab", "CtrlHudServiceSettings");
            _window.Ui(() =>
            {
                StandInWindow.Field<CheckBox>(tab, "chkDeviceName").Checked = true;
                StandInWindow.Field<TextBox>(tab, "txtDeviceName").Text = "Hud Nr 7";
                StandInWindow.Field<CheckBox>(tab, "chkSerialNumber").Checked = true;
                StandInWindow.Field<NumericUpDown>(tab, "nudSerialNumber").Value = 1234;
            });
            _window.Click(tab, "btnSetHudName");
            Assert.Equal(OptionManager.GetOptionFormString("SettingsUploadCompleted"), _window.WaitForStatus(hud));

            // Clears the name and serial in the model; the wait below shows the name box has
            // followed.
            _window.Ui(() => { hud.Name = ""; hud.SerialNumber = 0; });
            Assert.True(_window.WaitFor(() => StandInWindow.Field<TextBox>(tab, "txtDeviceName").Text == ""));
            // The HUD's changed flag is cleared directly, so the cleared name and serial are not
            // pending edits when the settings are requested.
            _window.Ui(() => hud.ServiceSettingsChanged = false);
            _window.Click(tab, "btnGetSettings");
            Assert.Equal(Text("SettingsRequestCompleted"), _window.WaitForStatus(hud));
            _window.Ui(() =>
            {
                // The model's name is compared with trailing spaces and NUL characters removed.
                Assert.Equal("Hud Nr 7", hud.Name.TrimEnd(' ', '\0'));
                // The serial number set in the control comes back as the model's DeviceID string.
                Assert.Equal("1234", hud.DeviceID);
                Assert.Equal("Hud Nr 7", StandInWindow.Field<TextBox>(tab, "txtDeviceName").Text.TrimEnd(' ', '\0'));
                Assert.Equal(1234, StandInWindow.Field<NumericUpDown>(tab, "nudSerialNumber").Value);
            });
        }

        /// <summary>
        /// Builds a HUD firmware file with the hex file creator, picks it on the update tab and
        /// programs the HUD, allowing 60 s.
        /// </summary>
        [Fact]
        public void HudFirmwareFromTheHexFileCreatorIsUploaded()
        {
            string bsf = _window.MakeFirmware("HUD");
            Hud hud = _window.Select<Hud>();
            var tab = _window.ShowTab<Control>("swUpdateTab", "swUpdateControl");
            _window.ChooseFirmware(tab, bsf);
            _window.Click(tab, "programDeviceButton");
            Assert.Equal(OptionManager.GetOptionFormString("SoftwareUploadComplete"), _window.WaitForStatus(hud, 60000));
            // The open-file button must be enabled again once the upload has finished.
            Assert.True(_window.WaitFor(() => StandInWindow.Field<Button>(tab, "openHexFileButton").Enabled));
        }

        [Fact]
        public void DisplayFirmwareIsRefusedForTheHud()
        {
            string bsf = _window.MakeFirmware("Display");
            _window.Select<Hud>();
            var tab = _window.ShowTab<Control>("swUpdateTab", "swUpdateControl");
            _window.ChooseFirmware(tab, bsf);
            // Empties the collected dialog texts, so the Single below sees only the dialog this
            // click raises.
            _window.TakeDialogs();
            _window.Click(tab, "programDeviceButton");
            // The refusal arrives as a message box, which the dialog timer records and closes.
            Assert.True(_window.WaitFor(() => _window.Dialogs.Count > 0));
            Assert.Contains(OptionManager.GetOptionFormString("PleaseSelectAValidSoftwareFile"), _window.TakeDialogs().Single());
            // The rejected file name must be gone from the tab's file box.
            _window.Ui(() => Assert.Equal("", StandInWindow.Field<TextBox>(tab, "hexFileTextBox").Text));
        }

        [Fact]
        public void DongleInfoIsShownAndItsMacIsSetFromTheRangeFile()
        {
            string file = Path.Combine(TestEnvironment.NewFolder("mac"), "range.txt");
            // The file has no LAST USED line, so B0000 gives B0001. The set then writes a LAST
            // USED line as the third line of the file.
            File.WriteAllText(file, "START 00000000000B0000" + Environment.NewLine + "END 00000000000B00FF");
            MiWiDeviceListForm list = _window.Main.MiWiDeviceListTreeForm;
            ISTransiever dongle = _window.Ui(() =>
            {
                // Right-click › Dongle info on the transceiver.
                TreeNode node = list.MiWiDeviceTree.Nodes.Cast<TreeNode>().First(n => n.Tag is ISTransiever);
                StandInWindow.SelectNode(list, node);
                // The private handler opens the dongle form, which the main window keeps in its
                // m_updateUsbDongleForm field.
                typeof(MiWiDeviceListForm).GetMethod("SetMacAddressClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { null, EventArgs.Empty });
                return (ISTransiever)node.Tag;
            });
            UpdateDongleForm form = StandInWindow.Field<UpdateDongleForm>(_window.Main, "m_updateUsbDongleForm");
            try
            {
                _window.Ui(() =>
                {
                    Assert.Equal("1.0", StandInWindow.Field<RichTextBox>(form, "swVersionTextBox").Text);
                    // The EUI box shows the address with spaces, which are removed before the
                    // comparison.
                    Assert.Equal(dongle.EUI.ToString(), StandInWindow.Field<RichTextBox>(form, "DongleEUICurrentTextBox").Text.Replace(" ", ""));
                    OpenFileDialog dialog = StandInWindow.Field<OpenFileDialog>(form, "openFileForm");
                    dialog.FileName = file;
                    // FileOk is invoked with the name already set, so no dialog is shown.
                    typeof(UpdateDongleForm).GetMethod("openFileForm_FileOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { dialog, new System.ComponentModel.CancelEventArgs() });
                });
                _window.Click(form, "DonglegetMacFFileButton");
                // The set sends the new address to the dongle; its confirmation is awaited below.
                _window.Click(form, "btnSetMacAddress");
                // The confirmation handler turns the set button off as its last step, after the file is written.
                Assert.True(_window.WaitFor(() => !StandInWindow.Field<Button>(form, "btnSetMacAddress").Enabled), "the dongle did not confirm");
                Assert.Equal(OptionManager.GetOptionFormString("MacSet"), _window.Ui(() => StandInWindow.Field<Label>(form, "lblMacOk").Text));
                Assert.Equal("00000000000B0001", _window.Ui(() => dongle.EUI.ToString()));
                Assert.Equal("LAST USED 00000000000B0001", File.ReadAllLines(file)[2]);

                // The dongle reports the new address when it is read again, as on the next start.
                _window.Ui(() => { dongle.EUI = new EUIObject(new byte[8]); dongle.ReadConfigData(); });
                // The wait passes only once the fresh read has put the new address back into the
                // model.
                Assert.True(_window.WaitFor(() => dongle.EUI.ToString() == "00000000000B0001"));
            }
            finally
            {
                // Closes the dongle form even when an assertion fails.
                _window.Ui(() => form.Close());
            }
        }

        [Fact]
        public void DongleRangeFileWithCrLfLineBreaksAndNoLastUsedLineGivesTheAddressAfterStart()
        {
            // As a new range file written on Windows: CRLF line breaks, the last line ended too, no LAST USED line yet.
            string file = Path.Combine(TestEnvironment.NewFolder("mac"), "range.txt");
            File.WriteAllText(file, "START 00000000000D0000\r\nEND 00000000000D00FF\r\n");
            MiWiDeviceListForm list = _window.Main.MiWiDeviceListTreeForm;
            _window.Ui(() =>
            {
                // Right-click › Dongle info on the transceiver.
                StandInWindow.SelectNode(list, list.MiWiDeviceTree.Nodes.Cast<TreeNode>().First(n => n.Tag is ISTransiever));
                typeof(MiWiDeviceListForm).GetMethod("SetMacAddressClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { null, EventArgs.Empty });
            });
            UpdateDongleForm form = StandInWindow.Field<UpdateDongleForm>(_window.Main, "m_updateUsbDongleForm");
            try
            {
                _window.Ui(() =>
                {
                    OpenFileDialog dialog = StandInWindow.Field<OpenFileDialog>(form, "openFileForm");
                    dialog.FileName = file;
                    typeof(UpdateDongleForm).GetMethod("openFileForm_FileOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { dialog, new System.ComponentModel.CancelEventArgs() });
                });
                _window.Click(form, "DonglegetMacFFileButton");
                // The dongle form shows the address across txtMac1 to txtMac8: D0000 gives D0001.
                Assert.Equal("00000000000D0001", _window.Ui(() => string.Concat(Enumerable.Range(1, 8).Select(i => StandInWindow.Field<TextBox>(form, "txtMac" + i).Text))));
            }
            finally
            {
                // Closes the dongle form even when an assertion fails.
                _window.Ui(() => form.Close());
            }
        }

        /// <summary>
        /// Opens the log database and finds this BAC's device row by EUI. It collects the type-997
        /// events from all of that device's actions, and ToList builds the list before the using
        /// block disposes the database.
        /// </summary>
        private static List<CytaDor.DataBase.Event> ServiceEvents(Bac bac)
        {
            using (var db = new CytaDor.DataBase.LogDb(LogXmlHandler.ConnectionString))
            {
                CytaDor.DataBase.Device device = db.GetDeviceByEui(bac.EUI.ToString());
                return db.GetActionsByDeviceId(device.Id).SelectMany(a => a.Events).Where(e => e.Type == 997).ToList();
            }
        }

        private static string Text(string key)
        {
            // Looks up the application message text for a key; most status comparisons use this
            // form.
            return OptionManager.GetApplicationMessageString(key);
        }
    }

    /// <summary>
    /// The main window (on the test run's UI thread) with the stand-in transceiver switched on; a user with every
    /// authority is logged in. The BAC and the HUD have joined and read their configuration when it is made.
    /// </summary>
    public sealed class StandInWindow : IDisposable
    {
        /// <summary>
        /// Binding flags for the private instance members reached by reflection.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Fires on the UI thread every 100 ms to answer or close modal dialogs. WinForms timers
        /// keep firing inside a modal dialog's message loop, so a handler blocked on ShowDialog can
        /// still be released.
        /// </summary>
        private System.Windows.Forms.Timer _dialogTimer;
        /// <summary>
        /// Texts of the message boxes CloseDialogs has closed. They are written on the UI thread
        /// and read by the test thread, so every access takes the lock.
        /// </summary>
        private readonly List<string> _dialogs = new List<string>();
        /// <summary>
        /// Queued answers as (button text, file name). Only the head is tried, so answers are used
        /// strictly in the order they were queued.
        /// </summary>
        private readonly Queue<Tuple<string, string>> _answers = new Queue<Tuple<string, string>>();
        /// <summary>
        /// The first exception raised on the UI thread. WaitFor wraps and rethrows it, and nothing
        /// resets it, so once it is set every later wait throws.
        /// </summary>
        private Exception _failure;
        /// <summary>
        /// The message box owner that was in place before the constructor replaced it; Dispose puts
        /// it back.
        /// </summary>
        private object _previousMessageBoxForm;
        /// <summary>
        /// The message box class's static private _mainForm field, which holds the window message
        /// boxes are shown over.
        /// </summary>
        private static readonly FieldInfo MessageBoxForm = typeof(LordaDexMessageBox).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Static);

        public BacMiMDIParent Main { get; private set; }
        /// <summary>
        /// The path handed over in CYTADOR_TRANSCEIVER_FILE. Several tests overwrite this file with
        /// unit or log lines before they select a unit.
        /// </summary>
        public string UnitFile { get; }

        public StandInWindow()
        {
            UnitFile = Path.Combine(TestEnvironment.NewFolder("units"), "units.txt");
            // Creates the file empty, so the first units start without extra lines.
            File.WriteAllText(UnitFile, "");
            // The variable is set before the transceiver is switched on and before the main window
            // exists.
            Environment.SetEnvironmentVariable("CYTADOR_TRANSCEIVER_FILE", UnitFile);
            Stubs.TransceiverStandIn.SwitchOn();
            LogInHandler.SetUser("bac-tests", true, 255);
            GarraTixSettings.Default.ShowProductionTestAtStartup = false;

            // On the test run's one UI thread, as the main window runs in the program.
            TestEnvironment.OnUiThread(() =>
            {
                // With a handler attached, unhandled exceptions in UI event handlers come here
                // instead of ending the run; they surface through WaitFor.
                Application.ThreadException += OnThreadException;
                Main = new BacMiMDIParent();
                // Message boxes the program shows go to this window.
                _previousMessageBoxForm = MessageBoxForm.GetValue(null);
                MessageBoxForm.SetValue(null, Main);
                Main.Show();
                // The timer is created and started on the UI thread, so its ticks run there.
                _dialogTimer = new System.Windows.Forms.Timer { Interval = 100 };
                _dialogTimer.Tick += (s, e) => CloseDialogs();
                _dialogTimer.Start();
            });
            // Waits up to 30 s for both units to have joined, read their configuration and become
            // idle.
            Assert.True(WaitFor(() => Unit<Bac>() != null && Unit<Hud>() != null, 30000), "the BAC and the HUD did not join");
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Keeps only the first exception; any later ones are dropped.
            _failure = _failure ?? e.Exception;
        }

        /// <summary>The user the tests run as, with every authority.</summary>
        public void LogIn()
        {
            // Sets the same user and authority that the constructor registered.
            GarraTixSettings.Default.UserCurrentyLogedIn = "bac-tests";
            GarraTixSettings.Default.UserAuthority = 255;
        }

        public T Unit<T>() where T : MiWiFriend
        {
            // Looks one level down only, at children of top-level nodes. Returns the first child
            // whose tag is a T that has read its configuration and is not busy, or null when there
            // is none yet.
            return Ui(() => Main.MiWiDeviceListTreeForm.MiWiDeviceTree.Nodes.Cast<TreeNode>()
                .SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Tag).OfType<T>()
                .FirstOrDefault(u => u.ConfigurationRead && !u.IsBusy));
        }

        /// <summary>Selects the unit in the device tree as a click does and waits for its tabs.</summary>
        public T Select<T>() where T : MiWiFriend
        {
            T unit = null;
            // The assignment inside the condition keeps the unit that the successful poll found.
            Assert.True(WaitFor(() => (unit = Unit<T>()) != null, 30000), typeof(T).Name + " not ready");
            Ui(() =>
            {
                MiWiDeviceListForm list = Main.MiWiDeviceListTreeForm;
                // First throws if the unit's node has left the tree between the wait and this
                // call.
                SelectNode(list, list.MiWiDeviceTree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Tag == unit));
            });
            // The tabs belong to this unit only once the options form's _selectedDevice field
            // points at it.
            Assert.True(WaitFor(() => Field<Device>(Main.ProductionOptionForm, "_selectedDevice") == unit), "not selected");
            // No edits left unsaved by an earlier test.
            Ui(() => unit.ResetSettingChanged());
            return unit;
        }

        /// <summary>Selects a node as a click does (a selection from code is cancelled by the tree's BeforeSelect).</summary>
        public static void SelectNode(MiWiDeviceListForm list, TreeNode node)
        {
            // Builds a delegate bound to the list's own BeforeSelect handler. Delegate equality
            // compares target and method, so -= removes the handler that is subscribed.
            var guard = (TreeViewCancelEventHandler)Delegate.CreateDelegate(typeof(TreeViewCancelEventHandler), list, "MiWiDeviceTree_BeforeSelect");
            list.MiWiDeviceTree.BeforeSelect -= guard;
            // Clearing first makes the next assignment a real change even when the node is already
            // selected, so the selection events run again.
            list.MiWiDeviceTree.SelectedNode = null;
            list.MiWiDeviceTree.SelectedNode = node;
            // The guard is put back, so clicks made later still go through it.
            list.MiWiDeviceTree.BeforeSelect += guard;
        }

        /// <summary>Opens the Options window's tab; returns the named control of the window (or of owner).</summary>
        public T ShowTab<T>(string page, string control, object owner = null) where T : Control
        {
            return Ui(() =>
            {
                TabControl tabs = Field<TabControl>(Main.ProductionOptionForm, "optionTabControl");
                // The page is found through the options form's field of that name.
                tabs.SelectedTab = Field<TabPage>(Main.ProductionOptionForm, page);
                // owner lets the same call return a field of another object, such as the options
                // form itself held by the main window.
                return Field<T>(owner ?? Main.ProductionOptionForm, control);
            });
        }

        /// <summary>The MAC tab's Browse: the file the user picks in the open dialog.</summary>
        public void ChooseMacFile(string file)
        {
            Ui(() =>
            {
                // The file name is set on the dialog object before its FileOk handler is invoked
                // directly, without showing the dialog.
                OpenFileDialog dialog = Field<OpenFileDialog>(Main.ProductionOptionForm, "openMacFileDialog");
                dialog.FileName = file;
                typeof(OptionsForm).GetMethod("openMacFileDialog_FileOk", Private).Invoke(Main.ProductionOptionForm, new object[] { dialog, new System.ComponentModel.CancelEventArgs() });
            });
        }

        /// <summary>A firmware file for the device type, made by the hex file creator from an Intel HEX file.</summary>
        public string MakeFirmware(string deviceType)
        {
            string folder = TestEnvironment.NewFolder("firmware");
            // Builds one Intel HEX record: length, 16-bit address with the high byte first, type,
            // data, then a checksum that makes all the bytes sum to zero modulo 256. For address
            // 0x80, type 0 and data AA BB CC, the bytes sum to 692, so the checksum is 0x4C and
            // the line is :03008000AABBCC4C.
            Func<int, int, byte[], string> record = (address, type, data) =>
            {
                var bytes = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type };
                bytes.AddRange(data);
                // The negated sum wraps when cast to byte. The end record (type 1, no data) sums
                // to 1 and gets FF.
                bytes.Add((byte)-bytes.Sum(b => b));
                return ":" + string.Concat(bytes.Select(b => b.ToString("X2")));
            };
            string hex = Path.Combine(folder, "firmware.hex");
            // Two data records, 100 bytes from address 0 and 3 bytes from 0x80, then the
            // end-of-file record.
            File.WriteAllLines(hex, new[]
            {
                record(0, 0, Enumerable.Range(0, 100).Select(i => (byte)i).ToArray()),
                record(0x80, 0, new byte[] { 0xAA, 0xBB, 0xCC }),
                record(0, 1, new byte[0]),
            });
            string bsf = Path.Combine(folder, deviceType + ".bsf");
            HexFileCreator creator = Ui(() =>
            {
                var form = new HexFileCreator();
                form.appendMdiParent(Main);
                form.Show();
                Field<TextBoxBase>(form, "hexFileNameTextBox").Text = hex;
                // deviceType selects the combo item by value, so it must be a name the creator
                // offers, such as HUD or Display.
                Field<ComboBox>(form, "deviceTypeCombo").SelectedItem = deviceType;
                Field<TextBoxBase>(form, "versionNumberTextBox").Text = "1.2.0";
                // What the save dialog's OK does.
                Field<SaveFileDialog>(form, "saveFileDialog1").FileName = bsf;
                // Invokes the save dialog's FileOk with the file name already set, as pressing OK
                // would.
                typeof(HexFileCreator).GetMethod("saveFileDialog1_FileOk", Private).Invoke(form, new object[] { form, new System.ComponentModel.CancelEventArgs() });
                return form;
            });
            // The creator writes the file on its thread t. The wait ends once that thread is no
            // longer alive, and the file's existence is checked after it.
            Assert.True(WaitFor(() => !Field<Thread>(creator, "t").IsAlive), "no firmware file");
            // The creator form is disposed on the UI thread once the file is done.
            Ui(() => creator.Dispose());
            Assert.True(File.Exists(bsf));
            return bsf;
        }

        /// <summary>The update tab's Browse: the file the user picks; waits until the tab has checked it.</summary>
        public void ChooseFirmware(Control tab, string file)
        {
            Ui(() =>
            {
                OpenFileDialog dialog = Field<OpenFileDialog>(tab, "openHexFileDialog");
                dialog.FileName = file;
                // The handler is looked up on the tab's runtime type and receives plain EventArgs.
                tab.GetType().GetMethod("openHexFileDialog_FileOk", Private).Invoke(tab, new object[] { dialog, EventArgs.Empty });
            });
        }

        public List<string> Dialogs
        {
            // Returns a copy made under the lock, so callers can enumerate it while the timer adds
            // texts.
            get { lock (_dialogs) return _dialogs.ToList(); }
        }

        public void Click(object owner, string button)
        {
            // Fetches the button on the UI thread; its Enabled and Visible are then polled through
            // WaitFor.
            Button b = Ui(() => Field<Button>(owner, button));
            // The wait matters because PerformClick does nothing on a button that cannot be
            // selected. Clicking a disabled or hidden button would have no effect and report
            // nothing.
            Assert.True(WaitFor(() => b.Enabled && b.Visible), button + " is not enabled");
            Ui(() => b.PerformClick());
        }

        /// <summary>Waits until the unit is no longer busy and the status box shows success or failure; returns its text.</summary>
        public string WaitForStatus(Device unit, int timeoutMs = 20000)
        {
            // One status box on the options form serves every unit, and its colour marks the
            // result.
            RichTextBox status = Field<RichTextBox>(Main.ProductionOptionForm, "configSettingsStatusTxtBox");
            // Light green or red counts as a finished job, and the unit must also no longer be
            // busy.
            Assert.True(WaitFor(() => !unit.IsBusy && (status.BackColor == System.Drawing.Color.LightGreen || status.BackColor == System.Drawing.Color.Red), timeoutMs),
                "no result: " + Ui(() => status.Text));
            // Resets the colour right after reading the text, so the next call cannot take this
            // result for its own.
            return Ui(() => { string text = status.Text; status.BackColor = System.Drawing.SystemColors.Control; return text; });
        }

        /// <summary>Sends commands to the unit (0x12 first) and waits for its answers.</summary>
        public void SendToUnit(MiWiFriend unit, params byte[][] commands)
        {
            var done = new ManualResetEvent(false);
            bool ok = false;
            // Each command becomes a radio message addressed to the unit, in the order given.
            var messages = commands.Select(c => (CytaDor.Communication.Messages.Message)new CytaDor.Communication.Messages.RadioTxMessage(unit, c)).ToList();
            var sender = new CytaDor.Communication.MessageListSender.BacMessageListDataSender(unit, messages, "failed", "done");
            // Success sets ok before signalling; failure only signals, so ok stays false.
            sender.MsgListSendSuccess += (s, n, t) => { ok = true; done.Set(); };
            sender.MsgListSendFail += (s, n, t) => done.Set();
            sender.StartTransmission();
            // Times out after 20 s. A timeout and a failure both fail the assertion.
            Assert.True(done.WaitOne(20000) && ok, "the unit did not answer");
        }

        public void Ui(Action action)
        {
            // Control.Invoke runs the action on the UI thread and waits for it. An exception
            // thrown there is rethrown on the calling thread.
            Main.Invoke(action);
        }

        public T Ui<T>(Func<T> func)
        {
            // The delegate's result comes back as object and is cast to T.
            return (T)Main.Invoke(func);
        }

        public bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            // The deadline is counted from the call, for example 10 s by default.
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            // The condition is evaluated on the UI thread each round, every 50 ms, until it holds
            // or the time runs out.
            while (!Ui(condition))
            {
                // A UI-thread failure ends the wait at once as an exception, not as a timeout.
                if (_failure != null)
                    throw new Exception("failed on the UI thread", _failure);
                // Returns false rather than throwing, so callers fail through Assert.True with
                // their own message.
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>The texts of the message boxes shown (and closed) since the last call.</summary>
        public List<string> TakeDialogs()
        {
            lock (_dialogs)
            {
                // The copy and the clear happen under one lock, so no text added between them is
                // lost.
                var shown = _dialogs.ToList();
                _dialogs.Clear();
                return shown;
            }
        }

        /// <summary>The next modal dialog with a button of this text is answered with it (a file dialog gets the file name first).</summary>
        public void Answer(string button, string fileName = null)
        {
            // Locked because the timer reads the queue on the UI thread.
            lock (_answers)
                _answers.Enqueue(Tuple.Create(button, fileName));
        }

        private void CloseDialogs()
        {
            // Only modal forms are handled. The list is copied first because closing a form
            // changes Application.OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                Tuple<string, string> answer;
                // Peeks without removing, so an answer stays queued until a dialog with its button
                // appears.
                lock (_answers)
                    answer = _answers.Count > 0 ? _answers.Peek() : null;
                // Button texts are compared with their & mnemonic markers removed, so &Save
                // matches Save.
                Button button = answer == null ? null : Find<Button>(form).FirstOrDefault(b => b.Text.Replace("&", "") == answer.Item1);
                if (button != null)
                {
                    lock (_answers)
                        _answers.Dequeue();
                    if (answer.Item2 != null)
                        Find<ComboBox>(form).First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = answer.Item2;
                    button.PerformClick();
                    // An answered dialog is not also recorded as a message box.
                    continue;
                }
                // Unanswered modal forms other than message boxes are left open.
                if (!form.GetType().Name.Contains("MessageBox"))
                    continue;
                // The text comes from the message box's private msgbox_text field. If that field
                // is missing, only the caption is recorded.
                FieldInfo text = form.GetType().GetField("msgbox_text", Private);
                lock (_dialogs)
                    _dialogs.Add(form.Text + ": " + text?.GetValue(form));
                // Closing it releases the code that showed the box, which then continues.
                form.Close();
            }
        }

        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            // Depth-first: each child is yielded before its own descendants.
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T inner in Find<T>(child))
                    yield return inner;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            // Looks up a public or private instance field on the object's runtime type. Private
            // fields declared only on a base class are not found this way, and a missing name
            // throws at GetValue.
            return (T)owner.GetType().GetField(name, Private | BindingFlags.Public).GetValue(owner);
        }

        public void Dispose()
        {
            // The transceiver is first disconnected as the device tree's "Safely disconnect" does, so no unit
            // reports to the device list once the window is gone.
            Ui(() =>
            {
                MiWiDeviceListForm list = Main.MiWiDeviceListTreeForm;
                // The transceiver nodes are copied first, since disconnecting removes them from
                // the tree during the loop.
                foreach (TreeNode node in list.MiWiDeviceTree.Nodes.Cast<TreeNode>().Where(n => n.Tag is ISTransiever).ToList())
                {
                    foreach (TreeNode unit in node.Nodes)
                        (unit.Tag as MiWiFriend)?.ResetSettingChanged();
                    // The node is selected first, as a click on it would do, before the private
                    // disconnect handler runs.
                    SelectNode(list, node);
                    typeof(MiWiDeviceListForm).GetMethod("DisconnectUSBDevice", Private).Invoke(list, new object[] { null, EventArgs.Empty });
                }
            });
            // Gone once the device list's remove handler has run to its last steps: the node out of the tree and the
            // selection cleared, so no unit or dongle is left subscribed to the window.
            Func<bool> transceiverGone = () => !Main.PortHandler.AttachedUSBSerialDevices.ToList().OfType<ISTransiever>().Any()
                && !Main.MiWiDeviceListTreeForm.MiWiDeviceTree.Nodes.Cast<TreeNode>().Any(n => n.Tag is ISTransiever)
                && Field<Device>(Main.ProductionOptionForm, "_selectedDevice") == null;
            // The result is not asserted; a transceiver that is still present is handled below.
            WaitFor(transceiverGone);
            Stubs.TransceiverStandIn.SwitchOff();
            // A unit that the stand-in switched on again before the last one was shut down keeps the transceiver. Unplugged,
            // the next scan drops it with its units, whose timeouts would otherwise report to the closed window.
            if (!Ui(transceiverGone))
            {
                // Clicks the refresh menu item, whose scan drops the transceiver.
                Ui(() => Field<ToolStripMenuItem>(Main, "refreshDongleToolStripMenuItem").PerformClick());
                // Also waits for the port manager's thread to end.
                WaitFor(() => transceiverGone() && !Main.PortHandler.SerialPortManagerThread.IsAlive);
            }
            TestEnvironment.OnUiThread(() =>
            {
                // On the UI thread, disposes the timer, closes the window, unhooks the exception
                // handler and restores the message box owner.
                _dialogTimer.Dispose();
                Main.Close();
                Application.ThreadException -= OnThreadException;
                MessageBoxForm.SetValue(null, _previousMessageBoxForm);
            });
        }
    }
}
