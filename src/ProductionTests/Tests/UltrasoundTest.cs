/*
 * Checks the unit's ultrasound in two steps, reading two voltages from the test fixture's DAQ
 * controller each time. Both steps use ConfirmUltrasoundTest. It chooses either an on range or an
 * off limit from the first result byte, and on failure it adds an error entry with both readings
 * to ProductionTestLog.
 */
using System;
using System.Collections.Generic;
using CytaDor.ProductionTests.TestLog;

namespace CytaDor.ProductionTests.Tests
{
    class UltrasoundTest : TestWithMessage
    {
        #region Properties
        public override string Name { get { return "UltrasoundTest"; } }
        #endregion

        public UltrasoundTest(MiWiFriend unit, System.Windows.Forms.RichTextBox connectedTextbox, System.Windows.Forms.CheckBox connectedCheckbox, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox, testFixtureDaqController)
        {
            // Both steps share code 244 and differ only in the byte sent, 1 and then 0, and the
            // same method checks both.
            AddTest(244, new List<byte> { 1 }, ConfirmUltrasoundTest);
            AddTest(244, new List<byte> { 0 }, ConfirmUltrasoundTest);
        }

        private bool ConfirmUltrasoundTest(ITest test, List<byte> testResults)
        {
            double VoltOn_12 = 0;
            double VoltOn_5 = 0;
            // The arguments 12 and 5 select the two readings, which appear as U1 and U2 in the
            // log.
            VoltOn_12 = TestFixtureDaqController.GetUltraVoltage(12); //get ultra sound voltage feedback
            VoltOn_5 = TestFixtureDaqController.GetUltraVoltage(5); //get ultra sound voltage feedback

            if (testResults[0] == 1)
            {
                // Both bounds are strict, so U1 = 5.0 with U2 = 5.5 fails because 5.5 is not below
                // 5.5.
                if (VoltOn_12 > 4.8 && VoltOn_12 < 5.5 && VoltOn_5 > 4.8 && VoltOn_5 < 5.5 )
                {
                    return true;
                }
                else
                {
                    ProductionTestLog.Add(new productionTestError()
                    {
                        Test = Name,
                        Message = "Ultra sound on and voltage outside range 4.8<U1 or U2<5.5V",
                        MeassurementValues = String.Format("U1 = {0}, U2 = {1}", VoltOn_12, VoltOn_5) 
                    });
                    return false;
                }
            }
            else
            {
                // Either reading above 1 V fails, while a reading of exactly 1.0 V still passes.
                if (VoltOn_12 > 1 || VoltOn_5 > 1)
                {
                    ProductionTestLog.Add(new productionTestError()
                    {
                        Test = Name,
                        Message = "Ultra sound off and voltage outside range higher than 1V",
                        MeassurementValues = String.Format("U1 = {0}, U2 = {1}", VoltOn_12, VoltOn_5)
                    });
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
}
