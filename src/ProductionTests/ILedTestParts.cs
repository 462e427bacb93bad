using CytaDor.Communication;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.ProductionTests
{
    /// <summary>
    /// Defines the <see cref="ILedTestParts" />.
    /// </summary>
    public abstract class ILedTestParts
    {
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public RadioTxMessage message { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ShowMessageBox.
        /// </summary>
        public bool ShowMessageBox { get; set; }

        /// <summary>
        /// Gets or sets the MessageToUser.
        /// </summary>
        public string MessageToUser { get; set; }

        /// <summary>
        /// Gets or sets the FailString.
        /// </summary>
        public string FailString { get; set; }

        /// <summary>
        /// Defines the TestComplete.
        /// </summary>
        private TaskCompletionSource<bool> TestComplete;

        /// <summary>
        /// Defines the unit the LED messages go to.
        /// </summary>
        private IMiwiUnit testDevice;

        /// <summary>
        /// The Run.
        /// </summary>
        /// <param name="cancelToken">The cancelToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task{TestResult}"/>.</returns>
        public abstract Task<TestResult> Run(CancellationToken cancelToken);

        /// <summary>
        /// Initializes a new instance of the <see cref="ILedTestParts"/> class.
        /// </summary>
        /// <param name="unit">The unit<see cref="IMiwiUnit"/>.</param>
        /// <param name="messageId">The messageId<see cref="byte"/>.</param>
        /// <param name="onOff">The onOff<see cref="bool"/>.</param>
        /// <param name="failMessage">The failMessage<see cref="string"/>.</param>
        public ILedTestParts(IMiwiUnit unit, byte messageId, bool onOff, string failMessage)
        {
            // Each part owns its own completion source, which can be set only once, so a part
            // instance can run one transmission only.
            this.message = CreateRadioMessage(unit, messageId, Convert.ToByte(onOff));
            this.testDevice = unit;
            FailString = failMessage;
            TestComplete = new TaskCompletionSource<bool>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ILedTestParts"/> class.
        /// </summary>
        /// <param name="unit">The unit<see cref="IMiwiUnit"/>.</param>
        /// <param name="messageId">The messageId<see cref="byte"/>.</param>
        /// <param name="onOff">The onOff<see cref="bool"/>.</param>
        /// <param name="messageToUser">The messageToUser<see cref="string"/>.</param>
        /// <param name="showQuestion">The showQuestion<see cref="bool"/>.</param>
        /// <param name="failMessage">The failMessage<see cref="string"/>.</param>
        public ILedTestParts(IMiwiUnit unit, byte messageId, bool onOff, string messageToUser, bool showQuestion, string failMessage)
            : this(unit, messageId, onOff, failMessage)
        {
            this.MessageToUser = messageToUser;
            this.ShowMessageBox = showQuestion;
        }

        /// <summary>
        /// The CreateRadioMessage.
        /// </summary>
        /// <param name="unit">The unit<see cref="IMiwiUnit"/>.</param>
        /// <param name="messageId">The messageId<see cref="byte"/>.</param>
        /// <param name="onOff">The onOff<see cref="byte"/>.</param>
        /// <returns>The <see cref="RadioTxMessage"/>.</returns>
        protected RadioTxMessage CreateRadioMessage(IMiwiUnit unit, byte messageId, byte onOff)
        {
            // The payload is 0x12, 0x43, 0x01, then the message id, then 1 for on or 0 for off.
            return new RadioTxMessage(unit, new byte[]
           {
                0x12,//miwimessage
                0x43,//led command
                0x01,
                messageId,
                onOff,
           });
        }

        /// <summary>
        /// The ShowQuestionMessage.
        /// </summary>
        /// <param name="message">The message<see cref="string"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        protected bool ShowQuestionMessage(string message)
        {
            // Only a Yes answer counts as a pass; closing the box or answering No counts as a
            // fail.
            if (LordaDexMessageBox.Show(message, OptionManager.GetOptionFormString("Led Test"), MessageBoxButtons.YesNo, MessageBoxIcon.None, false) == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The SendLedMessage.
        /// </summary>
        /// <param name="radioMessage">The radioMessage<see cref="RadioTxMessage"/>.</param>
        /// <param name="cancelToken">The cancelToken<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task{bool}"/>.</returns>
        protected async Task<bool> SendLedMessage(RadioTxMessage radioMessage, CancellationToken cancelToken)
        {
            // The sender is given the unit: it takes the dongle from it (the message's sender
            // device is the dongle, which the sender cannot use as its target).
            BacMessageListDataSender msgList = new BacMessageListDataSender(testDevice, new List<Message> { radioMessage}, "", "");
            // The handlers are attached before StartTransmission, so an immediate success or
            // failure still completes the task.
            msgList.MsgListSendFail += FailLedMessage;
            msgList.MsgListSendSuccess += SuccessLedMessage;
            msgList.StartTransmission();
            try 
            {
                // Cancellation is checked only once, before the wait; a cancel that arrives after
                // this point does not end the wait on TestComplete.
                cancelToken.ThrowIfCancellationRequested();
                await TestComplete.Task;
            }
            catch (OperationCanceledException ex)
            {
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
                return false;
            }
            // By this point the task has finished, so Result does not block.
            return TestComplete.Task.Result;
        }

        /// <summary>
        /// The SuccessLedMessage.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="remainingMessagesToSend">The remainingMessagesToSend<see cref="int"/>.</param>
        /// <param name="sucessString">The sucessString<see cref="string"/>.</param>
        private void SuccessLedMessage(object sender, int remainingMessagesToSend, string sucessString)
        {
            // SetResult throws if the source has already been completed, for example when both
            // events fire.
            TestComplete.SetResult(true);
        }

        /// <summary>
        /// The FailLedMessage.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="nrOfSentMessages">The nrOfSentMessages<see cref="int"/>.</param>
        /// <param name="failString">The failString<see cref="string"/>.</param>
        private void FailLedMessage(object sender, int nrOfSentMessages, string failString)
        {
            TestComplete.SetResult(false);
        }
    }
}
