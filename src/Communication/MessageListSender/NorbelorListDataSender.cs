using System;
using System.Collections.Generic;
using System.Threading;
using CytaDor.Devices;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using CytaDor.Utilities;
using CytaDor.Utilities.Communication;



namespace CytaDor.Communication.MessageListSender
{
    /// <summary>
    ///  This class is part of this project the class is manage by MessageList Sender 
    ///  extend his "super class" - "MessagesListSender"
    ///  implements handling and event functions associate MessageListSender. 
    /// </summary>
    public class NorbelorListDataSender : MessagesListSender
    {
        /// <summary>
        /// class constructor 
        /// </summary>
        /// <param name="targetDevice"></param>
        /// <param name="messagesList"></param>
        /// <param name="failureText"></param>
        /// <param name="successText"></param>
        /// <param name="paramNotSupported"></param>
        public NorbelorListDataSender(Device targetDevice, List<Message> messagesList, string failureText, string successText, string paramNotSupported = null)
            : base(targetDevice, messagesList, failureText, successText, paramNotSupported) 
        {
            // Error replies are resent up to the base retry limit instead of ending the list at
            // the first error.
            resendOnError = true;
        }
        
        // this is used to destroy events, to avoid memory leaks
        protected override void HandleDetatch()
        {
            // Unsubscribes before the base detach so no further receive events reach this sender.
            if (TargetDongle != null)
            {
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;
            }
            base.HandleDetatch();
       }

        // onMsgSendEnd must avoid any timeout events in the end. 
        protected override void HandleMsgSendEnd(bool success)
        {
            // call this first, in case the app wants to unsubscribe the device from other event subscriptions
            if (TargetDongle != null) 
            {
                // Unsubscribing first keeps late replies from arriving while the application
                // handles the end of the list.
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;
            }

            base.HandleMsgSendEnd(success);
        }

        /// <summary>
        /// Start Message sending for the current message
        /// </summary>
        private void ResendMessage()
        {
            messagesToSend[PacketSendCounter].ReSend();
            msgSendFailTimeOutTimer.Change(ReSendTime, Timeout.Infinite);
            InvokeMsgListSendReply(this, null, messagesToSend.Count - PacketSendCounter);
        }

        #region IMessageSender Implementation

        protected override void HandleMessageRecievedEvent(Object o, Message message)
        {
            // Only the target inTouch/inPulse should be able to call this function
            // check that instantiation of class is correct
            if (!(message is NorbelorMessage))
            {
                logger.Error("NorbelorListDataSender received a message that is not NorbelorMessage");
                return;
            }
            // convert message object to NorbelorMessage object
            var mMessage = message as NorbelorMessage;
            // Replies that arrive after the whole list was sent are ignored.
            if (messagesToSend.Count <= PacketSendCounter)
            {
                // this can happen when the list has been sent, but we still interpret EOT messages as an issue. Not a problem however.
                logger.Debug("messagesToSend.Count <= PacketSendCounter");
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
                    logger.Debug("Message already handled with SequenceNumber:" + message.SequenceNumber +
                            ". LastMessageSequenceNumber:" + LastMessageSequenceNumber);
                    objectProtector.ReleaseMutex();
                    return;
                }
                LastMessageSequenceNumber = message.SequenceNumber;

                // Check that message is valid message configuration type
                if (mMessage.IsValidConfigurationMessage())
                {
                    // if the message SequenceNumber is the same as the one we sent out
                    if (messagesToSend[PacketSendCounter].SequenceNumber == message.SequenceNumber)
                    {
                        // We received the expected ACK/UNSUPPORTED message, process it
                        switch(mMessage.MessageType)
                        {
                            // An error reply is shown to the user and then resent within the
                            // resendOnError limits; the counter does not advance.
                            case NorbelorProtocol.MessageTypeErrorID:
                                LordaDexMessageBox.Show(
                                "Ecb returned a critical error when replying to message number " + PacketSendCounter + ". Sent Message Data:" +
                                BitConverter.ToString(
                                    messagesToSend[PacketSendCounter].Payload.ToArray()) +
                                "\nRecieved Message Data: " + BitConverter.ToString(mMessage.GetBytes().ToArray()), true);
                                ResendOnError("Sending message number " + PacketSendCounter +
                               " has failed, a valid Ack or Unsupported message has not been received. Sent Message Data:" +
                               BitConverter.ToString(
                                   messagesToSend[PacketSendCounter].Payload.ToArray()) +
                               "\nRecieved Message Data: " + BitConverter.ToString(mMessage.GetBytes().ToArray()));
                            break;
                            // Unsupported is accepted like an ACK, so the list continues past
                            // parameters the device does not support.
                            case NorbelorProtocol.MessageTypeAckID:
                            case NorbelorProtocol.MessageTypeUnsupportedID:
                                //Ok the last data has been sent, now process Ack to update database
                                mMessage.senderDevice.HandleDeviceRxData(mMessage);
                                // This is another send all together so set back resendFailCounter value
                                resendFailCounter = 0;
                                // Stop the current time-out timer.
                                msgSendFailTimeOutTimer.Change((Timeout.Infinite), Timeout.Infinite);
                                // The message was a reply to the last message of the packet list and 
                                // we should reply to the application with an event.
                                PacketSendCounter++;
                                // Must ensure that messagesold != null, as otherwise have the possibility of null ref ex
                                if ((messagesToSend != null) && (PacketSendCounter < messagesToSend.Count))
                                {
                                    // Send next message
                                    SendMessage();
                                }
                                else
                                {
                                    if (messagesToSend != null)
                                    {
                                        onMsgSendEnd(true);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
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
                            onMsgSendEnd(false);
                            // We can not recover the communication and we must send out error messate, stop communication.
                        }
                    }
                }
                // The message is invalid or not a a configuration message
                else
                {
                    LordaDexMessageBox.Show("Received an unexpected non configuration message, aborting", true);
                    // A well-formed message of the wrong kind is only shown; only an invalid
                    // message counts towards the resend limit.
                    if (!mMessage.IsValid)
                    {
                        ResendOnError("Received an unexpected non configuration message, aborting");
                    }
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
            // Once either counter reaches 25 the timeout ends the list with failure.
            if (failCounter < 25 && resendFailCounter < 25)
            {
                // take Mutex to protect us from Recieved event being accessed while process the timeout
                objectProtector.WaitOne();
                // Check if device is set to null
                if (TargetDongle != null && TargetDongle.PortIsOpen && msgSendFailTimeOutTimer != null &&
                    messagesToSend != null && messagesToSend.Count >= PacketSendCounter)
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
