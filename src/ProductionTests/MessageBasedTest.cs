/*
 * Sends one production test request to a unit and turns the sender's reply and failure events into
 * an awaitable result. SendProductionInfo builds the radio message, hooks TestReply and TestFail
 * to a new BacMessageListDataSender, starts it, and awaits a TaskCompletionSource that one of the
 * two handlers completes. Each call replaces the sender and completion source held in fields.
 */
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CytaDor.Utilities;
using CytaDor.ProductionTests.TestLog;

namespace CytaDor.ProductionTests
{
    public abstract class MessageBasedTest : ITest
    {
        BacMessageListDataSender datasender;
        TaskCompletionSource<List<byte>> TestComplete;

        protected async Task<List<byte>> SendProductionInfo(ProductionTestInfo info, IMiwiUnit unit, CancellationToken cancelToken, bool runSynchronized = false)
        {
            List<byte> retValue = null;

            TestComplete = new TaskCompletionSource<List<byte>>();

            datasender = new BacMessageListDataSender(unit, new List<Message>() { CreateRadioTxMessage(unit, info.TestId, info.OptionalData) }, "failure", "success");
            datasender.MsgListSendReply += new OnMessageListSendReply(TestReply);
            datasender.MsgListSendFail += new OnMessageListSendFail(TestFail);
            datasender.StartTransmission();

            // With runSynchronized set, the sender is started and stopped at once, and null is
            // returned without waiting for a reply.
            if (runSynchronized)
            {
                TestComplete = null;
                datasender.Stop();
                return retValue;
            }

            try
            {
                // The token is checked only here, before the wait for the reply begins.
                cancelToken.ThrowIfCancellationRequested();
                await TestComplete.Task;
            }
            catch (OperationCanceledException e)
            {
                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                return null;
            }
            // Null here means the sender reported failure through TestFail.
            retValue = TestComplete.Task.Result;

            TestComplete = null;
            datasender.Stop();
            return retValue;
        }

        protected RadioTxMessage CreateRadioTxMessage(IMiwiUnit unit, byte testId, List<byte> optionalData)
        {
            // The request layout is 0x12, 0x43, 0x01 and then the test id, followed by any
            // optional data bytes.
            RadioTxMessage message = new RadioTxMessage(unit, new byte[] { 0x12, 0x43, 0x01, testId });
            if (optionalData != null)
            {
                message.AddDataArray(optionalData.ToArray());
            }
            return message;
        }

        void TestReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            // The first three received bytes are dropped, so the caller's list starts at the
            // fourth byte of the reply.
            TestComplete.SetResult(new List<byte>(receivedData.Skip(3)));
        }

        void TestFail(object sender, int nrOfSentMessages, string failString)
        {
            TestComplete.SetResult(null);
        }
    }
}
