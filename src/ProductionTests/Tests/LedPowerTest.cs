/*
 * Measures one voltage on the fixture through the DAQ's BATTERY12V_LED channel and passes when the
 * reading lies strictly between 4.0 and 5.5. The verdict rests only on the DAQ reading; the check
 * is stored in TestFunction for the base class to run, and a failure logs the voltage and sets the
 * failure text.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;
using NationalInstruments.DAQmx;

namespace CytaDor.ProductionTests.Tests
{
    class LedPowerTest : MeassurementTest
    {
        
        public override string Name
        {
            get { return "LedPowerTest"; }
        }
        public LedPowerTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)
        {
            TestFunction = CheckBatteryVoltageTest;
        }

        private TestResult CheckBatteryVoltageTest(ITest test, CancellationToken token)
        {
            double voltage = 0.0;

            const double lowLimit = 4.0;
            const double upperLimit = 5.5;

            try
            {
                // A read error leaves voltage at 0.0, which then fails the range check below.
                voltage = TestFixtureDaqController.GetLedVoltage((uint) LedConstants.BATTERY12V_LED);
            }
            catch (Exception e)
            {
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
            }

            
            // Strict bounds: a reading of exactly 4.0 or 5.5 fails.
            if (voltage < upperLimit && voltage > lowLimit)
            {
                return TestResult.TEST_SUCCESS;
            }

            ProductionTestLog.Add(new productionTestError{
                Test=Name,
                Message = string.Format("voltage outside of range {0}-{1}",lowLimit,upperLimit),
                MeassurementValues = "voltage = "+voltage
            });
            
            // This replaces the failure text rather than appending to it.
            test.FailureMessage = "Fail" + Environment.NewLine + "U = " + voltage;

            return TestResult.TEST_FAIL;
  
        }
    }
}
