/*
 * Measures the unit's supply current in two stages on the test fixture. First it asks the unit to
 * switch off all LEDs (id 0xd5) and requires a reading below 0.05. Then it sends id 0xcd without
 * reading a reply, feeds 5 V through 100 ohm with the external display power off, and requires a
 * reading below 0.00209. A missing reply ends the test at once, and a failed first stage is kept
 * even when the second stage passes.
 */
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System;
using CytaDor.Utilities;
using CytaDor.ProductionTests.TestLog;

namespace CytaDor.ProductionTests
{
    class TestCurrent : MessageBasedTest
    {
        IMiwiUnit testDevice;
        List<ProductionTestInfo> messages;

        public override string Name { get { return "Current test"; } }

        public TestCurrent(IMiwiUnit unit, System.Windows.Forms.RichTextBox TextBoxToConnect, DAQController TestFixtureDaq)
        {
            testDevice = unit;
            messages = new List<ProductionTestInfo>();
            ConnectedTextbox = TextBoxToConnect;
            TestFixtureDaqController = TestFixtureDaq;
        }
        public async override Task<TestResult> Run(CancellationToken cancelToken)
        {
            TestResult result = TestResult.TEST_SUCCESS;

            messages.Add(new ProductionTestInfo(0xd5) { ConfirmTestCondition = ConfirmTurnOffAllLeds });

            // This check always passes, because the second stage is judged by the current reading
            // in ConfirmTest instead.
            messages.Add(new ProductionTestInfo(0xcd) { ConfirmTestCondition = delegate (ITest a, List<byte> b) { return true; } });


            List<byte> reply = await SendProductionInfo(messages[0], testDevice, cancelToken);
            if (cancelToken.IsCancellationRequested)
            {
                return TestResult.TEST_CANCELED;
            }

            if (reply == null)
            {
                return TestResult.TEST_NO_ANSWER;
            }

            if (messages[0].ConfirmTestCondition(this, reply))
            {
                result = TestResult.TEST_SUCCESS;
            }
            else
            {
                result = TestResult.TEST_FAIL;
            }
            // Because runSynchronized is true, this returns as soon as the sender has been started
            // and stopped, and no reply is read.
            await SendProductionInfo(messages[1], testDevice, cancelToken, true);

            // ConfirmTest runs whenever the first request got a reply, even after a first-stage
            // failure; its result only counts if the first stage succeeded.
            TestResult result2 = ConfirmTest(cancelToken);

            if (result == TestResult.TEST_SUCCESS)
            {
                result = result2;
            }


            return result;
        }

        bool ConfirmTurnOffAllLeds(ITest t, List<byte> result)
        {
            bool retValue;

            // result[0] is the first byte after the three that TestReply skips, and it must equal
            // the id that was sent, 0xd5.
            retValue = result[0] == 0xd5;

            if (retValue)
            {
                retValue = AllLedsOffCheckCurrent();
            }
            else
            {
                ProductionTestLog.Add(new productionTestError() { Test = this.Name, Message = "failed to close all leds in order to prepare for the test" });
            }
            return retValue;
        }


        bool AllLedsOffCheckCurrent()
        {
            double Current = 0;

            try
            {
                Current = TestFixtureDaqController.GetCurrentConsumption(0.05, 4);

                // For example, a reading of 0.049 passes, while 0.05 or more appends the value to
                // FailureMessage and fails.
                if (Current < 0.05)
                {
                    return true;
                }
                FailureMessage += "Fail " + Environment.NewLine + "I = " + Current.ToString();
                return false;
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                FailureMessage += "Fail, Cannot read current from test fixture";
                return false;
            }
        }

        TestResult ConfirmTest(CancellationToken cancelToken)
        {
            TestResult retVal;

            double CurrentUpperLimit = 0.00209;

            // Waiting on the token's handle delays 500 ms but returns early on cancellation; the
            // return value is ignored, so the fixture steps below still run.
            cancelToken.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(500));

            // If the read throws, Current is set to NaN and the limit check fails.
            double Current = 0;
            try
            {
                // Both flags are written as one output word, and the final write keeps only
                // ExternalDisplayPowerOff, which turns the 5 V feed off again.
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff | DigitalIoBits.Feed5VThrough100Ohm);
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                logger.Error(e.Message + Environment.NewLine + e.StackTrace);
            }

            cancelToken.WaitHandle.WaitOne(TimeSpan.FromMilliseconds(1000));

            try
            {
                Current = TestFixtureDaqController.GetCurrentConsumption(0.00006, 100);
            }
            catch (Exception e)
            {
                Current = double.NaN;
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                logger.Error(e.Message + Environment.NewLine + e.StackTrace);
            }

            // For example, 0.002 passes, while 0.0021 fails and is reported with its value in
            // FailureMessage and the test log.
            if (Current < CurrentUpperLimit)
            {
                retVal = TestResult.TEST_SUCCESS;
            }
            else
            {
                // The assignment replaces any text the first stage put into FailureMessage.
                FailureMessage = "Fail " + Environment.NewLine + "I = " + Current.ToString();
                ProductionTestLog.Add(new productionTestError() { Test = this.Name, Message = string.Format("Test current where to high, can't exceed {0}", CurrentUpperLimit), MeassurementValues = string.Format("current = {0}", Current) });
                retVal = TestResult.TEST_FAIL;
            }

            try
            {
                TestFixtureDaqController.WriteDigitalIO(DigitalIoBits.ExternalDisplayPowerOff);
            }
            catch (Exception e)
            {
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                logger.Error(e.Message + Environment.NewLine + e.StackTrace);
            }
            return retVal;
        }
    }
}
