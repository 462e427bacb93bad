/*
 * Asks the unit for its battery voltage readings and checks them against a fixed window of 400 to
 * 550. Each reading is a 16-bit value built from two reply bytes, low byte first. When the S7 flag
 * is set, a second reading from bytes 2 and 3 is checked too, and both must lie in the window. The
 * readings are appended to both the failure and the success text of the test, and an out-of-range
 * result adds one log entry carrying the values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class BatteryTest : TestWithMessage
    {
        /// <summary>
        /// Fixed at construction, it decides whether one or two voltage readings are taken from the
        /// reply.
        /// </summary>
        private readonly bool S7Selected;
        public override string Name
        {
            get { return "BatteryTest"; }
        }

        public BatteryTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox,
            DAQController testFixtureDaqController, bool s7) : base(unit, connectedTextbox, testFixtureDaqController)
        {
            S7Selected = s7;
            AddTest((byte)TestCommand.PROD_TEST_GET_BATTERY_VOLTAGE, ConfirmTest);
        }

        public bool ConfirmTest(ITest test, List<byte> results)
        {
            const int lowerLimit = 400;
            const int upperLimit = 550;
            bool testPassed;


            // Little-endian: reply bytes 0xC2, 0x01 give 0x01C2 = 450, which is inside the 400-550
            // window.
            ushort mCU1VoltageFromBac = (ushort)(results[1] << 8 | results[0]);

            var labelText = "battery1: " + mCU1VoltageFromBac;

            // The reading goes into both messages before the verdict is known, so it appears
            // whichever outcome is reported.
            test.FailureMessage += Environment.NewLine + labelText;
                
            test.SuccessMessage += Environment.NewLine + labelText;

            if (S7Selected)
            {

                // Read only in S7 mode, so the reply must then hold at least four bytes.
                ushort mCu2VoltageFromBac = (ushort) (results[3] << 8 | results[2]);

                labelText = "battery2: " + mCu2VoltageFromBac;

                test.FailureMessage += Environment.NewLine + labelText;
                
                test.SuccessMessage += Environment.NewLine + labelText;


                testPassed = Utilities.Math.Between(mCU1VoltageFromBac, lowerLimit, upperLimit) &&
                             Utilities.Math.Between(mCu2VoltageFromBac, lowerLimit, upperLimit);

                if (!testPassed)
                {
                    // Both readings are logged together even when only one of them is out of
                    // range.
                    ProductionTestLog.Add(new productionTestError{
                        Test = Name,
                        Message = string.Format("voltage outside of range {0}-{1}",lowerLimit,upperLimit),
                        MeassurementValues = string.Format("left = {0}, right= {1}",mCU1VoltageFromBac,mCu2VoltageFromBac)
                    });
                }
            }
            else
            {
                testPassed = Utilities.Math.Between(mCU1VoltageFromBac, lowerLimit, upperLimit);
                if (!testPassed)
                {
                    ProductionTestLog.Add(new productionTestError{
                        Test = Name,
                        Message = string.Format("voltage outside of range {0}-{1}",lowerLimit,upperLimit),
                        MeassurementValues = string.Format("battery voltage = {0}",mCU1VoltageFromBac)
                    });    
                }
            }
            

            return testPassed;
        }

    }
}
