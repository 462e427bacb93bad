/*
 * Drives the unit's sound output through a series of steps and checks the resulting voltages on
 * the test fixture. Each step sends the sound command with two data bytes: {1,1}, {1,0} and {0,0}
 * for the V5 board, or {1,1} and {0,0} when S7 is selected. ConfirmSoundCheckTest routes every
 * reply to the S7 or V5 check using the flag fixed at construction. The S7 check measures four
 * sound channels against 6.8, and the V5 check measures one channel chosen by the second data
 * byte. Both skip measuring when the first reply byte is not 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CytaDor.ProductionTests.TestLog;
using CytaDor.Utilities;

namespace CytaDor.ProductionTests.Tests
{
    class SoundTest : TestWithMessage
    {
        /// <summary>
        /// Set once in the constructor; it decides both which steps are added and which confirm
        /// routine runs.
        /// </summary>
        private bool IsTestingS7;
        
        public override string Name
        {
            get { return "SoundTest"; }
        }

        public SoundTest(MiWiFriend unit, RichTextBox connectedTextbox, CheckBox connectedCheckbox, bool isS7, DAQController testFixtureDaqController)
            : base(unit, connectedTextbox,testFixtureDaqController)
        {
            IsTestingS7 = isS7;
            AddTest((byte) TestCommand.PROD_TEST_SOUND_OUT, new List<byte> { 1, 1 }, this.ConfirmSoundCheckTest);
            // Only non-S7 units get the {1,0} step, and the S7 check never reads the sent data
            // bytes.
            if (!isS7)
            {
                AddTest((byte) TestCommand.PROD_TEST_SOUND_OUT, new List<byte> {1, 0}, this.ConfirmSoundCheckTest);
            }
            AddTest((byte) TestCommand.PROD_TEST_SOUND_OUT, new List<byte> {0, 0}, this.ConfirmSoundCheckTest);
        }

        private bool ConfirmSoundCheckTest(ITest test, List<byte> testResults)
        {
            // The flag alone chooses the routine; nothing in the reply affects this choice.
            if (IsTestingS7)
            {
                return ConfirmSoundTestBacS7(test, testResults);
            }
            return ConfirmSoundTestBacV5(test,testResults);
        }

        private bool ConfirmSoundTestBacS7(ITest test, List<byte> testResults)
        {
            // Reply byte 3 is written to the debug log, so the reply must hold at least four bytes
            // or this line throws.
            logger.Debug("Enter Confirm soundtest function "+testResults[3]);
            var testPassed = true;
            // Measuring happens only when the first reply byte is 1; otherwise the step passes
            // without any DAQ reading.
            if (testResults[0]==1)
            {
                // Item1 is the verdict, while Item2 and Item3 are logged as the counts of samples
                // below 0.5 V and above 6.8 V.
                var result = TestFixtureDaqController.GetSoundVoltageS7(6.8, (uint) LedConstants.SOUND1_LED);
                if (!result.Item1)
                {
                    test.FailureMessage = test.FailureMessage + "TP11" + Environment.NewLine;
                    testPassed = false;

                    ProductionTestLog.Add(new productionTestError()
                    {
                        Test = Name, Message = " sound on TP 11, Test samples x number of times, 1 samples has to be above 6.8 and all samples should be above 0.5v",
                        MeassurementValues = string.Format("numer of samples below 0.5V: {0}, number of samples above 6.8V: {1}",result.Item2,result.Item3)
                    });
                }

                // Each channel is checked even after an earlier one failed, so one reply can add
                // up to four log entries and failure lines.
                result = TestFixtureDaqController.GetSoundVoltageS7(6.8, (uint) LedConstants.SOUND2_LED);
                if (!result.Item1)
                {
                    test.FailureMessage = test.FailureMessage + "TP12"  + Environment.NewLine;
                    testPassed = false;

                    ProductionTestLog.Add(new productionTestError()
                    {
                        Test = Name, Message = " sound on TP12, Test samples x number of times, 1 samples has to be above 6.8 and all samples should be above 0.5v",
                        MeassurementValues = string.Format("numer of samples below 0.5V: {0}, number of samples above 6.8V: {1}",result.Item2,result.Item3)
                    });
                }

                result = TestFixtureDaqController.GetSoundVoltageS7(6.8, (uint) LedConstants.SOUND3_LED);
                if (!result.Item1)
                {

                    testPassed = false;
                    test.FailureMessage = test.FailureMessage + "TP13"  + Environment.NewLine;
                    ProductionTestLog.Add(new productionTestError()
                    {
                        Test = Name, Message = " sound on TP13, Test samples x number of times, 1 samples has to be above 6.8 and all samples should be above 0.5v",
                        MeassurementValues = string.Format("numer of samples below 0.5V: {0}, number of samples above 6.8V: {1}",result.Item2,result.Item3)
                    });
                }

                result = TestFixtureDaqController.GetSoundVoltageS7(6.8, (uint) LedConstants.SOUND4_LED);
                if (!result.Item1)
                {

                    testPassed = false;
                    test.FailureMessage = test.FailureMessage + "TP14"  + Environment.NewLine;
                    ProductionTestLog.Add(new productionTestError()
                    {
                        Test = Name, Message = " sound on TP14, Test samples x number of times, 1 samples has to be above 6.8 and all samples should be above 0.5v",
                        MeassurementValues = string.Format("numer of samples below 0.5V: {0}, number of samples above 6.8V: {1}",result.Item2,result.Item3)
                    });
                }
            }

            logger.Debug("exit Confirm soundtest function " + testResults[3]);
            return testPassed;
        }
        private bool ConfirmSoundTestBacV5(ITest test, List<byte> testResults)
        {
            logger.Debug("Enter Confirm soundtest function " + testResults[3]);
            var voltage = 0.0;
            // The second data byte of the step just sent selects the channel and threshold for
            // this reply.
            var info = (test as TestWithMessage).GetLastSendProductionTestInfo();
            var testPassed = true;
            // Step {1,1} with reply byte 1 checks SOUND2_LED against 9.1, and step {1,0} with
            // reply byte 1 checks SOUND1_LED against 8.2. Any first reply byte other than 1
            // measures nothing and passes.
            if (testResults[0] == 1 && info.OptionalData[1] == 1)
            {
                var result = TestFixtureDaqController.GetSoundVoltage(9.1, (uint)LedConstants.SOUND2_LED);
                // Item1 decides the step, Item2 is the reported average voltage and Item3 holds
                // the individual samples.
                testPassed = result.Item1;
                voltage = result.Item2;
                if (!testPassed)
                {
                    test.FailureMessage = test.FailureMessage + "Sound out 1 = " +voltage+ Environment.NewLine;
                    var samples = result.Item3;
                    // The samples are joined one per line so the log entry lists every reading.
                    var sampleString = string.Join(Environment.NewLine, samples.ToArray());

                    ProductionTestLog.Add(new productionTestError()
                    {
                        Test = Name, Message = " sound power on, pwm on",
                        MeassurementValues = string.Format("average voltage: {0}",voltage)+Environment.NewLine+"samples: "+sampleString
                    });

                }
                
                // The success text gets the reading whether or not the check passed.
                test.SuccessMessage = test.SuccessMessage + " Sound out 1 (TP6)= " + voltage + Environment.NewLine;

            } else if (info.OptionalData[1] == 0 && testResults[0] == 1)
            {
                var result = TestFixtureDaqController.GetSoundVoltage(8.2, (uint)LedConstants.SOUND1_LED);
                testPassed = result.Item1;     
                voltage = result.Item2;
                if (!testPassed)
                {
                    test.FailureMessage = test.FailureMessage + "Sound out 2 (TP5) = " + voltage+Environment.NewLine;
                    var samples = result.Item3;
                    var sampleString = string.Join(Environment.NewLine, samples.ToArray());
                    ProductionTestLog.Add(new productionTestError()
                    {
                        Test = Name, Message = " sound power on, pwm off",
                        MeassurementValues = string.Format("average voltage: {0}",voltage)+Environment.NewLine+"samples: "+sampleString
                    });
                }
                test.SuccessMessage = test.SuccessMessage + " Sound out 2 = " + voltage +Environment.NewLine;
             }
            return testPassed;
        }      
    }
}
