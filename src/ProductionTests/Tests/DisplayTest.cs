/*
 * Checks the display supply, the temperature byte and the reed switch in two steps that send the
 * same command. The first step sends data 0 with the magnet unpowered, and the second sends data 1
 * with the magnet powered through the fixture's DAQ. Before each step, PreDisplayTest sets the DAQ
 * outputs and waits 500 ms; with the magnet on, it also arms a timer that after one second writes
 * the outputs back to display power off alone. Only the first step has DisplayPostTest, which
 * stops that timer and writes the same idle output. ConfirmDisplayTest runs every check, appends
 * each failure to the test's text and log, and fails if any check fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class DisplayTest : TestWithMessage
    {
        /// <summary>
        /// This is the same controller passed to the base constructor; the timer callback and the
        /// pre and confirm steps use this copy.
        /// </summary>
        private DAQController _testFixtureDaqController;
        /// <summary>
        /// Created stopped; only PreDisplayTest starts it, and its callback and DisplayPostTest
        /// stop it.
        /// </summary>
        private System.Threading.Timer magnetTimeoutTimer;
        public override string Name
        {
            get { return "DisplayTest"; }
        }

        public DisplayTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)   
        {
            ConnectedCheckBox = connectedCheckbox;
            //initialize magnet switch power timeout timer
            TimerCallback timerCallback = OnMagnetTimerTimeout;
            // Due time and period both set to Infinite keep the timer from firing until Change is
            // called.
            magnetTimeoutTimer = new System.Threading.Timer(timerCallback, null, Timeout.Infinite, Timeout.Infinite);

            _testFixtureDaqController = testFixtureDaqController;
            AddTest(new ProductionTestInfo((byte)TestCommand.PROD_TEST_DISPLAY_POWER_GET_REED_SWITCH) {
                PostTestEvent = DisplayPostTest,
                PreTestEvent=PreDisplayTest,
                OptionalData = new List<byte>{0},
                ConfirmTestCondition = ConfirmDisplayTest
            });
            AddTest(new ProductionTestInfo((byte)TestCommand.PROD_TEST_DISPLAY_POWER_GET_REED_SWITCH)
            {
                PreTestEvent = PreDisplayTest,
                OptionalData = new List<byte> { 1 },
                ConfirmTestCondition = ConfirmDisplayTest
            });

            FailureMessage = "";
        }

        private void OnMagnetTimerTimeout(object o)
        {
            try
            {
                // Stopped first so the 1000 ms period set in PreDisplayTest does not repeat the
                // callback; it runs on a thread-pool thread, so errors here are only logged.
                magnetTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _testFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff);
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        private bool PreDisplayTest(ITest t, ProductionTestInfo test, CancellationToken token)
        {
            var timeout = false;
            try
            {
                // Data byte 1 marks the magnet step, and the byte sent is also what
                // ConfirmDisplayTest expects back as the reed switch state.
                if (test.OptionalData[0] == 1)
                {
                    _testFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff | DigitalIoBits.MagnetPowerOn);
                    // Failsafe: after 1000 ms, the callback writes the outputs without
                    // MagnetPowerOn.
                    magnetTimeoutTimer.Change(1000, 1000);    
                }
                else
                {
                    _testFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff);
                }
                // WaitOne returns true only if the token is cancelled within 500 ms, so the step
                // goes ahead unless cancelled; DAQ errors are shown but do not block it.
                timeout = token.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(500));
            }
            catch (Exception e)
            {
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }

            
            return !timeout;
        }

        private bool DisplayPostTest(ITest test, ProductionTestInfo info, CancellationToken ct)
        {
            magnetTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
            try
            {
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff);
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
            return true;

        }


        private bool ConfirmDisplayTest(ITest test, List<byte> testResult)
        {

            // The data byte of the step just sent tells which reed switch state to expect.
            var info = ((TestWithMessage)test).GetLastSendProductionTestInfo();
            var displayVoltage = 0.0;
            const double lowerLimit = 2.9;
            const double upperLimit = 3.5;
            const int lowerTempLimit = 80;
            const int upperTempLimit = 140;

            bool testPassed = true;
            
            try
            {
                // If this read throws, displayVoltage stays 0.0, which is outside 2.9-3.5, so the
                // step fails on voltage.
                displayVoltage = _testFixtureDaqController.GetLedVoltage((uint) LedConstants.DISPLAY_POWER_LED);
            }
            catch (Exception e)
            {
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }
            
            if (!Utilities.Math.Between(displayVoltage, lowerLimit, upperLimit))
            {
                testPassed = false;
                test.FailureMessage = test.FailureMessage + "Fail. DispPwr = " + displayVoltage + Environment.NewLine;
                
                ProductionTestLog.Add(new productionTestError{
                        Test = Name,
                        Message = string.Format("Display power voltage is outside range {0}-{1}",lowerLimit,upperLimit),
                        MeassurementValues = "display power = " + displayVoltage
                    });    
            }

            // Reply byte 1 is the temperature; only the value 255 fails here, while the 80-140
            // range appears only in the log text.
            if (testResult[1] == 255)
            {
                testPassed = false;
                test.FailureMessage = test.FailureMessage + "Fail. Temp = " + testResult[1] + Environment.NewLine;
                ProductionTestLog.Add(new productionTestError{
                        Test = Name,
                        Message = string.Format("temperature sensor error, should be in range {0}-{1}",lowerTempLimit,upperTempLimit),
                        MeassurementValues = "temperature = "+testResult[1]
                    });
            }

            // Reply byte 0 must equal the data byte sent: 1 with the magnet powered, 0 without.
            if (info.OptionalData[0] == 1)
            {
                if (testResult[0] != 1)
                {
                    testPassed = false;
                    test.FailureMessage = test.FailureMessage + "Fail. Reed switch = " + testResult[0] + " Expected 0x01" +
                                          Environment.NewLine;
                    ProductionTestLog.Add(new productionTestError{
                        Test = Name,
                        Message = "tally key magnet switch not working off but should be on"
                    });
                }
            }
            else 
            {
                if (testResult[0] != 0)
                {
                    testPassed = false; 
                    test.FailureMessage = test.FailureMessage + "Fail. Reed switch = " + testResult[0] + " Expected 0x00";
                    ProductionTestLog.Add(new productionTestError{
                        Test = Name,
                        Message = "tally key magnet switch not working on but should be off"
                    });
                }
            }
            
            return testPassed;
        }
    }
}
