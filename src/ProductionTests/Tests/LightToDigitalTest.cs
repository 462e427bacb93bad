/*
 * Sends the light sensor calibration command with no data bytes. The step passes when the first
 * reply byte echoes that command code, and any other byte logs an entry naming this test.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    internal class LightToDigitalTest : TestWithMessage
    {
        public override string Name
        {
            get { return "LightToDigitalTest"; }
        }

        public LightToDigitalTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox,
            DAQController testFixtureDaqController) :
                base(unit, connectedTextbox, testFixtureDaqController)
        {
            // Built as a ProductionTestInfo with only a confirm condition, so no pre or post step
            // and no data bytes go with the command.
            AddTest(new ProductionTestInfo((byte) TestCommand.PROD_TEST_CALIBRATE_LIGHT_SENSOR)
                {
                    ConfirmTestCondition = ConfirmTest
                });
        }

        private bool ConfirmTest(ITest t, List<byte> result)
        {
            var passed = result[0] == (byte) TestCommand.PROD_TEST_CALIBRATE_LIGHT_SENSOR;
            if (!passed)
            {
                ProductionTestLog.Add(new productionTestError {
                    Test = Name
                });
            }
            return passed;
        }
    }
}
