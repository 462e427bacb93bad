/*
 * Base class for uploading a file to a device through a MessagesListSender. A subclass's
 * LoadFileToUpload is expected to create _sender. StartUpload then sets Uploading, subscribes to
 * the sender's success, failure, reply and thread-aborted events, and starts transmission. While
 * Uploading is true, replies are forwarded as UploadReply with the remaining message count.
 * Success and failure unsubscribe from the sender and clear Uploading before raising UploadSuccess
 * or UploadFailure. A thread abort drops the sender, so StartUpload only logs an error until a new
 * sender is loaded.
 */
using CytaDor.Communication.MessageListSender;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication;
using NLog;

namespace CytaDor.Communication.DeviceUploadFile
{
    public abstract class FileUploader
    {
        protected static Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Subclasses set both values; the Norbelor uploader passes them to the parsed data to
        /// compute NumberOfPackets.
        /// </summary>
        protected int _protocolMessageSize;
        protected int _protocolMessageUsedBytes;
        protected MessagesListSender _sender;

        public abstract bool LoadFileToUpload(string fileName);
        protected abstract MessagesListSender CreateUploadFileSender(ParsedData parsedData);

        public string ErrorMessage { get; protected set; } = "";
        public Device Device { get; protected set; }
        public bool CorrectFile { get; set; }
        public int NumberOfPackets { get; protected set; }
        public bool Uploading { get; set; }
        public event OnUploadReply UploadReply;
        public event OnUploadSucces UploadSuccess;
        public event OnUploadFailure UploadFailure;

        public FileUploader(Device device)
        {
            Device = device;
        }

        public virtual void StartUpload()
        {
            // Without a loaded sender, the call only logs, and Uploading keeps its previous value.
            if (_sender != null)
            {
                Uploading = true;
                StartTransmission();
            }
            else
            {
                _logger.Error("Tried to start upload with an empty data sender");
            }
        }

        public virtual void StopUpload()
        {
            Uploading = false;
            StopSender();
        }

        /// <summary>
        /// All four events are removed here, including ThreadAborted, whereas StopSender leaves
        /// ThreadAborted attached so that an abort after Stop still reaches
        /// HandleSenderThreadAborted.
        /// </summary>
        protected virtual void UnregisterFromSenderEvents()
        {
            _sender.MsgListSendSuccess -= HandleSenderMsgListSendSuccess;
            _sender.MsgListSendFail -= HandleSenderMsgListSendFail;
            _sender.MsgListSendReply -= HandleSenderMsgListSendReply;
            _sender.ThreadAborted -= HandleSenderThreadAborted;
        }

        /// <summary>
        /// The sender is stopped but kept in _sender; only the thread-abort handler clears it.
        /// </summary>
        protected virtual void StopSender()
        {
            if (_sender == null)
            {
                return;
            }
            _sender.MsgListSendSuccess -= HandleSenderMsgListSendSuccess;
            _sender.MsgListSendFail -= HandleSenderMsgListSendFail;
            _sender.MsgListSendReply -= HandleSenderMsgListSendReply;
            _sender.Stop();
        }

        protected virtual void InvokeUploadReply(object sender, int remainingMessagesToSend)
        {
            if (UploadReply != null)
            {
                UploadReply(sender, remainingMessagesToSend);
            }
        }

        protected virtual void InvokeUploadSuccess(object sender, string successString)
        {
            // Uploading is cleared before the event is raised, so success handlers already see the
            // upload as finished; failure works the same way.
            Uploading = false;
            if (UploadSuccess != null)
            {
                UploadSuccess(sender, successString);
            }
        }

        protected virtual void InvokeUploadFailure(object sender, string failString)
        {
            Uploading = false;
            if (UploadFailure != null)
            {
                UploadFailure(sender, failString);
            }
        }

        private void StartTransmission()
        {
            _sender.MsgListSendFail += new OnMessageListSendFail(HandleSenderMsgListSendFail);
            _sender.MsgListSendSuccess += new OnMessageListSendSuccess(HandleSenderMsgListSendSuccess);
            _sender.MsgListSendReply += HandleSenderMsgListSendReply;
            _sender.ThreadAborted += HandleSenderThreadAborted;

            _sender.StartTransmission();
        }

        protected virtual void HandleSenderMsgListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            // Replies that arrive after StopUpload or after the sender is dropped are not
            // forwarded, because Uploading is false or _sender is null.
            if (_sender != null)
            {
                if (Uploading)
                {
                    InvokeUploadReply(this, remainingMessagesToSend);
                }
            }
        }

        protected virtual void HandleSenderMsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            // The sender's events are removed first, so no further reply or failure reaches this
            // uploader after success.
            UnregisterFromSenderEvents();
            InvokeUploadSuccess(this, sucessString);
        }

        protected virtual void HandleSenderMsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            UnregisterFromSenderEvents();
            InvokeUploadFailure(this, failString);
        }

        /// <summary>
        /// Only ThreadAborted still needs detaching here when success, failure or stop came first;
        /// after _sender is cleared, a new load is needed before the next StartUpload.
        /// </summary>
        protected virtual void HandleSenderThreadAborted(object sender)
        {
            _sender.ThreadAborted -= HandleSenderThreadAborted;
            _sender = null;
            Uploading = false;
        }
    }
}
