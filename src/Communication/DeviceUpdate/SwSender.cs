using System;
using System.Collections.Generic;
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Forms;

namespace CytaDor.Communication.DeviceUpdate
{
    /// <summary>
    /// Sends the firmware messages built by SoftwareUpdatePackager (start, data packets, end with
    /// the CRC) to one radio unit through a BacMessageListDataSender, shows the progress on the
    /// given interaction and reports the end of the update.
    /// </summary>
    public class SwSender
    {
        private Device _device;
        private List<Message> _messages;
        private OptionsFormInteraction _interaction;
        private BacMessageListDataSender _sender;

        /// <summary>
        /// Raised once with the result, also when the messages could not be built.
        /// </summary>
        public event EndOfSoftwareUpdateEventHandler OnEndOfSoftwareUpdate;

        /// <summary>
        /// Raised when the last message, the end message, is sent: the unit then checks the CRC
        /// and programs the software, and the update can no longer be cancelled.
        /// </summary>
        public event EventHandler OnVerifyingSoftware;

        /// <summary>
        /// A null message list means the firmware file was rejected; Start then reports a failure.
        /// </summary>
        public SwSender(Device device, List<Message> messages, OptionsFormInteraction interaction)
        {
            _device = device;
            _messages = messages;
            _interaction = interaction;
        }

        public void Start()
        {
            if (_messages == null || _messages.Count == 0)
            {
                _interaction.SetStatusFailed(OptionManager.GetOptionFormString("SoftwareUploadFailed"));
                OnEndOfSoftwareUpdate?.Invoke(false, _device);
                return;
            }

            _sender = new BacMessageListDataSender(_device, _messages, OptionManager.GetOptionFormString("SoftwareUploadFailed"), OptionManager.GetOptionFormString("SoftwareUploadComplete"));
            _sender.MsgListSendReply += HandleMsgListSendReply;
            _sender.MsgListSendSuccess += HandleMsgListSendSuccess;
            _sender.MsgListSendFail += HandleMsgListSendFail;

            _interaction.SetStatusText(OptionManager.GetOptionFormString("UploadingSoftware"));
            _interaction.SetProgressBarStartValues(_messages.Count);
            _sender.StartTransmission();
        }

        /// <summary>
        /// Stops the transfer; no end event is raised for a cancelled update.
        /// </summary>
        public void CancelMessageDataSender()
        {
            _sender?.Stop();
        }

        private void HandleMsgListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            _interaction.UpdateProgressbarValuesLeft(remainingMessagesToSend);
            if (remainingMessagesToSend == 1)
            {
                _interaction.SetStatusText(OptionManager.GetOptionFormString("FileUploadVerifying"));
                OnVerifyingSoftware?.Invoke(this, EventArgs.Empty);
            }
        }

        private void HandleMsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            _interaction.SetStatusSuccess(sucessString);
            OnEndOfSoftwareUpdate?.Invoke(true, _device);
        }

        private void HandleMsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            _interaction.SetStatusFailed(failString);
            OnEndOfSoftwareUpdate?.Invoke(false, _device);
        }
    }
}
