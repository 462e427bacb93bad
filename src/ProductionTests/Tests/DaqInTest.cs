/*
 * Runs six digital-read steps against the unit and cross-checks each reply with what the test
 * fixture's DAQ sees on its digital lines. Every step sends the same read command with one pattern
 * byte as data. ConfirmDaqIn reads the DAQ, drops its low four bits and requires the rest to equal
 * the unit's first reply byte. A DAQ read error or a mismatch fails the step and adds a log entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class DaqInTest : TestWithMessage
    {
        public override string Name
        {
            get { return "DaqIntest"; }
        }

        public DaqInTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)
        {
            ConnectedCheckBox = connectedCheckbox;
            // The steps run in this order: each single bit of the low nibble, then all four bits,
            // then none.
            var tests = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x0F, 0x00 };
            foreach (var t in tests)
            {
                AddTest(new ProductionTestInfo((byte)TestCommand.PROD_TEST_READ_DIGITAL) {
                    OptionalData = new List<byte>{t}, 
                    ConfirmTestCondition = ConfirmDaqIn
                });    
            }
        }

        private bool ConfirmDaqIn(ITest test, List<byte> testResults)
        {
            var digitalIODaq = 0u;

            try
            {
                digitalIODaq = TestFixtureDaqController.ReadDigitalIO();
                // Discards the low four bits: a raw reading of 0x25 becomes 0x02, which passes
                // only if the reply byte is 2.
                digitalIODaq >>= 4;
            }
            catch (Exception e)
            {
                logger.Error(e);
                LordaDexMessageBox.Show(TestConstants.errMessage, false);
                test.FailureMessage = test.FailureMessage + "Can not read from DAQ" + Environment.NewLine;
                ProductionTestLog.Add(new productionTestError() {
                    Test = Name, Message = ("Can not read from DAQ")
                });
                // A failed DAQ read ends the step as failed before any comparison is made.
                return false;
            }
            

            if (digitalIODaq != testResults[0])
            {
                // Shows both values side by side so the operator can see which bits differ.
                test.FailureMessage = test.FailureMessage + "Detected " + digitalIODaq + " Received " + testResults[0] +  Environment.NewLine;
                ProductionTestLog.Add(new productionTestError(){
                    Test = Name,
                    Message = "value put out by BAC does not correspond to the value read by the DAQ",
                    MeassurementValues = string.Format("value put out by bac = {0}, Value read by Daq = {1}",testResults[0],digitalIODaq)
                });
                return false;
            }
           
            return true;
        }
    }
}
