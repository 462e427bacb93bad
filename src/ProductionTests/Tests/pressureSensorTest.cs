/*
 * Reads the pressure sensor calibration result from the unit. The step passes when the 16-bit
 * value in the first two reply bytes lies strictly between 350 and 570; otherwise it logs the
 * measured pressure.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class PressureSensorTest : TestWithMessage
    {
        public override string Name
        {
            get { return "PressureSensorTest"; }
        }

        public PressureSensorTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
           : base(unit, connectedTextbox,testFixtureDaqController)
        {
            AddTest((byte)TestCommand.PROD_TEST_CALIBRATE_MPL, ConfirmPressureTest);
        }

        private bool ConfirmPressureTest(ITest test, List<byte> testResults)
        {
            const int lowerLimit = 350;
            const int upperLimit = 570;

            // Low byte first: bytes 0xC2, 0x01 give 0x01C2 = 450, which passes.
            var pressure = (ushort) ((testResults[1] << 8) | testResults[0]);

            // Strict bounds: a pressure of exactly 350 or 570 fails.
            if (pressure < upperLimit && pressure > lowerLimit)
            {
                return true;
            }

            // Only the log records a failure; the test's failure text is left unchanged.
            ProductionTestLog.Add(new productionTestError{
                Test = Name,
                Message = string.Format("pressure outside of pressureinterval {0} - {1}",lowerLimit,upperLimit),
                MeassurementValues = string.Format("meassured pressure: {0}",pressure)
            });
            
            return false;
        }
    }
}
