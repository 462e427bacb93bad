/*
 * Reads the voltage regulator output through the test fixture's DAQ and passes when
 * Utilities.Math.Between accepts it for the window 3.28 to 3.38. The check is stored in
 * TestFunction, which the base class runs. On failure, it logs the reading and replaces the test's
 * failure text.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class checkVoltageRegulatorTest : MeassurementTest
    {
        public override string Name
        {
            get { return "CheckVoltageRegulatorTest"; }
        }

        public checkVoltageRegulatorTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox, testFixtureDaqController)
        {
            TestFunction = VoltageRegulatorTest;
        }

        private TestResult VoltageRegulatorTest(ITest test, CancellationToken token)
        {
            var voltage = 0d;
            var lowLimit = 3.28;
            var upperLimit = 3.38;

            try
            {
                // If this read throws, voltage stays 0, the error is logged and shown, and the
                // window check below then fails.
                voltage = TestFixtureDaqController.GetVoltageRegulatorValue();
            }
            catch (Exception e)
            {
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }


            if (Utilities.Math.Between(voltage, lowLimit, upperLimit))
            {
                return TestResult.TEST_SUCCESS;
            }

            // The log entry carries the window and the measured value so an out-of-range unit can
            // be diagnosed later.
            ProductionTestLog.Add(new productionTestError
                {
                    Test = Name,
                    Message = string.Format("voltage outside of range {0}-{1}", lowLimit, upperLimit),
                    MeassurementValues = string.Format("voltage = {0}", voltage)
                });
            
            // Assignment, not append: any earlier failure text on this test is discarded.
            test.FailureMessage = "Fail" + Environment.NewLine + "U = " + voltage;

            return TestResult.TEST_FAIL;
        }
    }
}
