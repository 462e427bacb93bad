using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Devices;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication;

namespace CytaDor.Communication.MessageListSender
{
    /// <summary>
    /// Sends a prepared upload message list and advances through the start, info,
    /// data-transfer-start, package, end, verify-start and verify-done steps, choosing each next
    /// step from the ACK received and from the command of the next queued message.
    /// </summary>
    public class NorbelorFileUploadSender : MessagesListSender
    {
        private UploadFileState _currentState;
        /// <summary>
        /// States run in order NotStarted, Info, Starting, Sending, Ending, Verify, Verifying;
        /// Stopping makes the next response tear the sender down instead of advancing.
        /// </summary>
        private enum UploadFileState : int { NotStarted, Info, Starting, Sending, Ending, Verify, Verifying, Stopping };

        /// <summary>
        /// Longer wait in milliseconds used while the device prepares for the data transfer; the
        /// normal ReSendTime is restored once that step is acknowledged.
        /// </summary>
        private const int UPLOAD_FILE_DATA_TRANSFER_START_TIMEOUT = 5000;
        /// <summary>
        /// Index in messagesToSend of the data-transfer-start message, so a device resend request
        /// for package N maps to list index N plus this value.
        /// </summary>
        private int _softwareUpdatePackagesStartIndex;
        private byte _verifyRetriesCounter = 0;

        public int TotalNumberOfPackets { get { return (messagesToSend != null) ? messagesToSend.Count : 0; } } // if messagesToSend == null then 0;

        /// <summary>
        /// class constructor
        /// </summary>
        /// <param name="device"></param>
        /// <param name="messagesList"></param>
        public NorbelorFileUploadSender(USBSerialDevice device, List<Message> messagesList,string failureText, string successText)
            : base(device, messagesList, failureText, successText, "")
        {
            TargetDongle = device;
        }

        /// <summary>
        /// Only marks the state when a step is in progress, so the pending response is consumed by
        /// the Stopping case before detaching; when idle or already stopping it detaches at once.
        /// </summary>
        public void StopUpload()
        {
            if (_currentState.ContainsAny(UploadFileState.Stopping, UploadFileState.NotStarted))
            {
                // most likely not needed, but no need to handle the response from the EDB
                Destroy();
            }
            else
            {
                _currentState = UploadFileState.Stopping;
            }
        }

        public void Destroy()
        {
            Detatch();
        }

        /// <summary>
        /// Guarded by detached so a second call does nothing; the unsubscribe happens before taking
        /// the mutex so no new receive handler can start while the base detach runs.
        /// </summary>
        protected override void HandleDetatch()
        {
            if (detached) {
                return;
            }
            if (TargetDongle != null)
            {
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;
            }

            objectProtector.WaitOne();
            base.HandleDetatch();
            objectProtector.ReleaseMutex();
        }

        /// <summary>
        /// A non-empty message replaces the success or failure text shown to the user; an empty one
        /// keeps the text passed to the constructor.
        /// </summary>
        protected void OnMsgSendEnd(bool success, string message = "")
        {
            if (message != "")
            {
                if (success) {
                    SuccessText = message;
                }
                else
                {
                    FailureText = message;
                }
            }
            // Set before the callback so any late response reaching
            // ProcessFileUploadMessageResponse is treated as Stopping and only destroys the
            // sender.
            _currentState = UploadFileState.Stopping;

            // call this first, in case the app wants to unsubscribe the device from other event subscriptions
            if (TargetDongle != null)
            {
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;
            }
            
            onMsgSendEnd(success);
        }

        /// <summary>
        /// Sends the message at PacketSendCounter and restarts the one-shot timeout; the reply
        /// event reports how many messages remain, for example 10 messages with counter 3 gives 7.
        /// </summary>
        protected override void SendMessage()
        {
            messagesToSend[PacketSendCounter].Send();
            msgSendFailTimeOutTimer.Change(ReSendTime, Timeout.Infinite);
            InvokeMsgListSendReply(this, null, messagesToSend.Count - PacketSendCounter);
        }

        /// <summary>
        /// Stops the timer before advancing so a timeout for the acknowledged message cannot resend
        /// the next one; running past the end of the list is treated as a failure, because the
        /// final success comes only from the Verifying state.
        /// </summary>
        private void SendNextMessage()
        {
            resendFailCounter = 0; //This is another send all together so set back resendFailCounter value
            msgSendFailTimeOutTimer.Change((Timeout.Infinite), Timeout.Infinite);
            PacketSendCounter++;

            //Must ensure that messagesold != null, as otherwise have the possibility of null ref ex
            if ((messagesToSend != null) && (PacketSendCounter < messagesToSend.Count))
            {
                SendMessage();
            }
            else
            {
                LordaDexMessageBox.Show("Sending message number " + PacketSendCounter + " has failed, the list was empty or we are at the end of the list unexpectedly", true);
                OnMsgSendEnd(false);
            }
        }

