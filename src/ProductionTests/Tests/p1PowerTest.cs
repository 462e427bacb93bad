/*
 * Measures the fixture's P1_POWER_LED channel through the DAQ and passes when the voltage lies
 * strictly between 3.2 and 3.38. On a failing reading, it replaces the test's failure text with
 * the value and adds a log entry. TestFunction holds this check for the base class to run.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;
using NationalInstruments.DAQmx;

namespace CytaDor.ProductionTests.Tests
{
    class P1PowerTest : MeassurementTest
    {
        public override string Name
        {
            get { return "P1PowerTest"; }
        }

        public P1PowerTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)
        {
            TestFunction = P1PowerTestFunction;
        }

        private TestResult P1PowerTestFunction(ITest test, CancellationToken token)
        {
            var lowLimit = 3.2;
            var upperLimit = 3.38;
            var voltage = 0.0;

            try
            {
                voltage = TestFixtureDaqController.GetLedVoltage((uint)LedConstants.P1_POWER_LED);
            }
            catch (Exception e)
            {
                // A DAQ error is shown in full, logged and then followed by the generic error
                // message; voltage stays 0.0 and fails the window.
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }


            // A narrow window: 3.30 passes, while 3.2 and 3.38 themselves fail.
            if (voltage < upperLimit && voltage > lowLimit)
            {
                return TestResult.TEST_SUCCESS;
            }
            
            test.FailureMessage = "Fail " + Environment.NewLine + "U = " + voltage;
            
            ProductionTestLog.Add(new productionTestError{
                Test = Name,
                Message = string.Format("voltage outside of interval {0}-{1}",lowLimit,upperLimit),
                MeassurementValues = "meassured voltage = "+voltage
            });

            return TestResult.TEST_FAIL;
        }
    }
}
