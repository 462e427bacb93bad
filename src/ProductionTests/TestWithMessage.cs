/*
 * Runs an ordered list of production test requests, added with AddTest, against one unit. For each
 * entry, Run calls PreTestEvent, sends the request, marks it Sent, calls PostTestEvent, and then
 * checks the reply with ConfirmTestCondition. A failed check is remembered while the loop carries
 * on, but a failed hook, cancellation or missing reply ends the run at once.
 */
using CytaDor.Devices;
using CytaDor.Communication.Messages;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using CytaDor.Utilities;
using System.Collections.ObjectModel;
using System.Linq;
using CytaDor.ProductionTests.TestLog;

namespace CytaDor.ProductionTests
{
    public abstract class TestWithMessage : MessageBasedTest
    {
        List<ProductionTestInfo> messages;
        IMiwiUnit testDevice;

        public ReadOnlyCollection<ProductionTestInfo> Messages { get { return messages.AsReadOnly(); } }

        public TestWithMessage(IMiwiUnit unit, RichTextBox TextBoxToConnect, DAQController testFixtureDaqController)
        {
            TestFixtureDaqController = testFixtureDaqController;
            testDevice = unit;
            messages = new List<ProductionTestInfo>();
            ConnectedTextbox = TextBoxToConnect;
        }

        public void AddTest(byte testId, ConfirmTestDelegate TestConfirmation)
        {
            // OptionalData is set to null here, overriding the constructor's empty list, so
            // CreateRadioTxMessage adds no data bytes.
            messages.Add(new ProductionTestInfo(testId) { ConfirmTestCondition = TestConfirmation, TestId = testId, OptionalData = null });
        }

        public void AddTest(byte testId, List<byte> optionalData, ConfirmTestDelegate TestConfirmation)
        {
            messages.Add(new ProductionTestInfo(testId) { ConfirmTestCondition = TestConfirmation, TestId = testId, OptionalData = optionalData});
        }

        public void AddTest(ProductionTestInfo info)
        {
            messages.Add(info);
        }

        public ProductionTestInfo GetLastSendProductionTestInfo()
        {
            // Entries are sent in order, so the first unsent entry follows the last sent one. For
            // example, with three entries of which two are sent, i = 2 is unsent and entry 1 is
            // returned; with none sent the result is null.
            for (int i = 0; i < Messages.Count; i++)
            {
                if (!Messages[i].Sent)
                {
                    if (i == 0)
                    {
                        return null;
                    }
                    else
                    {
                        return messages[i - 1];
                    }
                }
            }
            // When every entry is sent, the last entry is returned; for an empty list, Last throws
            // InvalidOperationException.
            return Messages.Last<ProductionTestInfo>();
        }

        public async override Task<TestResult> Run(CancellationToken cancelToken)
        {
            TestResult ret = TestResult.TEST_SUCCESS;


            foreach (ProductionTestInfo info in messages)
            {
                if (await RunTestExtraFunction(cancelToken, info, info.PreTestEvent) == false)
                {
                    return TestResult.TEST_ERROR;
                }

                List<byte> reply = await SendProductionInfo(info, testDevice, cancelToken);
                info.Sent = true;

                // The post hook runs even when no reply arrived, and before cancellation and the
                // reply are checked.
                bool postTestResult = await RunTestExtraFunction(cancelToken, info, info.PostTestEvent);

                if (cancelToken.IsCancellationRequested)
                {
                    return TestResult.TEST_CANCELED;
                }

                if (postTestResult == false)
                {
                    return TestResult.TEST_ERROR;
                }

                if (reply == null)
                {
                    return TestResult.TEST_NO_ANSWER;
                }

                if (!info.ConfirmTestCondition(this, reply))
                {
                    ret = TestResult.TEST_FAIL;
                }

                // There is no pause after the final entry; Thread.Sleep blocks the current thread
                // for SleepBetweenTests milliseconds.
                if (info != messages.Last() )
                {
                    Thread.Sleep(TestConstants.SleepBetweenTests);
                }
            }

            return ret;
        }

        public async Task<bool> RunTestExtraFunction(CancellationToken cancelToken, ProductionTestInfo info, PostTestDelegate func)
        {
            return await Task<bool>.Factory.StartNew(
                () =>
                {
                    // A missing hook counts as success; otherwise the hook runs on a thread-pool
                    // task, so any control it changes needs Invoke.
                    return func == null || func(this, info, cancelToken);
                }
                );
        }



        public class dummy
        {
            public byte Test { get; set; }
            public long duration { get; set; }
        }
    }
}