        /// <summary>
        /// Like SendMessage but uses ReSend on the same message and does not advance the counter.
        /// </summary>
        private void ResendMessage()
        {
            messagesToSend[PacketSendCounter].ReSend();
            msgSendFailTimeOutTimer.Change(ReSendTime, Timeout.Infinite);
            InvokeMsgListSendReply(this, null, messagesToSend.Count - PacketSendCounter);
        }

        /// <summary>
        /// Called only for a response whose sequence number matches the message at
        /// PacketSendCounter; every branch either advances, resends or ends the upload.
        /// </summary>
        private void ProcessFileUploadMessageResponse(NorbelorMessage RxMessage)
        {
            // Any matching response resets the error counter, so the limit of 25 applies to
            // consecutive errors for one step.
            failCounter = 0; //This is another send all together so set back failCounter value

            switch (_currentState)
            {
                case UploadFileState.Stopping:
                {
                    logger.Trace("UploadFileState.Stopping");
                    Destroy();
                    break;
                }
                case UploadFileState.NotStarted:
                {   // start message back, continue with info message
                    logger.Trace("UploadFileState.NotStarted");
                    if (RxMessage.MessageType == NorbelorProtocol.MessageTypeAckID && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_START]))
                    {
                        _currentState = UploadFileState.Info;
                        SendNextMessage();
                    } 
                    else
                    {
                        ResendOnError();
                    }
                    break;
                }
                case UploadFileState.Info:
                {
                    logger.Trace("UploadFileState.Configuration");
                    // Here the ACK is recognised only by the second command byte, not by the whole
                    // command as in the other states.
                    if (RxMessage.MessageType == NorbelorProtocol.MessageTypeAckID && RxMessage.Command.ToArray()[1] == NorbelorProtocol.UploadInfo)
                    {
                        // there are two potential following messages; UPLOAD_FILE_INFO and UPLOAD_FILE_DATA_TRANSFER_START
                        // this means we need to inspect what we sent previously, to determine what to do next.
                        var sentMessage = messagesToSend[PacketSendCounter + 1] as NorbelorMessage;
                        // Looks ahead at PacketSendCounter plus one, so the list has to continue
                        // after each info message with another info or a data-transfer-start
                        // message.
                        if (sentMessage?.Command[1] == NorbelorProtocol.UploadInfo)
                        {
                            SendNextMessage();
                        } else if (sentMessage?.Command[1] == NorbelorProtocol.UploadFileStartDataTransfer)
                        {
                            _currentState = UploadFileState.Starting;
                            SendNextMessage();
                            // Gives the device the longer start timeout; set after SendNextMessage,
                            // which arms the timer with ReSendTime, so this one takes effect.
                            msgSendFailTimeOutTimer.Change(UPLOAD_FILE_DATA_TRANSFER_START_TIMEOUT, Timeout.Infinite);
                        }
                        else
                        {
                            LordaDexMessageBox.Show(
                                "Wrong chain of messages detected, expected UPLOAD_FILE_INFO or UPLOAD_FILE_DATA_TRANSFER_START",
                                true);
                            OnMsgSendEnd(false, OptionManager.GetOptionFormString("UploadFileProtocolError"));
                        }
                    }
                    else 
                    {
                        ResendOnError();
                    }
                    break;
                }
                case UploadFileState.Starting:
                {
                    logger.Trace("UploadFileState.Starting");
                    if (RxMessage.MessageType == NorbelorProtocol.MessageTypeAckID && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_DATA_TRANSFER_START]))
                    {
                        // restore
                        msgSendFailTimeOutTimer.Change(ReSendTime, Timeout.Infinite);
                        // Taken before SendNextMessage increments the counter, so it points at the
                        // data-transfer-start message and package 0 maps to the index after it.
                        _softwareUpdatePackagesStartIndex = PacketSendCounter;
                        _currentState = UploadFileState.Sending;
                        SendNextMessage();
                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;
                }
                case UploadFileState.Sending:
                {
                    logger.Trace("UploadFileState.Sending");
                    // A package is acknowledged when the first two payload bytes, as hex, match
                    // those of the message just sent.
                    if (RxMessage.MessageType == NorbelorProtocol.MessageTypeAckID && UploadFilePayloadCounter(RxMessage) == UploadFilePayloadCounter(messagesToSend[PacketSendCounter] as NorbelorMessage))
                    {
                        var sentMessage = messagesToSend[PacketSendCounter + 1] as NorbelorMessage;

                        // there are two potential following messages; UPLOAD_FILE_PACKAGE and UPLOAD_FILE_END
                        // this means we need to inspect what we sent previously, to determine what to do next.

                        if (sentMessage?.Command[1] == NorbelorProtocol.UploadDataPackage)
                        {
                            SendNextMessage();
                        }
                        else if (sentMessage?.Command[1] == NorbelorProtocol.UploadFileEnd)
                        {
                            _currentState = UploadFileState.Ending;
                            SendNextMessage();
                        }
                        else
                        {
                            LordaDexMessageBox.Show(
                                "Wrong chain of messages detected, expected UPLOAD_FILE_PACKAGE or UPLOAD_FILE_END", true);
                            OnMsgSendEnd(false, OptionManager.GetOptionFormString("UploadFileProtocolError"));
                        }
                    }
                    else if (RxMessage.MessageType == NorbelorProtocol.MessageTypeErrorID && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_DATA_PACKAGE_RESEND]))
                    {
                        // the payload now consists of two bytes, indexing the sequence number of the missing package,
                        // and for simplicity, we'll then jump directly to that point in the data stream
                        var missingPackage = NorbelorBitConverter.ToUInt16(RxMessage.Payload.GetRange(0,2).ToArray());
                        // rewind to lastResendRequestIndex, so that next package sent is lastResendRequestIndex.
                        PacketSendCounter = missingPackage + _softwareUpdatePackagesStartIndex;
                        // resend one message only
                        SendMessage();
                    }
                    else
                    {
                        ResendOnError();
                    }
                    // For a resend request the counter jumps back and sending then continues from
                    // that package; for example a start index of 5 and missing package 3 resend
                    // list index 8.
                    break;
                }
                case UploadFileState.Ending:
                {
                    logger.Trace("UploadFileState.Ending");
                    if (RxMessage.MessageType == NorbelorProtocol.MessageTypeAckID && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_END]))
                    {
                        _currentState = UploadFileState.Verify;
                        SendNextMessage();
                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;
                }
                case UploadFileState.Verify:
                {
                    logger.Trace("UploadFileState.Verify");
                    if (RxMessage.MessageType == NorbelorProtocol.MessageTypeAckID && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_VERIFY_START]))
                    {
                        _currentState = UploadFileState.Verifying;
                        SendNextMessage();
                    }
                    else
                    { 
                        ResendOnError();
                    }
                    break;
                }
                case UploadFileState.Verifying:
                {
                    logger.Trace("UploadFileState.Verifying");
                    if (RxMessage.MessageType == NorbelorProtocol.MessageTypeAckID && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.UPLOAD_FILE_VERIFY_DONE]))
                    {
                        // Payload byte 1 means verification passed; if more messages follow, the
                        // state goes back to NotStarted so the next file in the list starts its
                        // own upload sequence.
                        if (RxMessage.Payload[0] == 1)
                        {
                            // this is the last response
                            if (PacketSendCounter < (messagesToSend.Count - 1))
                            {
                                _currentState = UploadFileState.NotStarted;
                                SendNextMessage();
                            }
                            else
                            {
                                OnMsgSendEnd(true);
                            }
                        }
                        else
                        {
                            LordaDexMessageBox.Show("FILE VERIFICATION returned false", true);
                            OnMsgSendEnd(false, OptionManager.GetOptionFormString("SoftwareVerificationFailed"));
                        }
                    } else if (RxMessage.MessageType == 238)
                    {
                        if (_verifyRetriesCounter < 25)
                        {
                            ChangeSendTimeoutTime(2000);
                            TargetDongle.GetNextNorbelorSequenceNumber();
                            _verifyRetriesCounter++;
                        }
                        else
                        {
                            LordaDexMessageBox.Show("FILE VERIFICATION has taken too long to answer", true);
                            OnMsgSendEnd(false, OptionManager.GetOptionFormString("SoftwareVerificationTimeout"));
                        }
                    }
                    else 
                    {
                        ResendOnError();
                    }
                    break;
                }
                default:
                    break;
            }
        }
        
        /// <summary>
        /// When resendOnError is false the first bad response ends the upload; otherwise up to 25
        /// resends are made before failing.
        /// </summary>
        private void ResendOnError()
        {
            if (resendOnError)
            {
                if (failCounter < 25)
                {
                    failCounter++;
                    ResendMessage();
                }
                else
                {
                    LordaDexMessageBox.Show(("Sending message number " + PacketSendCounter + " has failed, a valid Ack message has not been received"), true);

                    OnMsgSendEnd(false);
                }
            }
            else
            {
                LordaDexMessageBox.Show(("Sending message number " + PacketSendCounter + " has failed, a valid Ack message has not been received"), true);
                OnMsgSendEnd(false);
            }
        }

        /// <summary>
        /// Returns the first two payload bytes as hex, for example bytes 0x01 and 0x2A give "012A";
        /// a payload shorter than two bytes is logged and gives an empty string.
        /// </summary>
        private string UploadFilePayloadCounter(NorbelorMessage message)
        {
            var outValue = "";
            try
            {
                var uploadFileCount = message.Payload.GetRange(0, 2);
                foreach (var j in uploadFileCount)
                {
                    outValue += j.ToString("X2");
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
            return (outValue);
        }

        #region IMessageSender Implementation

        protected override void HandleMessageRecievedEvent(Object o, Message message)
        {
            // Only the target inTouch/inPulse should be able to call this function
            // check that instantiation of class is correct
            if (!(message is NorbelorMessage))
            {
                logger.Error("NorbelorFileUploader received a message that is not NorbelorMessage");
                return;
            }
            // convert message object to NorbelorMessage object
            var mMessage = message as NorbelorMessage;
            // Read before the null check below, so a null list would fail here and not in the
            // logged branch.
            if (messagesToSend.Count <= PacketSendCounter)
            {
                // this can happen when the list has been sent, but we still interpret EOT messages as an issue. Not a problem however.
                return;
            }

            // take Mutex to protect us from Timer timeouts being processed
            objectProtector.WaitOne();

            try
            {
                // Check if list exists in the first place, this really should not happen and if it does 
                // the precautions to stop it were not taken.
                if (messagesToSend == null)
                {
                    logger.Error(
                            "messagesToSend is null but the event has been raised and processed by the MessageDataSender, this should not happen");
                    objectProtector.ReleaseMutex();
                    return;
                }
                // if receiving an ACK/UNSUPPORTED message, we should never treat it like a receiving the same one again
                if (LastMessageSequenceNumber == message.SequenceNumber)
                {
                    objectProtector.ReleaseMutex();
                    return;
                }
                LastMessageSequenceNumber = message.SequenceNumber;

                // Check that message is valid message configuration type
                if (mMessage.IsValidUploadFileMessage())
                {
                    // if the message SequenceNumber is the same as the one we sent out
                    if (messagesToSend[PacketSendCounter].SequenceNumber == message.SequenceNumber)
                    {
                        // We received the expected ACK/UNSUPPORTED message, process it
                        ProcessFileUploadMessageResponse(mMessage);
                    }
                    else
                    {
                        // we received a sequence number that is not the one we're expecting
                        if (failCounter < 25)
                        {
                            failCounter++;
                            // Resend current packet
                            ResendMessage();
                        }
                        else
                        {
                            LordaDexMessageBox.Show(
                                "Sending message number " + PacketSendCounter +
                                " has failed, a valid Ack or Unsupported message has not been received. Sent Message Data:" +
                                BitConverter.ToString(
                                    messagesToSend[PacketSendCounter].Payload.ToArray()) +
                                "\nRecieved Message Data: " + BitConverter.ToString(mMessage.GetBytes().ToArray()), true);
                            OnMsgSendEnd(false, "Sending of message failed");
                        }
                    }
                }
                // The message is invalid or not a a configuration message
                else
                {
                    LordaDexMessageBox.Show("Received an unexpected non sw update message, aborting", true);
                    OnMsgSendEnd(false);
                }
            }
            catch (Exception ex)
            {
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
                logger.Debug("Message sender threw exception, all events aborted!!");
                logger.Error(ex);
            }
            // unlock critical section with Mutex 
            objectProtector.ReleaseMutex();
        }

        #endregion

        #region Timer Event Handling

        protected override void HandleTimerTimeoutEvent(Object o)
        {
            // Once either counter reaches 25 a timeout ends the upload without taking the mutex.
            var timeOut = !(failCounter < 25 && resendFailCounter < 25);

            if (!timeOut) {
                // take Mutex to protect us from Recieved event being accessed while process the timeout
                objectProtector.WaitOne();
                // send timeout if serial port is closed and the timer is still trying to send.
                if (TargetDongle != null && msgSendFailTimeOutTimer != null && messagesToSend != null && messagesToSend.Count >= PacketSendCounter)
                {
                    try
                    {
                        failCounter++;
                        ResendMessage();
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        LordaDexMessageBox.Show(
                            "line timeout serialport" + Environment.NewLine + ex.Message + Environment.NewLine +
                            ex.StackTrace, true);
                        onMsgSendEnd(false);
                    }

                }
                // unlock critical section with Mutex 
                objectProtector.ReleaseMutex();
            }
            else
            {
                onMsgSendEnd(false);
            }
        }
        #endregion

        /// <summary>
        /// Invoke the events
        /// </summary>
        /// <param name="rxMessage"></param>
        protected override void OnReply(RadioRxMessage rxMessage) { }
    }
}
