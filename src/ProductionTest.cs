/*
 * Runs a chosen set of production tests against one selected wireless unit and drives a test
 * fixture through a DAQ controller, all from one Windows Forms window. SetDevice stores the unit
 * and enables the PCB radio buttons that its device type allows. The checked radio button sets
 * SelectedPcbType, which picks the static checkbox list to enable and check. The run button goes
 * through PrepareTest, which builds ITest objects from the checked boxes, then RunTest awaits them
 * in order and colours each result box. ShowFinalResult folds those colours into one verdict.
 * TestingInProgress, cancelationToken, MiWiDevice and SelectedPcbType are the state shared across
 * the GUI handlers and the async run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CytaDor;
using CytaDor.Devices;
using CytaDor.Properties;
using CytaDor.ProductionTests;
using CytaDor.ProductionTests.Tests;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;
using NLog;

namespace CytaDor
{
    /// <summary>
    /// The overall verdict is not kept as data: it is read back from the background colours of each
    /// test's result textbox.
    /// </summary>
    public class ProductionTest : Form
    {
        private enum PcbTypes { BacS7, BacV5, HUD, Display }
        /// <summary>
        /// Defaults to BacS7, the first enum member, until hardwareRadioChanged sees a checked
        /// radio button.
        /// </summary>
        private PcbTypes SelectedPcbType;
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Created at field initialisation, before the constructor body, and handed to every test
        /// instance, so all tests share one fixture connection.
        /// </summary>
        private DAQController TestFixtureDaqController = new DAQController();
        /// <summary>
        /// Null means no unit is selected; runTestButton_Click does nothing while it is null, and
        /// UpdateGuiControls keeps the run button disabled.
        /// </summary>
        private MiWiFriend MiWiDevice;
        /// <summary>
        /// Set true in PrepareTest and false in CancelTest and ShowFinalResult. SetDevice ignores
        /// new units while it is true.
        /// </summary>
        private bool TestingInProgress;
        /// <summary>
        /// False means the next click of CheckBoxOffButton unchecks the selected PCB's boxes, and
        /// true means it re-checks them.
        /// </summary>
        private bool checkboxOnOff = false;

        /// <summary>
        /// These four colours double as result states. ShowFinalResult compares BackColor against
        /// them, so they must stay distinct from each other.
        /// </summary>
        private System.Drawing.Color succesColor = Color.LawnGreen;
        private System.Drawing.Color failedColor = Color.Red;
        private System.Drawing.Color warningColor = Color.Orange;
        private System.Drawing.Color defaultColor = Color.White;

        private List<CytaDor.ProductionTests.TestResult> testResultList = new List<CytaDor.ProductionTests.TestResult>();
        /// <summary>
        /// Replaced by a new source for every run in PrepareTest. CancelTest and OnClosing signal
        /// it.
        /// </summary>
        private CancellationTokenSource cancelationToken;

        /// <summary>
        /// Shown whenever a fixture write returns false or throws.
        /// </summary>
        private string errMessage = "Connect the test fixture";

        //List of checkboxes for the different pcb
        static List<CheckBox> _bacV5Checkboxes;
        /// <summary>
        /// The lists are static, so every instance shares them. Each constructor rebuilds them to
        /// point at its own form's controls.
        /// </summary>
        static List<CheckBox> _bacS7Checkboxes;
        static List<CheckBox> _displayCheckboxes;
        static List<CheckBox> _hudCheckboxes;

        public CytaDor.Communication.LordaDexSerialPort.SerialPortHandler PortHandler
        {
            get;
            private set;
        }

        public ProductionTest(CytaDor.Communication.LordaDexSerialPort.SerialPortHandler a_porthandler)
        {
            this.InitializeComponent();
            this.CreateControl(); //to make the form Invonkeable

            this.PortHandler = a_porthandler;

            try
            {
                // A false return and an exception both show the same message. Construction carries
                // on either way, so the form opens without a working fixture.
                if (!TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ICD3Enabled))
                {
                    LordaDexMessageBox.Show(errMessage, false);
                }
            }
            catch (Exception ex)
            {
                LordaDexMessageBox.Show(errMessage, false);
                logger.Error(ex);
            }



            TestingInProgress = false;

            // This must run after InitializeComponent because the lists hold the designer's
            // controls. UpdateGuiControls then enables the selected PCB's boxes and disables and
            // unchecks the rest.
            SetupCheckBoxLists();
            UpdateGuiControls(false);
        }

        private void SetupCheckBoxLists()
        {
            // These lists fix which checkboxes belong to each board type. S7 is the V5 set plus
            // UltraSoundCheckBox. Both include chkShowOnStartup, so CheckCheckboxesForSelectedPcb
            // checks and unchecks it along with the test boxes.
            _bacV5Checkboxes = new List<CheckBox>() { displayCheck, currentCheck, chkSoundCheck, pressureSensorCheck, eepromCheck, rtcCheck,chkVoltageRegulator, LEDTestCheckBox, TelDAQInCheckBox, TelDAQOutCheckBox, BatteriTestCheckBox, LedPowerCheckBox, ICPowerCheckbox,P1PWRTest, ADSUCheckBox,chkShowOnStartup };
            _bacS7Checkboxes = new List<CheckBox>() { displayCheck, UltraSoundCheckBox, currentCheck, chkSoundCheck, pressureSensorCheck, eepromCheck, rtcCheck, chkVoltageRegulator, LEDTestCheckBox, TelDAQInCheckBox, TelDAQOutCheckBox, BatteriTestCheckBox, LedPowerCheckBox, ICPowerCheckbox, P1PWRTest, ADSUCheckBox,chkShowOnStartup };
            // HUD is the only list containing serviceCheck and LightToDIGCheckBox. The display
            // board gets just three tests.
            _hudCheckboxes = new List<CheckBox>() { LEDTestCheckBox, eepromCheck, currentCheck,LightToDIGCheckBox,ICPowerCheckbox,serviceCheck };
            _displayCheckboxes = new List<CheckBox>() { LEDTestCheckBox,ADSUCheckBox,displayCheck };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The null-conditional skips the block when no run was ever prepared. Comparing with
            // false also skips a source that is already cancelled.
            if(cancelationToken?.IsCancellationRequested == false)
            {
                cancelationToken.Cancel();
                cancelationToken.Dispose();
                cancelationToken = null;
            }
      
            // Persists the checkbox state on every close, whatever happened during the session.
            GarraTixSettings.Default.ShowProductionTestAtStartup = chkShowOnStartup.Checked;
            GarraTixSettings.Default.Save();
            base.OnClosing(e);
        }

        /// <summary>
        /// sets the device that will be tested
        /// </summary>
        /// <param name="unit">The unit to be tested</param>
        public void SetDevice(CytaDor.Devices.IMiwiUnit unit)
        {
            // A unit arriving mid-run is ignored so that the running tests keep the unit they were
            // built with.
            if (TestingInProgress)
                return;

            if (unit is MiWiFriend friend)
            {
                // A unit whose DeviceType is 0, and any unit that is not a MiWiFriend, are treated
                // as no unit and clear the selection.
                if (friend.DeviceType != 0)
                {
                    MiWiDevice = friend;
                    EnableControlsOnSetDevice(true, unit, MiWiDevice.EUI.ToString());
                    if (autoTestStartCheckBox.Checked)
                    {
                        // The auto-start path calls the click handler directly; the handler never
                        // reads its event args, so null is fine. The button reads "Start Test"
                        // here because TestingInProgress is false, so the call goes to
                        // PrepareTest.
                        runTestButton_Click(this, null);
                    }
                }
                else
                    ClearDevice();
            }
            else
                ClearDevice();
        }

        /// <summary>
        /// Clears the device that is being tested
        /// </summary>
        public void ClearDevice()
        {
            // The null assignment happens under the lock that MiWiDeviceListForm exposes.
            lock (MiWiDeviceListForm.FriendLock)
            {
                if (MiWiDevice != null)
                {
                    MiWiDevice = null;
                }
            }

            // MiWiDevice is null here, so EnableValidPcbRadioButtons takes its default branch,
            // which disables the PCB group and unchecks every radio button.
            EnableControlsOnSetDevice(false, MiWiDevice, string.Empty);
        }

        /// <summary>
        /// Clears all Textboxes
        /// </summary>
        private void ResetAllTextBoxes()
        {
            // Only RichTextBoxes that are direct children of the two groups are reached, plus the
            // three summary boxes below.
            foreach (var textbox in internalTestsGroup.Controls.OfType<RichTextBox>())
            {
                ClearTextBox(textbox);
            }

            foreach (var textbox in externalTestsGroup.Controls.OfType<RichTextBox>())
            {
                ClearTextBox(textbox);
            }

            ClearTextBox(generalInfoTextBox);
            ClearTextBox(TestResultTextBox);
            ClearTextBox(failedMessagesTextBox);
        }

        /// <summary>
        /// Starts tests that are checked in the gui.
        /// </summary>
        private void runTestButton_Click(object sender, EventArgs e)
        {
            // The button label doubles as run state. PrepareTest sets it to "Cancel", and
            // CancelTest and ShowFinalResult set it back, so the literals must stay in step with
            // this comparison.
            if (btnRunTest.Text.CompareTo("Cancel") == 0)
            {
                CancelTest();
                return;
            }

            if (MiWiDevice != null)
            {
                var tests = PrepareTest();
                // Null means no test checkbox was checked, and in that case nothing is marked as
                // running.
                if (tests != null)
                {
                    RunTest(tests);
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Collects the cehcked tests, ads them to a <see cref="List{ITest}"/> and returns the list.
        /// </summary>
        /// <returns></returns>
        private List<ITest> PrepareTest()
        {
            try
            {
                // Fixture power-off failures are logged and shown, but the run still goes ahead.
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff);
            }
            catch (Exception ex)
            {

                logger.Error(ex);
                LordaDexMessageBox.Show(errMessage, false);
            }
               
            cancelationToken = new CancellationTokenSource();
            cancelationToken.Token.ThrowIfCancellationRequested();

            List<ITest> testsToRun = collectSelectedTests();

            // This returns before TestingInProgress or the button change, so an empty selection
            // leaves the GUI idle.
            if (testsToRun.Count == 0)
            {
                return null;
            }

            // The flag must be set before setControllStateTestRun, because that method passes it
            // to UpdateGuiControls to lock the checkboxes and the PCB group.
            TestingInProgress = true;
            setControllStateTestRun();
            testResultList.Clear();
            btnRunTest.Text = "Cancel";

            // PrepareTest can be reached from SetDevice as well as from the click handler, so the
            // UI reset is marshalled when needed.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    InfoPicBox.Image = null;
                    failedMessagesTextBox.Text = "";
                    failedMessagesTextBox.BackColor = defaultColor;
                });
            }
            else
            {
                InfoPicBox.Image = null;
                failedMessagesTextBox.Text = "";
                failedMessagesTextBox.BackColor = defaultColor;
            }

            return testsToRun;
        }

        /// <summary>
        /// Cancels the tests
        /// </summary>
        private void CancelTest()
        {
            // The running test sees this through the token captured in RunTest. That loop then
            // ends, either by catching OperationCanceledException or by getting TEST_CANCELED.
            cancelationToken.Cancel();
          
            TestingInProgress = false;
            // Invoke is synchronous, so the labels are reset before UpdateGuiControls re-enables
            // the checkboxes.
            this.Invoke((MethodInvoker)delegate
            {
                btnRunTest.Text = "Start Test";
                InfoPicBox.Image = null;
                generalInfoTextBox.Text = "Test Canceled";
                TestResultTextBox.Text = "Test Canceled";
            });

            UpdateGuiControls(TestingInProgress);
            try
            {
                // Restores the fixture's idle output. A failure here is only logged.
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ICD3Enabled);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }


        /// <summary>
        /// Collects the checked tests and adds them to a list
        /// </summary>
        /// <returns></returns>
        private List<ITest> collectSelectedTests()
        {
            // The order of these checks is the execution order, from Display first to current
            // consumption last. The order inside the checkbox lists has no effect on it.
            var result = new List<ITest>();

            if (displayCheck.Checked)
            {
              
                result.Add(new DisplayTest(MiWiDevice, txtDisplay, displayCheck, TestFixtureDaqController));
                
            }

            if (serviceCheck.Checked)
            {
                result.Add(new ServiceKeyTest(MiWiDevice, txtServiceKey, serviceCheck, TestFixtureDaqController));
            }
            if (chkVoltageRegulator.Checked)
            {
               
                result.Add(new checkVoltageRegulatorTest(MiWiDevice, txtVoltageRegulator, chkVoltageRegulator, TestFixtureDaqController));
            }
            if (TelDAQOutCheckBox.Checked)
            {
                result.Add(new DaqoutTest(MiWiDevice, txtTelDAQOut, TelDAQOutCheckBox, TestFixtureDaqController));
            }
            if (TelDAQInCheckBox.Checked)
            {
                result.Add(new DaqInTest(MiWiDevice, txtTelDAQIn, TelDAQInCheckBox, TestFixtureDaqController));
            }

            if (LedPowerCheckBox.Checked)
            {
                result.Add(new LedPowerTest(MiWiDevice, txtLedPower, LedPowerCheckBox, TestFixtureDaqController));
            }
            if (ICPowerCheckbox.Checked)
            {
                result.Add(new IcVoltageTest(MiWiDevice, txtIcVoltage, ICPowerCheckbox, TestFixtureDaqController));
            }

            if (P1PWRTest.Checked)
            {
                result.Add(new P1PowerTest(MiWiDevice, txtP1PWRTest, P1PWRTest, TestFixtureDaqController));
            }

            if (LEDTestCheckBox.Checked)
            {
                // LedTest takes the picture box and the Display radio state instead of a checkbox.
                result.Add(new LedTest(MiWiDevice, LEDTestTextBox, rbtnDisplay.Checked, InfoPicBox, TestFixtureDaqController));
            }


            if (ADSUCheckBox.Checked)
            {
                result.Add(new AdsuTest(MiWiDevice, txtAdsu, ADSUCheckBox, TestFixtureDaqController));
            }

            if (rtcCheck.Checked)
            {
                result.Add(new RtcTest(MiWiDevice, txtRtc, rtcCheck, TestFixtureDaqController));
            }

            if (eepromCheck.Checked)
            {
                result.Add(new EepromTest(MiWiDevice, txtEeprom, eepromCheck, TestFixtureDaqController));
            }

            if (BatteriTestCheckBox.Checked)
            {
                // BatteryTest, and SoundTest below, receive whether the S7 board is selected.
                result.Add(new BatteryTest(MiWiDevice, txtMeasureBattery, BatteriTestCheckBox, TestFixtureDaqController, rbtnS7.Checked));
            }

            if (UltraSoundCheckBox.Checked)
            {
                result.Add(new UltrasoundTest(MiWiDevice, txtUltraSound, UltraSoundCheckBox, TestFixtureDaqController));
            }

            if (pressureSensorCheck.Checked)
            {
                result.Add(new PressureSensorTest(MiWiDevice, txtPressureSensor, pressureSensorCheck, TestFixtureDaqController));
            }

            if (chkSoundCheck.Checked)
            {
                result.Add(new SoundTest(MiWiDevice, txtSoundCheck, chkSoundCheck, rbtnS7.Checked, TestFixtureDaqController));
            }

            if (LightToDIGCheckBox.Checked)
            {
                result.Add(new LightToDigitalTest(MiWiDevice, LightToDigTextBox, LightToDIGCheckBox, TestFixtureDaqController));
            }

            if (currentCheck.Checked)
            {
                // TestCurrent is the only test built without its checkbox.
                result.Add(new TestCurrent(MiWiDevice, currentTextBox, TestFixtureDaqController));
            }


            return result;
        }

        /// <summary>
        /// Runs each test in the list
        /// </summary>
        /// <param name="productionTests"></param>
        private async void RunTest(List<ITest> productionTests)
        {

            // The log is cleared so that SaveLog in ShowFinalResult holds only this run's entries.
            ProductionTestLog.Clear();
            // CancellationToken is a struct, so the loop keeps this run's token even if the field
            // is later replaced or set to null.
            var token = cancelationToken.Token;

            foreach (var test in productionTests)
            {
                TestResult res;

                try
                {
                    // Without ConfigureAwait, the continuation resumes on the captured WinForms
                    // context, so the code after the await runs on the UI thread.
                    res = await test.Run(token);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation thrown by a test stops the remaining tests. Control still
                    // reaches ShowFinalResult after the loop.
                    break;
                }

                // The form may have been closed during the await. Stopping here avoids Invoke on a
                // disposed form.
                if (IsDisposed)
                {
                    break;
                }

                // Each known result sets the box colour and text. Only TEST_NO_ANSWER also writes
                // a log entry. Any other result leaves the box unchanged.
                Invoke((MethodInvoker)delegate
                {
                    if (res == TestResult.TEST_FAIL)
                    {
                        test.ConnectedTextbox.BackColor = failedColor;
                        test.ConnectedTextbox.Text = test.FailureMessage;
                    }
                    else if (res == TestResult.TEST_SUCCESS)
                    {
                        test.ConnectedTextbox.BackColor = succesColor;
                        test.ConnectedTextbox.Text = test.SuccessMessage;
                    }
                    else if (res == TestResult.TEST_NO_ANSWER)
                    {
                        test.ConnectedTextbox.BackColor = warningColor;
                        test.ConnectedTextbox.Text = test.NoAnswerMessage;
                        ProductionTestLog.Add(new productionTestComment
                        {
                            Test = test.Name,
                            Comment = "no answer from test"
                        });
                    }
                    else if (res == TestResult.TEST_CANCELED)
                    {
                        test.ConnectedTextbox.BackColor = failedColor;
                        test.ConnectedTextbox.Text = "Test Canceled";
                    }
                    else if (res == TestResult.TEST_ERROR)
                    {
                        test.ConnectedTextbox.BackColor = failedColor;
                        test.ConnectedTextbox.Text = "Error while performing test";
                    }
                });

                // A test that reports cancellation ends the run, just as a thrown cancellation
                // does.
                if (res == TestResult.TEST_CANCELED)
                {
                    break;
                }

                // Last() compares by reference, so the pause falls only between tests: three tests
                // give two pauses. Thread.Sleep blocks the thread running this loop, which is the
                // UI thread after the await.
                if (test != productionTests.Last())
                {
                    Thread.Sleep(TestConstants.SleepBetweenTests);
                }
            }

            if (IsDisposed)
            {
                return;
            }

            // This is reached after a normal finish and after a break, but not after the form is
            // disposed.
            ShowFinalResult(productionTests);
        }

        /// <summary>
        /// Checks if a test is running.
        /// </summary>
        /// <returns></returns>
        public bool IsTestRunning()
        {
            return TestingInProgress;
        }

        /// <summary>
        /// The first click unchecks the selected PCB's boxes and relabels the button; the second
        /// re-checks them. Switching PCB does not reset checkboxOnOff.
        /// </summary>
        private void CheckBoxOffButton_Click(object sender, EventArgs e)
        {
            if (!checkboxOnOff)
            {
                CheckCheckboxesForSelectedPcb(false);
                checkboxOnOff = true;
                CheckBoxOffButton.Text = "Checkbox enabled";
            }
            else
            {
                CheckCheckboxesForSelectedPcb(true);
                checkboxOnOff = false;
                CheckBoxOffButton.Text = "Checkbox disabled";

            }
        }

        /// <summary>
        /// Enave gui controls when a device has been selected
        /// </summary>
        /// <param name="enable"></param>
        /// <param name="unit"></param>
        /// <param name="deviceNameString"></param>
        private void EnableControlsOnSetDevice(bool enable, IMiwiUnit unit, string deviceNameString)
        {
            // An empty deviceNameString, as sent from ClearDevice, blanks the label.
            Invoker.Gui(this, () =>
            {
                deviceNameLable.Text = deviceNameString;
                btnRunTest.Enabled = enable;
            });

            // Changing the checked radio button here raises hardwareRadioChanged, which updates
            // SelectedPcbType and re-checks that PCB's boxes.
            EnableValidPcbRadioButtons(unit);
            UpdateGuiControls(false);

          
        }

        /// <summary>
        /// This is called with TestingInProgress already true, so UpdateGuiControls disables every
        /// checkbox before the summary boxes show the in-progress state.
        /// </summary>
        private void setControllStateTestRun()
        {
            ClearAllTextBoxes();
            UpdateGuiControls(TestingInProgress);
            Invoker.Gui(this, () =>
            {
                generalInfoTextBox.Text = "Tests started";
                TestResultTextBox.Text = "Test in progress";
                TestResultTextBox.BackColor = Color.Gray;
            });
        }

        /// <summary>
        /// Shows the result of te test in the result text box
        /// </summary>
        /// <param name="productionTests"></param>
        private void ShowFinalResult(List<ITest> productionTests)
        {
            // The verdict starts as success. The first red box wins and stops the scan, and orange
            // counts only while no red is found. For example, green, orange, red gives red, and
            // green, orange gives orange. Tests the loop never reached keep whatever colour their
            // box already had.
            Color finalResultColor = succesColor;
            string FinalResultText = string.Empty;

            TestingInProgress = false;
            try
            {
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ICD3Enabled);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            UpdateGuiControls(TestingInProgress);

            foreach (var test in productionTests)
            {
                if (test.ConnectedTextbox.BackColor == failedColor)
                {
                    finalResultColor = failedColor;
                    break;
                }
                else if (test.ConnectedTextbox.BackColor == warningColor)
                {
                    finalResultColor = warningColor;
                }
            }

            if (finalResultColor == warningColor)
            {
                // No-answer results give a warning verdict, but the log is saved only on a failed
                // verdict, so no-answer entries are written only when some test also failed.
                FinalResultText = "The test failed because the unit\ndid not respond on any of the test cases";
            }
            else if (finalResultColor == succesColor)
            {
                FinalResultText = "The unit passed";
            }
            else
            {
                FinalResultText = "The unit did not pass";
                ProductionTestLog.SaveLog();
            }


            // This replaces any text CancelTest wrote, because ShowFinalResult also runs after a
            // cancelled loop.
            Invoke((MethodInvoker)delegate
            {
                btnRunTest.Text = "Start Test";
                TestResultTextBox.BackColor = finalResultColor;
                TestResultTextBox.Text = FinalResultText;
            });
        }

        /// <summary>
        /// Switching radio buttons raises this twice: once for the button losing its check and once
        /// for the one gaining it. Only the checked one changes SelectedPcbType, but both calls
        /// refresh the controls and re-check boxes, which undoes any manual unchecking.
        /// </summary>
        private void hardwareRadioChanged(object sender, EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            if (btn.Checked)
            {
                if (btn == rbtnBacV5)
                {
                    SelectedPcbType = PcbTypes.BacV5;
                }
                else if (btn == rbtnDisplay)
                {
                    SelectedPcbType = PcbTypes.Display;
                }
                else if (btn == rbtnHUD)
                {
                    SelectedPcbType = PcbTypes.HUD;
                }
                else if (btn == rbtnS7)
                {
                    SelectedPcbType = PcbTypes.BacS7;
                }

            }
            UpdateGuiControls(TestingInProgress);
            CheckCheckboxesForSelectedPcb(true);
        }

        private void UpdateGuiControls(bool TestStarted)
        {
            // While running, checkboxes directly on the form, such as auto-start and
            // show-on-startup, are locked along with the test boxes. The run button stays enabled
            // because it now acts as Cancel.
            if (TestStarted)
            {
                foreach (var checkbox in this.Controls.OfType<CheckBox>())
                {
                    checkbox.Enabled = false;
                }

                foreach (var checkbox in GetAllTestCheckboxes())
                {
                    checkbox.Enabled = false;
                }

                btnRunTest.Enabled = true;
                CardgroupBox.Enabled = false;

            }
            else
            {
                foreach (var item in this.Controls.OfType<CheckBox>())
                {
                    item.Enabled = true;
                }

                // For example, with HUD selected, displayCheck is disabled and unchecked while
                // serviceCheck is enabled. A box left unchecked here stays out of
                // collectSelectedTests.
                var otherTests = GetAllTestCheckboxes().Except(GetSelectedPcbTestCheckboxes());
                foreach (var item in GetSelectedPcbTestCheckboxes())
                {
                    item.Enabled = true;
                }

                foreach (var item in otherTests.OfType<CheckBox>())
                {
                    item.Enabled = false;
                    item.Checked = false;
                }

                EnableValidPcbRadioButtons(MiWiDevice);

                // Outside a run, the button is usable only when a unit is selected.
                btnRunTest.Enabled = MiWiDevice == null ? false : true;

            }

        }

        /// <summary>
        /// Clears all the textboxes.
        /// </summary>
        private void ClearAllTextBoxes()
        {
        }

        /// <summary>
        /// This resets to the white default, not to the Info colour the designer gives the boxes.
        /// </summary>
        private void ClearTextBox(RichTextBox textbox)
        {
            textbox.BackColor = defaultColor;
            textbox.Text = String.Empty;
        }

        private void EnableValidPcbRadioButtons(IMiwiUnit selectedUnit)
        {
            // A null unit maps to byte.MaxValue so that it falls into the default branch.
            byte milFreindPcbType = selectedUnit == null ? byte.MaxValue : selectedUnit.DeviceType;
            CardgroupBox.Enabled = true;
            switch (milFreindPcbType)
            {
                // For device type 0x01, the three non-HUD boards are offered. If none of them is
                // checked, for example because HUD was, S7 becomes the checked one.
                case 0x01:
                    rbtnBacV5.Enabled = true;
                    rbtnDisplay.Enabled = true;
                    rbtnS7.Enabled = true;
                    rbtnHUD.Enabled = false;
                    if (!rbtnBacV5.Checked && !rbtnS7.Checked && !rbtnDisplay.Checked)
                        rbtnS7.Checked = true;
                    break;
                // Device type 0x04 allows only HUD and forces it checked; return here behaves like
                // break.
                case 0x04:
                    rbtnBacV5.Enabled = false;
                    rbtnDisplay.Enabled = false;
                    rbtnS7.Enabled = false;
                    rbtnHUD.Enabled = true;
                    rbtnHUD.Checked = true;
                    return;
                default:
                    // Any other type disables the group and unchecks every radio button.
                    // SelectedPcbType keeps its last value because hardwareRadioChanged only
                    // assigns when a button is checked.
                    CardgroupBox.Enabled = false;
                    foreach (var item in CardgroupBox.Controls.OfType<RadioButton>())
                    {
                        item.Checked = false;
                    }
                    break;
            }
        }

        private void CheckCheckboxesForSelectedPcb(bool check)
        {
            foreach (var item in GetSelectedPcbTestCheckboxes())
            {
                item.Checked = check;
            }
        }

        /// <summary>
        /// This returns the shared static list itself, so callers that add or remove items change
        /// it for every later call.
        /// </summary>
        private List<CheckBox> GetSelectedPcbTestCheckboxes()
        {
            switch (SelectedPcbType)
            {
                case PcbTypes.BacS7:
                    return _bacS7Checkboxes;
                case PcbTypes.BacV5:
                    return _bacV5Checkboxes;
                case PcbTypes.HUD:
                    return _hudCheckboxes;
                case PcbTypes.Display:
                    return _displayCheckboxes;
                default:
                    // Only reached for a value outside the four enum members. It gives a fresh
                    // empty list, so nothing gets enabled or checked.
                    return new List<CheckBox>();
            }
        }

        /// <summary>
        /// Only direct children of the two groups are collected, so form-level checkboxes such as
        /// chkShowOnStartup never appear in it.
        /// </summary>
        private List<CheckBox> GetAllTestCheckboxes()
        {
            var result = new List<CheckBox>();
            result.AddRange(externalTestsGroup.Controls.OfType<CheckBox>());
            result.AddRange(internalTestsGroup.Controls.OfType<CheckBox>());
            return result;
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this branch runs only if
            // something else fills it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductionTest));
			this.displayCheck = new System.Windows.Forms.CheckBox();
			this.serviceCheck = new System.Windows.Forms.CheckBox();
			this.txtDisplay = new System.Windows.Forms.RichTextBox();
			this.txtServiceKey = new System.Windows.Forms.RichTextBox();
			this.generalInfoTextBox = new System.Windows.Forms.RichTextBox();
			this.btnRunTest = new System.Windows.Forms.Button();
			this.selectedDeviceLable = new System.Windows.Forms.Label();
			this.deviceNameLable = new System.Windows.Forms.Label();
			this.TestResultTextBox = new System.Windows.Forms.RichTextBox();
			this.externalTestsGroup = new System.Windows.Forms.GroupBox();
			this.TelDAQInCheckBox = new System.Windows.Forms.CheckBox();
			this.txtTelDAQIn = new System.Windows.Forms.RichTextBox();
			this.txtP1PWRTest = new System.Windows.Forms.RichTextBox();
			this.TelDAQOutCheckBox = new System.Windows.Forms.CheckBox();
			this.P1PWRTest = new System.Windows.Forms.CheckBox();
			this.txtTelDAQOut = new System.Windows.Forms.RichTextBox();
			this.currentTextBox = new System.Windows.Forms.RichTextBox();
			this.txtLedPower = new System.Windows.Forms.RichTextBox();
			this.chkVoltageRegulator = new System.Windows.Forms.CheckBox();
			this.LedPowerCheckBox = new System.Windows.Forms.CheckBox();
			this.txtVoltageRegulator = new System.Windows.Forms.RichTextBox();
			this.currentCheck = new System.Windows.Forms.CheckBox();
			this.txtIcVoltage = new System.Windows.Forms.RichTextBox();
			this.ICPowerCheckbox = new System.Windows.Forms.CheckBox();
			this.LEDTestTextBox = new System.Windows.Forms.RichTextBox();
			this.LEDTestCheckBox = new System.Windows.Forms.CheckBox();
			this.internalTestsGroup = new System.Windows.Forms.GroupBox();
			this.LightToDigTextBox = new System.Windows.Forms.RichTextBox();
			this.LightToDIGCheckBox = new System.Windows.Forms.CheckBox();
			this.txtAdsu = new System.Windows.Forms.RichTextBox();
			this.ADSUCheckBox = new System.Windows.Forms.CheckBox();
			this.txtMeasureBattery = new System.Windows.Forms.RichTextBox();
			this.BatteriTestCheckBox = new System.Windows.Forms.CheckBox();
			this.txtUltraSound = new System.Windows.Forms.RichTextBox();
			this.UltraSoundCheckBox = new System.Windows.Forms.CheckBox();
			this.txtSoundCheck = new System.Windows.Forms.RichTextBox();
			this.txtPressureSensor = new System.Windows.Forms.RichTextBox();
			this.txtEeprom = new System.Windows.Forms.RichTextBox();
			this.txtRtc = new System.Windows.Forms.RichTextBox();
			this.chkSoundCheck = new System.Windows.Forms.CheckBox();
			this.pressureSensorCheck = new System.Windows.Forms.CheckBox();
			this.eepromCheck = new System.Windows.Forms.CheckBox();
			this.rtcCheck = new System.Windows.Forms.CheckBox();
			this.CardgroupBox = new System.Windows.Forms.GroupBox();
			this.rbtnDisplay = new System.Windows.Forms.RadioButton();
			this.rbtnHUD = new System.Windows.Forms.RadioButton();
			this.rbtnS7 = new System.Windows.Forms.RadioButton();
			this.rbtnBacV5 = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.CheckBoxOffButton = new System.Windows.Forms.Button();
			this.collBtnGroupBox = new System.Windows.Forms.GroupBox();
			this.InfoPicBox = new System.Windows.Forms.PictureBox();
			this.failedMessagesTextBox = new System.Windows.Forms.RichTextBox();
			this.autoTestStartCheckBox = new System.Windows.Forms.CheckBox();
			this.chkShowOnStartup = new System.Windows.Forms.CheckBox();
			this.externalTestsGroup.SuspendLayout();
			this.internalTestsGroup.SuspendLayout();
			this.CardgroupBox.SuspendLayout();
			this.collBtnGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.InfoPicBox)).BeginInit();
			this.SuspendLayout();
			// 
			// displayCheck
			// 
			this.displayCheck.AutoSize = true;
			this.displayCheck.Checked = true;
			this.displayCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.displayCheck.Location = new System.Drawing.Point(10, 29);
			this.displayCheck.Name = "displayCheck";
			this.displayCheck.Size = new System.Drawing.Size(60, 17);
			this.displayCheck.TabIndex = 1;
			this.displayCheck.Text = "Display";
			this.displayCheck.UseVisualStyleBackColor = true;
			// 
			// serviceCheck
			// 
			this.serviceCheck.AutoSize = true;
			this.serviceCheck.Checked = true;
			this.serviceCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.serviceCheck.Location = new System.Drawing.Point(10, 83);
			this.serviceCheck.Name = "serviceCheck";
			this.serviceCheck.Size = new System.Drawing.Size(82, 17);
			this.serviceCheck.TabIndex = 2;
			this.serviceCheck.Text = "Service key";
			this.serviceCheck.UseVisualStyleBackColor = true;
			// 
			// txtDisplay
			// 
			this.txtDisplay.BackColor = System.Drawing.SystemColors.Info;
			this.txtDisplay.Location = new System.Drawing.Point(135, 19);
			this.txtDisplay.Name = "txtDisplay";
			this.txtDisplay.ReadOnly = true;
			this.txtDisplay.Size = new System.Drawing.Size(137, 44);
			this.txtDisplay.TabIndex = 10;
			this.txtDisplay.Text = "";
			// 
			// txtServiceKey
			// 
			this.txtServiceKey.BackColor = System.Drawing.SystemColors.Info;
			this.txtServiceKey.Location = new System.Drawing.Point(135, 74);
			this.txtServiceKey.Name = "txtServiceKey";
			this.txtServiceKey.ReadOnly = true;
			this.txtServiceKey.Size = new System.Drawing.Size(137, 44);
			this.txtServiceKey.TabIndex = 11;
			this.txtServiceKey.Text = "";
			// 
			// generalInfoTextBox
			// 
			this.generalInfoTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.generalInfoTextBox.Location = new System.Drawing.Point(75, 60);
			this.generalInfoTextBox.Name = "generalInfoTextBox";
			this.generalInfoTextBox.ReadOnly = true;
			this.generalInfoTextBox.Size = new System.Drawing.Size(208, 47);
			this.generalInfoTextBox.TabIndex = 18;
			this.generalInfoTextBox.Text = "";
			// 
			// btnRunTest
			// 
			this.btnRunTest.Enabled = false;
			this.btnRunTest.Location = new System.Drawing.Point(907, 43);
			this.btnRunTest.Name = "btnRunTest";
			this.btnRunTest.Size = new System.Drawing.Size(118, 39);
			this.btnRunTest.TabIndex = 20;
			this.btnRunTest.Text = "Start Test";
			this.btnRunTest.UseVisualStyleBackColor = true;
			this.btnRunTest.Click += new System.EventHandler(this.runTestButton_Click);
			// 
			// selectedDeviceLable
			// 
			this.selectedDeviceLable.AutoSize = true;
			this.selectedDeviceLable.Location = new System.Drawing.Point(30, 21);
			this.selectedDeviceLable.Name = "selectedDeviceLable";
			this.selectedDeviceLable.Size = new System.Drawing.Size(72, 13);
			this.selectedDeviceLable.TabIndex = 21;
			this.selectedDeviceLable.Text = "Selected unit:";
			// 
			// deviceNameLable
			// 
			this.deviceNameLable.AutoSize = true;
			this.deviceNameLable.Location = new System.Drawing.Point(98, 21);
			this.deviceNameLable.Name = "deviceNameLable";
			this.deviceNameLable.Size = new System.Drawing.Size(84, 13);
			this.deviceNameLable.TabIndex = 22;
			this.deviceNameLable.Text = "No unit selected";
			// 
			// TestResultTextBox
			// 
			this.TestResultTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.TestResultTextBox.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TestResultTextBox.Location = new System.Drawing.Point(65, 513);
			this.TestResultTextBox.Name = "TestResultTextBox";
			this.TestResultTextBox.ReadOnly = true;
			this.TestResultTextBox.Size = new System.Drawing.Size(287, 189);
			this.TestResultTextBox.TabIndex = 23;
			this.TestResultTextBox.Text = "";
			// 
			// externalTestsGroup
			// 
			this.externalTestsGroup.Controls.Add(this.TelDAQInCheckBox);
			this.externalTestsGroup.Controls.Add(this.txtTelDAQIn);
			this.externalTestsGroup.Controls.Add(this.txtP1PWRTest);
			this.externalTestsGroup.Controls.Add(this.TelDAQOutCheckBox);
			this.externalTestsGroup.Controls.Add(this.P1PWRTest);
			this.externalTestsGroup.Controls.Add(this.txtTelDAQOut);
			this.externalTestsGroup.Controls.Add(this.currentTextBox);
			this.externalTestsGroup.Controls.Add(this.txtLedPower);
			this.externalTestsGroup.Controls.Add(this.chkVoltageRegulator);
			this.externalTestsGroup.Controls.Add(this.LedPowerCheckBox);
			this.externalTestsGroup.Controls.Add(this.txtVoltageRegulator);
			this.externalTestsGroup.Controls.Add(this.currentCheck);
			this.externalTestsGroup.Controls.Add(this.txtIcVoltage);
			this.externalTestsGroup.Controls.Add(this.ICPowerCheckbox);
			this.externalTestsGroup.Controls.Add(this.txtServiceKey);
			this.externalTestsGroup.Controls.Add(this.txtDisplay);
			this.externalTestsGroup.Controls.Add(this.LEDTestTextBox);
			this.externalTestsGroup.Controls.Add(this.LEDTestCheckBox);
			this.externalTestsGroup.Controls.Add(this.serviceCheck);
			this.externalTestsGroup.Controls.Add(this.displayCheck);
			this.externalTestsGroup.Location = new System.Drawing.Point(65, 120);
			this.externalTestsGroup.Name = "externalTestsGroup";
			this.externalTestsGroup.Size = new System.Drawing.Size(571, 311);
			this.externalTestsGroup.TabIndex = 24;
			this.externalTestsGroup.TabStop = false;
			this.externalTestsGroup.Text = "External tests";
			// 
			// TelDAQInCheckBox
			// 
			this.TelDAQInCheckBox.AutoSize = true;
			this.TelDAQInCheckBox.Checked = true;
			this.TelDAQInCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.TelDAQInCheckBox.Location = new System.Drawing.Point(6, 247);
			this.TelDAQInCheckBox.Name = "TelDAQInCheckBox";
			this.TelDAQInCheckBox.Size = new System.Drawing.Size(109, 17);
			this.TelDAQInCheckBox.TabIndex = 17;
			this.TelDAQInCheckBox.Text = "Telemetry DAQ in";
			this.TelDAQInCheckBox.UseVisualStyleBackColor = true;
			// 
			// txtTelDAQIn
			// 
			this.txtTelDAQIn.BackColor = System.Drawing.SystemColors.Info;
			this.txtTelDAQIn.Location = new System.Drawing.Point(135, 240);
			this.txtTelDAQIn.Name = "txtTelDAQIn";
			this.txtTelDAQIn.ReadOnly = true;
			this.txtTelDAQIn.Size = new System.Drawing.Size(137, 44);
			this.txtTelDAQIn.TabIndex = 16;
			this.txtTelDAQIn.Text = "";
			// 
			// txtP1PWRTest
			// 
			this.txtP1PWRTest.BackColor = System.Drawing.SystemColors.Info;
			this.txtP1PWRTest.Location = new System.Drawing.Point(419, 135);
			this.txtP1PWRTest.Name = "txtP1PWRTest";
			this.txtP1PWRTest.ReadOnly = true;
			this.txtP1PWRTest.Size = new System.Drawing.Size(134, 44);
			this.txtP1PWRTest.TabIndex = 29;
			this.txtP1PWRTest.Text = "";
			// 
			// TelDAQOutCheckBox
			// 
			this.TelDAQOutCheckBox.AutoSize = true;
			this.TelDAQOutCheckBox.Checked = true;
			this.TelDAQOutCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.TelDAQOutCheckBox.Location = new System.Drawing.Point(6, 192);
			this.TelDAQOutCheckBox.Name = "TelDAQOutCheckBox";
			this.TelDAQOutCheckBox.Size = new System.Drawing.Size(116, 17);
			this.TelDAQOutCheckBox.TabIndex = 15;
			this.TelDAQOutCheckBox.Text = "Telemetry DAQ out";
			this.TelDAQOutCheckBox.UseVisualStyleBackColor = true;
			// 
			// P1PWRTest
			// 
			this.P1PWRTest.AutoSize = true;
			this.P1PWRTest.Checked = true;
			this.P1PWRTest.CheckState = System.Windows.Forms.CheckState.Checked;
			this.P1PWRTest.Location = new System.Drawing.Point(295, 138);
			this.P1PWRTest.Name = "P1PWRTest";
			this.P1PWRTest.Size = new System.Drawing.Size(78, 17);
			this.P1PWRTest.TabIndex = 28;
			this.P1PWRTest.Text = "P1 Voltage";
			this.P1PWRTest.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.P1PWRTest.UseVisualStyleBackColor = true;
			// 
			// txtTelDAQOut
			// 
			this.txtTelDAQOut.BackColor = System.Drawing.SystemColors.Info;
			this.txtTelDAQOut.Location = new System.Drawing.Point(135, 185);
			this.txtTelDAQOut.Name = "txtTelDAQOut";
			this.txtTelDAQOut.ReadOnly = true;
			this.txtTelDAQOut.Size = new System.Drawing.Size(137, 44);
			this.txtTelDAQOut.TabIndex = 14;
			this.txtTelDAQOut.Text = "";
			// 
			// currentTextBox
			// 
			this.currentTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.currentTextBox.Location = new System.Drawing.Point(419, 247);
			this.currentTextBox.Name = "currentTextBox";
			this.currentTextBox.ReadOnly = true;
			this.currentTextBox.Size = new System.Drawing.Size(134, 44);
			this.currentTextBox.TabIndex = 17;
			this.currentTextBox.Text = "";
			// 
			// txtLedPower
			// 
			this.txtLedPower.BackColor = System.Drawing.SystemColors.Info;
			this.txtLedPower.Location = new System.Drawing.Point(419, 20);
			this.txtLedPower.Name = "txtLedPower";
			this.txtLedPower.ReadOnly = true;
			this.txtLedPower.Size = new System.Drawing.Size(134, 44);
			this.txtLedPower.TabIndex = 27;
			this.txtLedPower.Text = "";
			// 
			// chkVoltageRegulator
			// 
			this.chkVoltageRegulator.AutoSize = true;
			this.chkVoltageRegulator.Checked = true;
			this.chkVoltageRegulator.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkVoltageRegulator.Location = new System.Drawing.Point(6, 140);
			this.chkVoltageRegulator.Name = "chkVoltageRegulator";
			this.chkVoltageRegulator.Size = new System.Drawing.Size(51, 17);
			this.chkVoltageRegulator.TabIndex = 13;
			this.chkVoltageRegulator.Text = "3.3 V";
			this.chkVoltageRegulator.UseVisualStyleBackColor = true;
			// 
			// LedPowerCheckBox
			// 
			this.LedPowerCheckBox.AutoSize = true;
			this.LedPowerCheckBox.Checked = true;
			this.LedPowerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.LedPowerCheckBox.Location = new System.Drawing.Point(295, 25);
			this.LedPowerCheckBox.Name = "LedPowerCheckBox";
			this.LedPowerCheckBox.Size = new System.Drawing.Size(107, 17);
			this.LedPowerCheckBox.TabIndex = 26;
			this.LedPowerCheckBox.Text = "LED/Bat Voltage";
			this.LedPowerCheckBox.UseVisualStyleBackColor = true;
			// 
			// txtVoltageRegulator
			// 
			this.txtVoltageRegulator.BackColor = System.Drawing.SystemColors.Info;
			this.txtVoltageRegulator.Location = new System.Drawing.Point(135, 129);
			this.txtVoltageRegulator.Name = "txtVoltageRegulator";
			this.txtVoltageRegulator.ReadOnly = true;
			this.txtVoltageRegulator.Size = new System.Drawing.Size(137, 44);
			this.txtVoltageRegulator.TabIndex = 12;
			this.txtVoltageRegulator.Text = "";
			// 
			// currentCheck
			// 
			this.currentCheck.AutoSize = true;
			this.currentCheck.Checked = true;
			this.currentCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.currentCheck.Location = new System.Drawing.Point(295, 252);
			this.currentCheck.Name = "currentCheck";
			this.currentCheck.Size = new System.Drawing.Size(123, 17);
			this.currentCheck.TabIndex = 8;
			this.currentCheck.Text = "Current consumption";
			this.currentCheck.UseVisualStyleBackColor = true;
			// 
			// txtIcVoltage
			// 
			this.txtIcVoltage.BackColor = System.Drawing.SystemColors.Info;
			this.txtIcVoltage.Location = new System.Drawing.Point(419, 77);
			this.txtIcVoltage.Name = "txtIcVoltage";
			this.txtIcVoltage.ReadOnly = true;
			this.txtIcVoltage.Size = new System.Drawing.Size(134, 44);
			this.txtIcVoltage.TabIndex = 25;
			this.txtIcVoltage.Text = "";
			// 
			// ICPowerCheckbox
			// 
			this.ICPowerCheckbox.AutoSize = true;
			this.ICPowerCheckbox.Checked = true;
			this.ICPowerCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ICPowerCheckbox.Location = new System.Drawing.Point(295, 80);
			this.ICPowerCheckbox.Name = "ICPowerCheckbox";
			this.ICPowerCheckbox.Size = new System.Drawing.Size(75, 17);
			this.ICPowerCheckbox.TabIndex = 24;
			this.ICPowerCheckbox.Text = "IC Voltage";
			this.ICPowerCheckbox.UseVisualStyleBackColor = true;
			// 
			// LEDTestTextBox
			// 
			this.LEDTestTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.LEDTestTextBox.Location = new System.Drawing.Point(419, 192);
			this.LEDTestTextBox.Name = "LEDTestTextBox";
			this.LEDTestTextBox.ReadOnly = true;
			this.LEDTestTextBox.Size = new System.Drawing.Size(134, 44);
			this.LEDTestTextBox.TabIndex = 23;
			this.LEDTestTextBox.Text = "";
			// 
			// LEDTestCheckBox
			// 
			this.LEDTestCheckBox.AutoSize = true;
			this.LEDTestCheckBox.Checked = true;
			this.LEDTestCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.LEDTestCheckBox.Location = new System.Drawing.Point(295, 197);
			this.LEDTestCheckBox.Name = "LEDTestCheckBox";
			this.LEDTestCheckBox.Size = new System.Drawing.Size(70, 17);
			this.LEDTestCheckBox.TabIndex = 22;
			this.LEDTestCheckBox.Text = "LED test ";
			this.LEDTestCheckBox.UseVisualStyleBackColor = true;
			// 
			// internalTestsGroup
			// 
			this.internalTestsGroup.Controls.Add(this.LightToDigTextBox);
			this.internalTestsGroup.Controls.Add(this.LightToDIGCheckBox);
			this.internalTestsGroup.Controls.Add(this.txtAdsu);
			this.internalTestsGroup.Controls.Add(this.ADSUCheckBox);
			this.internalTestsGroup.Controls.Add(this.txtMeasureBattery);
			this.internalTestsGroup.Controls.Add(this.BatteriTestCheckBox);
			this.internalTestsGroup.Controls.Add(this.txtUltraSound);
			this.internalTestsGroup.Controls.Add(this.UltraSoundCheckBox);
			this.internalTestsGroup.Controls.Add(this.txtSoundCheck);
			this.internalTestsGroup.Controls.Add(this.txtPressureSensor);
			this.internalTestsGroup.Controls.Add(this.txtEeprom);
			this.internalTestsGroup.Controls.Add(this.txtRtc);
			this.internalTestsGroup.Controls.Add(this.chkSoundCheck);
			this.internalTestsGroup.Controls.Add(this.pressureSensorCheck);
			this.internalTestsGroup.Controls.Add(this.eepromCheck);
			this.internalTestsGroup.Controls.Add(this.rtcCheck);
			this.internalTestsGroup.Location = new System.Drawing.Point(694, 120);
			this.internalTestsGroup.Name = "internalTestsGroup";
			this.internalTestsGroup.Size = new System.Drawing.Size(303, 471);
			this.internalTestsGroup.TabIndex = 25;
			this.internalTestsGroup.TabStop = false;
			this.internalTestsGroup.Text = "Internal tests";
			// 
			// LightToDigTextBox
			// 
			this.LightToDigTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.LightToDigTextBox.Location = new System.Drawing.Point(140, 416);
			this.LightToDigTextBox.Name = "LightToDigTextBox";
			this.LightToDigTextBox.ReadOnly = true;
			this.LightToDigTextBox.Size = new System.Drawing.Size(145, 44);
			this.LightToDigTextBox.TabIndex = 33;
			this.LightToDigTextBox.Text = "";
			// 
			// LightToDIGCheckBox
			// 
			this.LightToDIGCheckBox.AutoSize = true;
			this.LightToDIGCheckBox.Enabled = false;
			this.LightToDIGCheckBox.Location = new System.Drawing.Point(16, 419);
			this.LightToDIGCheckBox.Name = "LightToDIGCheckBox";
			this.LightToDIGCheckBox.Size = new System.Drawing.Size(111, 17);
			this.LightToDIGCheckBox.TabIndex = 32;
			this.LightToDIGCheckBox.Text = "Light to digital test";
			this.LightToDIGCheckBox.UseVisualStyleBackColor = true;
			// 
			// txtAdsu
			// 
			this.txtAdsu.BackColor = System.Drawing.SystemColors.Info;
			this.txtAdsu.Location = new System.Drawing.Point(140, 294);
			this.txtAdsu.Name = "txtAdsu";
			this.txtAdsu.ReadOnly = true;
			this.txtAdsu.Size = new System.Drawing.Size(145, 44);
			this.txtAdsu.TabIndex = 31;
			this.txtAdsu.Text = "";
			// 
			// ADSUCheckBox
			// 
			this.ADSUCheckBox.AutoSize = true;
			this.ADSUCheckBox.Enabled = false;
			this.ADSUCheckBox.Location = new System.Drawing.Point(16, 297);
			this.ADSUCheckBox.Name = "ADSUCheckBox";
			this.ADSUCheckBox.Size = new System.Drawing.Size(56, 17);
			this.ADSUCheckBox.TabIndex = 30;
			this.ADSUCheckBox.Text = "ADSU";
			this.ADSUCheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			this.ADSUCheckBox.UseVisualStyleBackColor = true;
			// 
			// txtMeasureBattery
			// 
			this.txtMeasureBattery.BackColor = System.Drawing.SystemColors.Info;
			this.txtMeasureBattery.Location = new System.Drawing.Point(140, 352);
			this.txtMeasureBattery.Name = "txtMeasureBattery";
			this.txtMeasureBattery.ReadOnly = true;
			this.txtMeasureBattery.Size = new System.Drawing.Size(145, 44);
			this.txtMeasureBattery.TabIndex = 21;
			this.txtMeasureBattery.Text = "";
			// 
			// BatteriTestCheckBox
			// 
			this.BatteriTestCheckBox.AutoSize = true;
			this.BatteriTestCheckBox.Checked = true;
			this.BatteriTestCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.BatteriTestCheckBox.Location = new System.Drawing.Point(16, 355);
			this.BatteriTestCheckBox.Name = "BatteriTestCheckBox";
			this.BatteriTestCheckBox.Size = new System.Drawing.Size(103, 17);
			this.BatteriTestCheckBox.TabIndex = 20;
			this.BatteriTestCheckBox.Text = "Measure Battery";
			this.BatteriTestCheckBox.UseVisualStyleBackColor = true;
			// 
			// txtUltraSound
			// 
			this.txtUltraSound.BackColor = System.Drawing.SystemColors.Info;
			this.txtUltraSound.Location = new System.Drawing.Point(140, 240);
			this.txtUltraSound.Name = "txtUltraSound";
			this.txtUltraSound.ReadOnly = true;
			this.txtUltraSound.Size = new System.Drawing.Size(145, 44);
			this.txtUltraSound.TabIndex = 19;
			this.txtUltraSound.Text = "";
			// 
			// UltraSoundCheckBox
			// 
			this.UltraSoundCheckBox.AutoSize = true;
			this.UltraSoundCheckBox.Enabled = false;
			this.UltraSoundCheckBox.Location = new System.Drawing.Point(16, 243);
			this.UltraSoundCheckBox.Name = "UltraSoundCheckBox";
			this.UltraSoundCheckBox.Size = new System.Drawing.Size(100, 17);
			this.UltraSoundCheckBox.TabIndex = 18;
			this.UltraSoundCheckBox.Text = "Ultra sound (s7)";
			this.UltraSoundCheckBox.UseVisualStyleBackColor = true;
			// 
			// txtSoundCheck
			// 
			this.txtSoundCheck.BackColor = System.Drawing.SystemColors.Info;
			this.txtSoundCheck.Location = new System.Drawing.Point(140, 124);
			this.txtSoundCheck.Name = "txtSoundCheck";
			this.txtSoundCheck.ReadOnly = true;
			this.txtSoundCheck.Size = new System.Drawing.Size(145, 44);
			this.txtSoundCheck.TabIndex = 15;
			this.txtSoundCheck.Text = "";
			// 
			// txtPressureSensor
			// 
			this.txtPressureSensor.BackColor = System.Drawing.SystemColors.Info;
			this.txtPressureSensor.Location = new System.Drawing.Point(140, 69);
			this.txtPressureSensor.Name = "txtPressureSensor";
			this.txtPressureSensor.ReadOnly = true;
			this.txtPressureSensor.Size = new System.Drawing.Size(145, 44);
			this.txtPressureSensor.TabIndex = 14;
			this.txtPressureSensor.Text = "";
			// 
			// txtEeprom
			// 
			this.txtEeprom.BackColor = System.Drawing.SystemColors.Info;
			this.txtEeprom.Location = new System.Drawing.Point(140, 15);
			this.txtEeprom.Name = "txtEeprom";
			this.txtEeprom.ReadOnly = true;
			this.txtEeprom.Size = new System.Drawing.Size(145, 44);
			this.txtEeprom.TabIndex = 13;
			this.txtEeprom.Text = "";
			// 
			// txtRtc
			// 
			this.txtRtc.BackColor = System.Drawing.SystemColors.Info;
			this.txtRtc.Location = new System.Drawing.Point(140, 185);
			this.txtRtc.Name = "txtRtc";
			this.txtRtc.ReadOnly = true;
			this.txtRtc.Size = new System.Drawing.Size(145, 44);
			this.txtRtc.TabIndex = 12;
			this.txtRtc.Text = "";
			// 
			// chkSoundCheck
			// 
			this.chkSoundCheck.AutoSize = true;
			this.chkSoundCheck.Checked = true;
			this.chkSoundCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSoundCheck.Location = new System.Drawing.Point(16, 127);
			this.chkSoundCheck.Name = "chkSoundCheck";
			this.chkSoundCheck.Size = new System.Drawing.Size(90, 17);
			this.chkSoundCheck.TabIndex = 6;
			this.chkSoundCheck.Text = "Sound check";
			this.chkSoundCheck.UseVisualStyleBackColor = true;
			// 
			// pressureSensorCheck
			// 
			this.pressureSensorCheck.AutoSize = true;
			this.pressureSensorCheck.Checked = true;
			this.pressureSensorCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.pressureSensorCheck.Location = new System.Drawing.Point(16, 77);
			this.pressureSensorCheck.Name = "pressureSensorCheck";
			this.pressureSensorCheck.Size = new System.Drawing.Size(101, 17);
			this.pressureSensorCheck.TabIndex = 5;
			this.pressureSensorCheck.Text = "Pressure sensor";
			this.pressureSensorCheck.UseVisualStyleBackColor = true;
			// 
			// eepromCheck
			// 
			this.eepromCheck.AutoSize = true;
			this.eepromCheck.Checked = true;
			this.eepromCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.eepromCheck.Location = new System.Drawing.Point(16, 25);
			this.eepromCheck.Name = "eepromCheck";
			this.eepromCheck.Size = new System.Drawing.Size(111, 17);
			this.eepromCheck.TabIndex = 4;
			this.eepromCheck.Text = "EEPROM/FLASH";
			this.eepromCheck.UseVisualStyleBackColor = true;
			// 
			// rtcCheck
			// 
			this.rtcCheck.AutoSize = true;
			this.rtcCheck.Checked = true;
			this.rtcCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.rtcCheck.Location = new System.Drawing.Point(16, 191);
			this.rtcCheck.Name = "rtcCheck";
			this.rtcCheck.Size = new System.Drawing.Size(48, 17);
			this.rtcCheck.TabIndex = 3;
			this.rtcCheck.Text = "RTC";
			this.rtcCheck.UseVisualStyleBackColor = true;
			// 
			// CardgroupBox
			// 
			this.CardgroupBox.Controls.Add(this.rbtnDisplay);
			this.CardgroupBox.Controls.Add(this.rbtnHUD);
			this.CardgroupBox.Controls.Add(this.rbtnS7);
			this.CardgroupBox.Controls.Add(this.rbtnBacV5);
			this.CardgroupBox.Location = new System.Drawing.Point(687, 4);
			this.CardgroupBox.Name = "CardgroupBox";
			this.CardgroupBox.Size = new System.Drawing.Size(134, 113);
			this.CardgroupBox.TabIndex = 32;
			this.CardgroupBox.TabStop = false;
			this.CardgroupBox.Text = "PCB type";
			// 
			// rbtnDisplay
			// 
			this.rbtnDisplay.AutoSize = true;
			this.rbtnDisplay.Location = new System.Drawing.Point(7, 62);
			this.rbtnDisplay.Name = "rbtnDisplay";
			this.rbtnDisplay.Size = new System.Drawing.Size(59, 17);
			this.rbtnDisplay.TabIndex = 38;
			this.rbtnDisplay.TabStop = true;
			this.rbtnDisplay.Text = "Display";
			this.rbtnDisplay.UseVisualStyleBackColor = true;
			this.rbtnDisplay.CheckedChanged += new System.EventHandler(this.hardwareRadioChanged);
			// 
			// rbtnHUD
			// 
			this.rbtnHUD.AutoSize = true;
			this.rbtnHUD.Location = new System.Drawing.Point(7, 85);
			this.rbtnHUD.Name = "rbtnHUD";
			this.rbtnHUD.Size = new System.Drawing.Size(75, 17);
			this.rbtnHUD.TabIndex = 37;
			this.rbtnHUD.Text = "HUD/Miwi";
			this.rbtnHUD.UseVisualStyleBackColor = true;
			this.rbtnHUD.CheckedChanged += new System.EventHandler(this.hardwareRadioChanged);
			// 
			// rbtnS7
			// 
			this.rbtnS7.AutoSize = true;
			this.rbtnS7.Location = new System.Drawing.Point(7, 39);
			this.rbtnS7.Name = "rbtnS7";
			this.rbtnS7.Size = new System.Drawing.Size(38, 17);
			this.rbtnS7.TabIndex = 36;
			this.rbtnS7.Text = "S7";
			this.rbtnS7.UseVisualStyleBackColor = true;
			this.rbtnS7.CheckedChanged += new System.EventHandler(this.hardwareRadioChanged);
			// 
			// rbtnBacV5
			// 
			this.rbtnBacV5.AutoSize = true;
			this.rbtnBacV5.Checked = true;
			this.rbtnBacV5.Location = new System.Drawing.Point(6, 19);
			this.rbtnBacV5.Name = "rbtnBacV5";
			this.rbtnBacV5.Size = new System.Drawing.Size(60, 17);
			this.rbtnBacV5.TabIndex = 35;
			this.rbtnBacV5.TabStop = true;
			this.rbtnBacV5.Text = "Bac V5";
			this.rbtnBacV5.UseVisualStyleBackColor = true;
			this.rbtnBacV5.CheckedChanged += new System.EventHandler(this.hardwareRadioChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(617, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 56);
			this.label2.TabIndex = 37;
			this.label2.Text = "1.";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Arial", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(837, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 56);
			this.label3.TabIndex = 38;
			this.label3.Text = "2.";
			// 
			// CheckBoxOffButton
			// 
			this.CheckBoxOffButton.Location = new System.Drawing.Point(6, 12);
			this.CheckBoxOffButton.Name = "CheckBoxOffButton";
			this.CheckBoxOffButton.Size = new System.Drawing.Size(84, 23);
			this.CheckBoxOffButton.TabIndex = 33;
			this.CheckBoxOffButton.Text = "Checkbox Off";
			this.CheckBoxOffButton.UseVisualStyleBackColor = true;
			this.CheckBoxOffButton.Click += new System.EventHandler(this.CheckBoxOffButton_Click);
			// 
			// collBtnGroupBox
			// 
			this.collBtnGroupBox.Controls.Add(this.CheckBoxOffButton);
			this.collBtnGroupBox.Location = new System.Drawing.Point(65, 443);
			this.collBtnGroupBox.Name = "collBtnGroupBox";
			this.collBtnGroupBox.Size = new System.Drawing.Size(304, 53);
			this.collBtnGroupBox.TabIndex = 34;
			this.collBtnGroupBox.TabStop = false;
			// 
			// InfoPicBox
			// 
			this.InfoPicBox.Location = new System.Drawing.Point(679, 609);
			this.InfoPicBox.Name = "InfoPicBox";
			this.InfoPicBox.Size = new System.Drawing.Size(346, 60);
			this.InfoPicBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.InfoPicBox.TabIndex = 39;
			this.InfoPicBox.TabStop = false;
			// 
			// failedMessagesTextBox
			// 
			this.failedMessagesTextBox.BackColor = System.Drawing.SystemColors.Info;
			this.failedMessagesTextBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.failedMessagesTextBox.Location = new System.Drawing.Point(404, 609);
			this.failedMessagesTextBox.Name = "failedMessagesTextBox";
			this.failedMessagesTextBox.ReadOnly = true;
			this.failedMessagesTextBox.Size = new System.Drawing.Size(264, 93);
			this.failedMessagesTextBox.TabIndex = 40;
			this.failedMessagesTextBox.Text = "";
			// 
			// autoTestStartCheckBox
			// 
			this.autoTestStartCheckBox.AutoSize = true;
			this.autoTestStartCheckBox.Location = new System.Drawing.Point(847, 97);
			this.autoTestStartCheckBox.Name = "autoTestStartCheckBox";
			this.autoTestStartCheckBox.Size = new System.Drawing.Size(137, 17);
			this.autoTestStartCheckBox.TabIndex = 41;
			this.autoTestStartCheckBox.Text = "Start Test Automatically";
			this.autoTestStartCheckBox.UseVisualStyleBackColor = true;
			// 
			// chkShowOnStartup
			// 
			this.chkShowOnStartup.AutoSize = true;
			this.chkShowOnStartup.Checked = true;
			this.chkShowOnStartup.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowOnStartup.Location = new System.Drawing.Point(847, 78);
			this.chkShowOnStartup.Name = "chkShowOnStartup";
			this.chkShowOnStartup.Size = new System.Drawing.Size(161, 17);
			this.chkShowOnStartup.TabIndex = 42;
			this.chkShowOnStartup.Text = "Show production test at start";
			this.chkShowOnStartup.UseVisualStyleBackColor = true;
			// 
			// ProductionTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1051, 715);
			this.Controls.Add(this.chkShowOnStartup);
			this.Controls.Add(this.autoTestStartCheckBox);
			this.Controls.Add(this.failedMessagesTextBox);
			this.Controls.Add(this.InfoPicBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.collBtnGroupBox);
			this.Controls.Add(this.CardgroupBox);
			this.Controls.Add(this.internalTestsGroup);
			this.Controls.Add(this.externalTestsGroup);
			this.Controls.Add(this.TestResultTextBox);
			this.Controls.Add(this.deviceNameLable);
			this.Controls.Add(this.selectedDeviceLable);
			this.Controls.Add(this.btnRunTest);
			this.Controls.Add(this.generalInfoTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1500, 1000);
			this.MinimumSize = new System.Drawing.Size(780, 700);
			this.Name = "ProductionTest";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ProductionTest";
			this.externalTestsGroup.ResumeLayout(false);
			this.externalTestsGroup.PerformLayout();
			this.internalTestsGroup.ResumeLayout(false);
			this.internalTestsGroup.PerformLayout();
			this.CardgroupBox.ResumeLayout(false);
			this.CardgroupBox.PerformLayout();
			this.collBtnGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.InfoPicBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

       
        enum ProductionTestGuiActions { clearText, SetSuccess, SetWarning, setFailed, check, unCheck, enable, disable }

        #endregion

        /// <summary>
        /// Stays null unless assigned elsewhere; Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox displayCheck;
        private System.Windows.Forms.CheckBox serviceCheck;
        private System.Windows.Forms.RichTextBox txtDisplay;
        private System.Windows.Forms.RichTextBox txtServiceKey;
        private System.Windows.Forms.RichTextBox generalInfoTextBox;
        private System.Windows.Forms.Button btnRunTest;
        private System.Windows.Forms.Label selectedDeviceLable;
        private System.Windows.Forms.Label deviceNameLable;
        private System.Windows.Forms.RichTextBox TestResultTextBox;
        private System.Windows.Forms.GroupBox externalTestsGroup;
        private System.Windows.Forms.GroupBox internalTestsGroup;
        private System.Windows.Forms.RichTextBox txtUltraSound;
        private System.Windows.Forms.RichTextBox currentTextBox;
        private System.Windows.Forms.RichTextBox txtSoundCheck;
        private System.Windows.Forms.RichTextBox txtPressureSensor;
        private System.Windows.Forms.RichTextBox txtEeprom;
        private System.Windows.Forms.RichTextBox txtRtc;
        private System.Windows.Forms.CheckBox UltraSoundCheckBox;
        private System.Windows.Forms.CheckBox currentCheck;
        private System.Windows.Forms.CheckBox chkSoundCheck;
        private System.Windows.Forms.CheckBox pressureSensorCheck;
        private System.Windows.Forms.CheckBox eepromCheck;
        private System.Windows.Forms.CheckBox rtcCheck;
        private System.Windows.Forms.CheckBox chkVoltageRegulator;
        private System.Windows.Forms.RichTextBox txtVoltageRegulator;
        private System.Windows.Forms.RichTextBox LEDTestTextBox;
        private System.Windows.Forms.CheckBox LEDTestCheckBox;
        private System.Windows.Forms.CheckBox TelDAQInCheckBox;
        private System.Windows.Forms.RichTextBox txtTelDAQIn;
        private System.Windows.Forms.CheckBox TelDAQOutCheckBox;
        private System.Windows.Forms.RichTextBox txtTelDAQOut;
        private System.Windows.Forms.RichTextBox txtMeasureBattery;
        private System.Windows.Forms.CheckBox BatteriTestCheckBox;
        private System.Windows.Forms.GroupBox CardgroupBox;
        private System.Windows.Forms.RadioButton rbtnS7;
        private System.Windows.Forms.RadioButton rbtnBacV5;
        private System.Windows.Forms.RichTextBox txtLedPower;
        private System.Windows.Forms.CheckBox LedPowerCheckBox;
        private System.Windows.Forms.RichTextBox txtIcVoltage;
        private System.Windows.Forms.CheckBox ICPowerCheckbox;
        private System.Windows.Forms.RichTextBox txtP1PWRTest;
        private System.Windows.Forms.CheckBox P1PWRTest;
        private System.Windows.Forms.RadioButton rbtnHUD;
        private System.Windows.Forms.RichTextBox txtAdsu;
        private System.Windows.Forms.CheckBox ADSUCheckBox;
        private System.Windows.Forms.RichTextBox LightToDigTextBox;
        private System.Windows.Forms.CheckBox LightToDIGCheckBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbtnDisplay;
        private System.Windows.Forms.Button CheckBoxOffButton;
        private System.Windows.Forms.GroupBox collBtnGroupBox;
        private System.Windows.Forms.PictureBox InfoPicBox;
        private System.Windows.Forms.RichTextBox failedMessagesTextBox;
        /// <summary>
        /// Read only in SetDevice, where a checked box starts a run as soon as a valid unit
        /// arrives.
        /// </summary>
        private System.Windows.Forms.CheckBox autoTestStartCheckBox;
        /// <summary>
        /// Saved to the application settings in OnClosing. It also belongs to the V5 and S7
        /// checkbox lists, so PCB selection and the toggle button change its state.
        /// </summary>
        private CheckBox chkShowOnStartup;
    }
}
