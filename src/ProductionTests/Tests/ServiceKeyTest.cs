/*
 * Tests the tally key magnet switch in two steps. Before the on command, the fixture's DAQ powers
 * the magnet and a failsafe timer is armed; before the off command, the DAQ outputs are set back
 * to display power off alone. One second after arming, the timer stops itself and writes that same
 * idle output. Both steps share ConfirmTest, which fails only when the first reply byte is 0x38
 * and logs that case.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class ServiceKeyTest : TestWithMessage
    {
        /// <summary>
        /// Started by PreServiceKeyOnTest and stopped by its own callback; nothing else in this
        /// class stops it.
        /// </summary>
        private System.Threading.Timer magnetTimeoutTimer;
        public override string Name
        {
            get { return "ServiceKeyTest"; }
        }

        public ServiceKeyTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)
        {
            ConnectedCheckBox = connectedCheckbox;
            //initialize magnet switch power timeout timer
            TimerCallback timerCallback = OnMagnetTimerTimeout;
            // Due time and period set to Infinite keep the timer idle until PreServiceKeyOnTest
            // arms it.
            magnetTimeoutTimer = new System.Threading.Timer(timerCallback, null, Timeout.Infinite, Timeout.Infinite);
            AddTest(new ProductionTestInfo((byte)TestCommand.PROD_TEST_TALLY_KEY) {
                PreTestEvent = PreServiceKeyOnTest,
                ConfirmTestCondition = ConfirmTest
            });
            AddTest(new ProductionTestInfo((byte)TestCommand.PROD_TEST_TALLY_KEY_OFF)
            {
                PreTestEvent = PreServiceKeyOffTest,
                ConfirmTestCondition = ConfirmTest
            });

        }

        private bool ConfirmTest(ITest t, List<byte> result)
        {
            // Only the value 0x38 fails the step; every other first byte passes.
            var passed = result[0] != 0x38;
            if (!passed)
            {
                ProductionTestLog.Add(new productionTestError{
                    Test = Name,
                    Message = "Tally magnet switch does not work"
                });
            }
            return passed;
        }

        private bool PreServiceKeyOnTest(ITest t, ProductionTestInfo test, CancellationToken token)
        {
            try {
                // Magnet power and display power off are set together in one DAQ write.
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff | DigitalIoBits.MagnetPowerOn);
                //start failsafe timer
                magnetTimeoutTimer.Change(1000, 1000);
                
            } catch (Exception e) {
                // On a DAQ error, the full exception text is shown first and then the generic
                // error message; the step still proceeds, since this method returns true.
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }
            return true;
        }

        private bool PreServiceKeyOffTest(ITest test, ProductionTestInfo info, CancellationToken token)
        {
            try {
                // Writes the idle output without the magnet bit; it neither waits nor touches the
                // timer.
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff);
            } catch (Exception e) {
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }
            return true;
        }

        private void OnMagnetTimerTimeout(object o) {
            // Stops the 1000 ms period so the idle output is written once per arming; errors are
            // only logged, since this runs on a thread-pool thread.
            magnetTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
            try {
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff);
            } catch (Exception e) {
                logger.Error(e);
            }
        }
    }
}
