using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CytaDor.ProductionTests
{
    /// <summary>
    /// Defines the <see cref="LedTestPart" />.
    /// </summary>
    class LedTestPart : ILedTestParts
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LedTestPart"/> class.
        /// </summary>
        /// <param name="unit">The unit<see cref="IMiwiUnit"/>.</param>
        /// <param name="messageId">The messageId<see cref="byte"/>.</param>
        /// <param name="onOff">The onOff<see cref="bool"/>.</param>
        /// <param name="messageToUser">The messageToUser<see cref="string"/>.</param>
        /// <param name="showQuestion">The showQuestion<see cref="bool"/>.</param>
        /// <param name="failMessage">The failMessage<see cref="string"/>.</param>
        public LedTestPart(IMiwiUnit unit, byte messageId, bool onOff, string messageToUser, bool showQuestion, string failMessage)
            :base(unit, messageId, onOff, messageToUser, showQuestion, failMessage)
        {
           
        }

        /// <summary>
        /// The Run.
        /// </summary>
        /// <param name="cancelToken">The cancelToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task{TestResult}"/>.</returns>
        public override async Task<TestResult> Run(CancellationToken cancelToken)
        {
            bool messageReply = await SendLedMessage(message, cancelToken);
            if (messageReply == false)
            {
                // When the unit sends no reply, the operator is not asked the question.
                return TestResult.TEST_NO_ANSWER;
            }

            // Parts without a question pass as soon as the message is delivered.
            if (this.ShowMessageBox == true)
            {
                if (ShowQuestionMessage(this.MessageToUser))
                {
                 return TestResult.TEST_SUCCESS;
                }
                return TestResult.TEST_FAIL;
            }
            return TestResult.TEST_SUCCESS;
        }
    }
}
