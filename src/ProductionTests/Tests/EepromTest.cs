/*
 * Registers one EEPROM test command with the unit. The step passes when the first reply byte
 * echoes that command code; otherwise it logs an entry carrying only this test's name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class EepromTest : TestWithMessage
    {
        public override string Name
        {
            get { return "EepromTest"; }
        }

        public EepromTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            :base(unit, connectedTextbox,testFixtureDaqController)
        {
            AddTest((byte)TestCommand.PROD_TEST_RUN_EEPROM, ConfirmTest);
        }

        private bool ConfirmTest(ITest t, List<byte> result)
        {
            // Any first byte other than the command code fails the step, not only a specific error
            // value.
            var passed = result[0] == (byte)TestCommand.PROD_TEST_RUN_EEPROM;
            if (!passed)
            {
                ProductionTestLog.Add(new productionTestError {
                    Test =Name
                });
            }
            return passed;
        }
    }
}
