/*
 * Registers a single ADSU query with the unit. The query passes only when the first reply byte
 * echoes that same command code, and any other first byte adds an entry to the production test log
 * under this test's name.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class AdsuTest : TestWithMessage
    {
        public override string Name
        {
            get { return "AdsuTest"; }
        }

        public AdsuTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)
        {
            AddTest((byte)TestCommand.PROD_TEST_GET_ADSU, ConfirmTest);
        }

        private bool ConfirmTest(ITest t, List<byte> result)
        {
            // The reply's first byte must equal the command byte itself, and an empty reply would
            // throw on this index.
            var passed = result[0] == (byte)TestCommand.PROD_TEST_GET_ADSU;
            if (!passed)
            {
                TestLog.ProductionTestLog.Add(new TestLog.productionTestError(){Test = Name});
            }
            return passed;
        }
    }
}
