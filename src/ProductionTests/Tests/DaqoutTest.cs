/*
 * Has the unit write two digital output patterns, first with output 1 off and then with it on.
 * Before each write, the fixture's DAQ outputs are set to the same bit together with the external
 * display power-off bit. PreDaqOut then waits 200 ms. ConfirmTest passes when the first reply byte
 * echoes the write command, and on failure it logs the data byte that was last sent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class DaqoutTest : TestWithMessage
    {
        public override string Name
        {
            get { return "DaqOutTest"; }
        }

        public DaqoutTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)
        {
            ConnectedCheckBox = connectedCheckbox;
            AddTest(new ProductionTestInfo((byte)TestCommand.PROD_TEST_WRITE_DIGITIAL) {
                OptionalData = new List<byte>{(byte)DigitalIoBits.Output1Off},
                ConfirmTestCondition = ConfirmTest,
                PreTestEvent = PreDaqOut
            });
            AddTest(new ProductionTestInfo((byte)TestCommand.PROD_TEST_WRITE_DIGITIAL) {
                OptionalData = new List<byte>{(byte)DigitalIoBits.Output1On},
                ConfirmTestCondition = ConfirmTest,
                PreTestEvent = PreDaqOut
            });
        }

        private bool ConfirmTest(ITest t, List<byte> result)
        {
            var passed = result[0] == (byte)TestCommand.PROD_TEST_WRITE_DIGITIAL;
            if (!passed)
            {
                // Recovers the step just sent so the log names the output pattern that failed.
                var sentInfo = ((TestWithMessage) t).GetLastSendProductionTestInfo();
                ProductionTestLog.Add(new productionTestError {
                    Test = Name,
                    Message = string.Format("Daq sends: {0}",sentInfo.OptionalData[0])
                });
            }
            return passed;
        }

        private bool PreDaqOut(ITest test, ProductionTestInfo info, CancellationToken token)
        {
            
            try {
                // A DAQ write error or a false return is reported in a message box but does not
                // stop the step; the 200 ms wait still follows.
                var returnValid = TestFixtureDaqController.WriteDigitalIO(info.OptionalData[0] | DigitalIoBits.ExternalDisplayPowerOff);
                if (!returnValid)
                {
                    LordaDexMessageBox.Show("Telemetri Daq out failed: LordaDex failed to send ExternalDisplayPowerOff message to testfixture", false);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }
            // WaitOne returns true when the token is cancelled before 200 ms pass, so the step is
            // refused only on cancellation.
            return !token.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(200));

        }
    }
}
