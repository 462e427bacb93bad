/*
 * Registers one real-time clock test command with the unit. The step passes when the first reply
 * byte echoes that command code, and any other byte adds a log entry with this test's name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class RtcTest : TestWithMessage
    {
        public override string Name
        {
            // The reported name differs from the class name, so log entries read
            // RealTimeClockTest.
            get { return "RealTimeClockTest"; }
        }

        public RtcTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            :base(unit, connectedTextbox, testFixtureDaqController)
        {
            AddTest((byte)TestCommand.PROD_TEST_RUN_RTC, ConfirmTest);
        }

        private bool ConfirmTest(ITest t, List<byte> result)
        {
            var passed = result[0] == (byte)TestCommand.PROD_TEST_RUN_RTC;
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
