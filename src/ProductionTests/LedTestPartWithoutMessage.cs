/*
 * Runs an LED test step that sends the LED on/off message without asking the operator anything,
 * and passes unless an optional post-test check returns false.
 */
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using System.Threading.Tasks;
using System.Threading;
using System;

namespace CytaDor.ProductionTests
{
    public class LedTestPartWithoutMessage : ILedTestParts
    {
        public LetTestPartDelegate PostTestDelegate { get; set; }

        public LedTestPartWithoutMessage(IMiwiUnit unit, byte messageId, bool onOff)
            : base(unit, messageId, onOff, "failed to send LED message")
        {
        }

        public async override Task<TestResult> Run(CancellationToken cancelToken)
        {
            if (await SendLedMessage(message, cancelToken))
            {
                // With no delegate set the comparison is null != false, which is true, so a
                // delivered message alone counts as success.
                if (PostTestDelegate?.Invoke() != false)
                {
                    return TestResult.TEST_SUCCESS;
                }
                return TestResult.TEST_FAIL;
            }
            return TestResult.TEST_NO_ANSWER;
        }
    }
}
