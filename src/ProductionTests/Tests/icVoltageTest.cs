/*
 * Measures the fixture's LA_DISPLAY_LED channel through the DAQ and passes when the voltage lies
 * strictly between 2.5 and 3.38. The function stored in TestFunction returns TEST_SUCCESS, or
 * TEST_FAIL after it logs the reading and sets the failure text.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class IcVoltageTest : MeassurementTest
    {
        public override string Name
        {
            get { return "IcVoltageTest"; }
        }

        public IcVoltageTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)
        {
            TestFunction = IcVoltageTestFunction;
        }

        private TestResult IcVoltageTestFunction(ITest test, CancellationToken token)
        {
            var voltage = 0d;
            const double lowLimit = 2.5;
            const double upperLimit = 3.38;

            try
            {
                // A read error leaves voltage at 0, below 2.5, so the test then fails.
                voltage = TestFixtureDaqController.GetLedVoltage((uint)LedConstants.LA_DISPLAY_LED);
            }
            catch (Exception e)
            {
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }

            
            // Strict comparison: a reading of exactly 2.5 or 3.38 is rejected, while 3.3 passes.
            if (voltage < upperLimit && voltage > lowLimit)
            {
                return TestResult.TEST_SUCCESS;
            }
            
            ProductionTestLog.Add(new productionTestError{Test =Name,
                Message = string.Format("voltage outside of range {0}-{1}",lowLimit,upperLimit),
                MeassurementValues = "voltage = "+voltage
            });
            
            // Replaces any earlier failure text with the measured voltage.
            test.FailureMessage = "Fail" + Environment.NewLine + "U = " + voltage;

            return TestResult.TEST_FAIL;
        }


    }
}
