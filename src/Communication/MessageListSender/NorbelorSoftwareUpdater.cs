/*
 * Runs a software update as a state machine over an ordered message list sent through a USB serial
 * device. Each sequence goes: update start, configuration data, program start, software packets,
 * update end, verify, verify done. After a successful verify the list may continue with another
 * such sequence. HandleMessageRecievedEvent drops repeated sequence numbers and matches the reply
 * to the current message. ProcessSoftwareUpdateMessageResponse then checks the ACK against
 * _currentState, picks the next state from the command byte of the following message, and sends
 * it. Wrong or missing replies go through ResendOnError and the timer handler, which resend the
 * current message up to a limit. PacketSendCounter, failCounter and the state are shared under
 * objectProtector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CytaDor.Communication.Messages;
using NLog;
using System.Diagnostics;
using CytaDor.Communication.Protocols;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Timers;
using CytaDor.Utilities.Communication;
using CytaDor.Utilities;
using CytaDor.Devices;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Communication.MessageListSender
{
    class NorbelorSoftwareUpdater : MessagesListSender
    {
        /// <summary>
        /// States in the order an update moves through them. Stopping is terminal: any matching
        /// reply in that state destroys the sender.
        /// </summary>
        private enum SoftwareUpdateState
        {
            NotStarted,
            Configuration,
            Starting,
            Sending,
            Ending,
            Verify,
            Verifying,
            Stopping
        }

        /// <summary>
        /// Starts at NotStarted, the enum's default value, so the first ACK expected is for the
        /// update-start message.
        /// </summary>
        private SoftwareUpdateState _currentState;
        /// <summary>
        /// Index of the program-start message, set when its ACK arrives. Diagnostics replies give
        /// packet indexes relative to it.
        /// </summary>
        private int _softwareUpdatePackagesStartIndex = 0;
        private const int _verifyWaitTime = 1000;
        /// <summary>
        /// Counts TIMEOUT replies while Verifying. The run is failed once it reaches 25.
        /// </summary>
        private byte _verifyRetriesCounter;
        
        /// <summary>
        /// Reports 0 when there is no list rather than throwing.
        /// </summary>
        public int TotalNumberOfPackets { get
            {
                if( this.messagesToSend == null)
                {
                    return 0;
                }

                return this.messagesToSend.Count;
            } }

        public NorbelorSoftwareUpdater(USBSerialDevice device, List<Message> messagesList, string failureText, string successText):
            base(device, messagesList, failureText,successText,"")
        {
            TargetDongle = device;
        }

        /// <summary>
        /// When the state is Stopping or NotStarted, as tested by ContainsAny, the sender is
        /// detached at once. Otherwise the state only becomes Stopping, and detaching happens when
        /// the next matching reply reaches ProcessSoftwareUpdateMessageResponse.
        /// </summary>
        public void StopSoftware()
        {
            if (_currentState.ContainsAny(SoftwareUpdateState.Stopping, SoftwareUpdateState.NotStarted))
            {
                Destroy();
                return;
            }
            
            _currentState = SoftwareUpdateState.Stopping;

            return;
        }

        public void Destroy()
        {
            Detatch();
        }

        /// <summary>
        /// Repeated detaches return early. The reply handler is removed first so no new reply
        /// starts. The base detach then runs under the lock, so it cannot interleave with a handler
        /// that holds it.
        /// </summary>
        protected override void HandleDetatch()
        {
            if (detached)
                return;
            if (TargetDongle != null)
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;

            objectProtector.WaitOne();
            base.HandleDetatch();
            objectProtector.ReleaseMutex();
        }

        /// <summary>
        /// A non-empty message replaces SuccessText or FailureText, depending on success; an empty
        /// one keeps the existing text. The state becomes Stopping and the handler is removed
        /// before the base end runs, so later replies are not processed.
        /// </summary>
        protected void OnMsgSendEnd(bool success, string message = "")
        {
            if(message != "")
            {
                if (success)
                    SuccessText = message;
                else
                    FailureText = message;
            }

            _currentState = SoftwareUpdateState.Stopping;

            if (TargetDongle != null)
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;

            onMsgSendEnd(success);
        }

        /// <summary>
        /// Sends the current message, arms the single-shot timeout and reports progress with null
        /// data. For example, 12 messages with the counter at 2 reports 10 remaining.
        /// </summary>
        protected override void SendMessage()
        {
            messagesToSend[PacketSendCounter].Send();

            msgSendFailTimeOutTimer.Change(ReSendTime, -1);
            InvokeMsgListSendReply(this, null, (messagesToSend.Count - PacketSendCounter));
        }

        /// <summary>
        /// Callers must only use this when another message exists. Passing the end of the list
        /// shows an error and fails the run, so the Verifying branch checks the count before
        /// calling it.
        /// </summary>
        private void SendNextMessage()
        {
            resendFailCounter = 0;
            msgSendFailTimeOutTimer.Change(-1, -1);

            //Move to next bytearray
            PacketSendCounter++;
            if (this.messagesToSend != null && PacketSendCounter < this.messagesToSend.Count)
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
        /// Uses ReSend instead of Send and keeps PacketSendCounter, so the same message goes out
        /// again with a fresh timeout.
        /// </summary>
        private void ResendMessage()
        {
            messagesToSend[PacketSendCounter].ReSend();

            this.msgSendFailTimeOutTimer.Change(ReSendTime, -1);
            InvokeMsgListSendReply(this, null, messagesToSend.Count - PacketSendCounter);
        }

        private void ProcessSoftwareUpdateMessageResponse(NorbelorMessage RxMessage)
        {
            // Any reply that matches the current sequence number clears failCounter before the
            // state is checked.
            this.failCounter = 0;

            switch (_currentState)
            {
                case SoftwareUpdateState.Stopping:
                    logger.Trace("SoftwareUpdateState.Stopping");
                    Destroy();
                    break;

                case SoftwareUpdateState.NotStarted:
                    logger.Trace("SoftwareUpdateState.NotStarted");
                    // The ACK must carry exactly the SOFTWARE_UPDATE_START command bytes.
                    if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.ACK && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_START]))
                    {
                        _currentState = SoftwareUpdateState.Configuration;
                        SendNextMessage();
                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;

                case SoftwareUpdateState.Configuration:
                    logger.Trace("SoftwareUpdateState.Configuration");
                    // The ACK is accepted on Command[1] being 0x04. The following message's
                    // Command[1] then decides whether to stay in Configuration or to move to
                    // Starting.
                    if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.ACK && RxMessage.Command.ToArray()[1] == 0x04)
                    {
                        // The current message must not be the last one. Otherwise the indexer
                        // throws, and the exception is caught and shown by
                        // HandleMessageRecievedEvent.
                        var nextMessage = messagesToSend[PacketSendCounter + 1] as NorbelorMessage;
                        // Null-conditional, so a next message that is not a NorbelorMessage falls
                        // through to the protocol error.
                        if ( nextMessage?.Command[1] == NorbelorProtocol.ConfigData)
                        {
                            SendNextMessage();
                        }
                        else if(nextMessage?.Command[1] == 0x03 )
                        {
                            _currentState = SoftwareUpdateState.Starting;
                            SendNextMessage();
                        }
                        else
                        {
                            // Any other next command means the list is out of order, and the run
                            // ends with the protocol-error text.
                            LordaDexMessageBox.Show("Wrong chain of messages detected, expected CONFIG_DATA or SW_UPDATE_PROGRAM_START", true);
                            OnMsgSendEnd(false, OptionManager.GetOptionFormString("SoftwareUpdateProtocolError"));
                        }

                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;

                case SoftwareUpdateState.Starting:
                    logger.Trace("SoftwareUpdateState.Starting");
                    if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.ACK && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_PROGRAM_START]))
                    {
                        // If the program-start message sits at index 5, the first software packet
                        // is at index 6, and diagnostics indexes are added to 5.
                        _softwareUpdatePackagesStartIndex = PacketSendCounter;
                        _currentState = SoftwareUpdateState.Sending;
                        SendNextMessage();
                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;

                case SoftwareUpdateState.Sending:
                    logger.Trace("SoftwareUpdateState.Sending");
                    // Packets are matched by the hex of their first two payload bytes. For
                    // example, bytes 0x00 and 0x2A give "002A" on both the ACK and the sent
                    // packet.
                    if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.ACK && SoftwareUpdatePayloadCounter(RxMessage) == SoftwareUpdatePayloadCounter(messagesToSend[PacketSendCounter] as NorbelorMessage))
                    {
                        var nextMessage = messagesToSend[PacketSendCounter + 1] as NorbelorMessage;
                        // A following SoftwarePacket keeps the state at Sending, and a following
                        // SoftwareUpdateEnd moves to Ending.
                        if (nextMessage?.Command[1] == NorbelorProtocol.SoftwarePacket)
                        {
                            SendNextMessage();
                        }
                        else if( nextMessage?.Command[1] == NorbelorProtocol.SoftwareUpdateEnd)
                        {
                            _currentState = SoftwareUpdateState.Ending;
                            SendNextMessage();
                        }
                        else
                        {
                            LordaDexMessageBox.Show("Wrong chain of messages detected, expected SW_PACKET or SW_UPDATE_END", true);
                            OnMsgSendEnd(false, OptionManager.GetOptionFormString("SoftwareUpdateProtocolError"));
                        }
                        

                    }
                    else if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.DIAGNOSTICS_REPLY && RxMessage.Payload.Count >= 3 && RxMessage.Payload[0] == (byte)NorbelorProtocol.DiagnosticsTypes.SOFTWARE_UPDATE_DIAG)
                    {
                        // Payload bytes 1 and 2 are decoded by NorbelorBitConverter into the
                        // relative index the device asks for.
                        var index = NorbelorBitConverter.ToUInt16(RxMessage.Payload.GetRange(1,2).ToArray());

                        //Diagnostics should be contiguous with our indexes from send, even if we count
                        // up in send. Use the absolute index of the send message based on the start 
                        // location of sent packets and the returned counter index
                        int requestedIndex = index + _softwareUpdatePackagesStartIndex;
                        // With start index 5 and a returned index 3, sending jumps to message 8.
                        // An index at or beyond the end of the list falls back to ResendOnError.
                        if (requestedIndex >= _softwareUpdatePackagesStartIndex && requestedIndex < messagesToSend.Count)
                        {
                            PacketSendCounter = requestedIndex;
                            // SendMessage is used instead of SendNextMessage, so the counter is
                            // not advanced past the requested packet and resendFailCounter is not
                            // cleared.
                            SendMessage();
                        }
                        else
                        {
                            ResendOnError();
                        }
                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;

                case SoftwareUpdateState.Ending:
                    logger.Trace("SoftwareUpdateState.Ending");
                    if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.ACK && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_END]))
                    {
                        // After the update-end ACK, the verify message is sent next.
                        _currentState = SoftwareUpdateState.Verify;
                        SendNextMessage();
                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;

                case SoftwareUpdateState.Verify:

                    logger.Trace("SoftwareUpdateState.Verify");
                    if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.ACK && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_VERIFY]))
                    {
                        // After the verify ACK, the verify-done message is sent and the sender
                        // waits for its result.
                        _currentState = SoftwareUpdateState.Verifying;
                        SendNextMessage();
                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;
                case SoftwareUpdateState.Verifying:

                    logger.Trace("SoftwareUpdateState.Verifying");
                    if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.ACK && RxMessage.Command.SequenceEqual(NorbelorProtocol.COMMANDS[NorbelorProtocol.NorbelorCommandID.SOFTWARE_UPDATE_VERIFY_DONE]))
                    {
                        //If verification status is true then we are complete
                        if (RxMessage.Payload[0] == 0x01)
                        {
                            //Handle any new software packages
                            if (PacketSendCounter < messagesToSend.Count - 1)
                            {
                                // If more messages follow, the state returns to NotStarted, so the
                                // next message starts another update sequence.
                                _currentState = SoftwareUpdateState.NotStarted;
                                SendNextMessage();
                            }
                            else
                            {
                                OnMsgSendEnd(true);
                            }
                        }
                        else
                        {
                            LordaDexMessageBox.Show("SW VERIFICATION returned false", true);
                            OnMsgSendEnd(false, OptionManager.GetOptionFormString("SoftwareVerificationFailed"));
                        }
                    }
                    else if (RxMessage.MessageType == NorbelorProtocol.RadioProtocolMessageType.TIMEOUT)
                    {
                        // A TIMEOUT reply does not resend anything. It lengthens the send timeout
                        // to 2000 via ChangeSendTimeoutTime and calls
                        // GetNextNorbelorSequenceNumber on TargetDevice, up to 25 times.
                        if (_verifyRetriesCounter < 25)
                        {
                            ChangeSendTimeoutTime(2000);
                            TargetDevice.GetNextNorbelorSequenceNumber();
                            _verifyRetriesCounter++;
                        }
                        else
                        {
                            LordaDexMessageBox.Show("SW VERIFICATION has taken too long to answer", true);
                            OnMsgSendEnd(false, OptionManager.GetOptionFormString("SoftwareVerificationTimeout"));
                        }

                    }
                    else
                    {
                        ResendOnError();
                    }
                    break;
            }
        }

        /// <summary>
        /// With resendOnError set, the current message is resent until failCounter reaches 25;
        /// without it, the run ends at the first error. Since ProcessSoftwareUpdateMessageResponse
        /// clears failCounter first, the limit is reached through timeouts and replies with other
        /// sequence numbers.
        /// </summary>
        private void ResendOnError()
        {
            if (resendOnError)
            {
                if (this.failCounter < 25)
                {
                    this.failCounter++;
                    ResendMessage();
                }
                else
                {
                    LordaDexMessageBox.Show("Sending message number " + PacketSendCounter + " has failed, a valid Ack message has not been received", true);
                    OnMsgSendEnd(false);
                }
            }
            else
            {
                LordaDexMessageBox.Show("Sending message number " + PacketSendCounter + " has failed, a valid Ack message has not been received", true);
                OnMsgSendEnd(false);
            }
        }

        /// <summary>
        /// Returns the first two payload bytes as four hex characters. A shorter payload makes
        /// GetRange throw, which is logged, and "" is returned.
        /// </summary>
        string SoftwareUpdatePayloadCounter(NorbelorMessage message)
        {
            string returnString = "";
            try
            {
                foreach (byte inByte in message.Payload.GetRange(0, 2))
                {
                    returnString = returnString + inByte.ToString("X2");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return returnString;
        }

        /// <summary>
        /// Returns payload bytes 2 to 5 as eight hex characters, or "" after a logged exception.
        /// </summary>
        string SoftwareUpdatePayloadAddress(NorbelorMessage message)
        {
            string returnString = "";
            try
            {
                foreach (byte inByte in message.Payload.GetRange(2, 4))
                {
                    returnString = returnString + inByte.ToString("X2");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return returnString;
        }
        /// <summary>
        /// Returns every payload byte from index 6 on as hex, or "" after a logged exception.
        /// </summary>
        string SoftwareUpdatePayloadData(NorbelorMessage message)
        {
            string returnString = "";
            try
            {

                foreach (byte inByte in message.Payload.GetRange(6, message.Payload.Count - 6))
                {
                    returnString = returnString + inByte.ToString("X2");
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return returnString;
        }

        protected override void HandleMessageRecievedEvent(object o, Message message)
        {
            if (!(message is NorbelorMessage))
            {
                logger.Error("NorbelorSoftwareUpdater received a message that is not NorbelorMessage");
                return;
            }

            var RxMessage = (message as NorbelorMessage);

            // Replies that arrive after the last message has been handled are ignored, which also
            // keeps the index below in range.
            if (messagesToSend.Count <= PacketSendCounter)
            {
                return;
            }

            // The lock is held for the rest of the method. Each early return releases it, and the
            // normal and exception paths release it after the catch.
            objectProtector.WaitOne();
            try
            {
                if (messagesToSend == null)
                {
                    logger.Error("messagesToSend is null but the event has been raised and processed by the MessageDataSender, this should not happen");
                    objectProtector.ReleaseMutex();
                    return;
                }

                //Sorting anything with the same sequence number
                if (LastMessageSequenceNumber == RxMessage.SequenceNumber)
                {
                    objectProtector.ReleaseMutex();
                    return;
                }
                // Recording the sequence number means a reply delivered twice is processed once.
                LastMessageSequenceNumber = RxMessage.SequenceNumber;

                // Any message that is not a software update message aborts the whole run rather
                // than being skipped.
                if (RxMessage.IsValidSoftwareUpdateMessage())
                {
                    // A reply belongs to the current message only when their sequence numbers
                    // match.
                    if (messagesToSend[PacketSendCounter].SequenceNumber == RxMessage.SequenceNumber)
                    {
                        ProcessSoftwareUpdateMessageResponse(RxMessage);
                    }
                    //If previous attempt failed, try again!
                    else if (failCounter < 25)
                    {
                        // A reply for another sequence number counts a failure and resends. After
                        // 25 failures, the run ends, showing the sent and received bytes.
                        failCounter++;
                        ResendMessage();
                    }
                    else
                    {
                        LordaDexMessageBox.Show("Sending message number " + PacketSendCounter + " has failed, a valid Ack or Unsupported message has not been received. Sent Message Data:" +
                                                BitConverter.ToString(messagesToSend[PacketSendCounter].Payload.ToArray()) +
                                                "\nRecieved Message Data: " + BitConverter.ToString(RxMessage.GetBytes().ToArray()), true);
                        OnMsgSendEnd(false, "Sending of message failed");
                    }
                }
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
            objectProtector.ReleaseMutex();
        }

        /// <summary>
        /// Runs when no reply arrived in time. While both counters are below 25, it counts a
        /// failure and resends the current message. Otherwise it ends the run as failed.
        /// </summary>
        protected override void HandleTimerTimeoutEvent(object o)
        {
            if (this.failCounter < 25 && this.resendFailCounter < 25)
            {
                objectProtector.WaitOne();
                if (TargetDongle != null && msgSendFailTimeOutTimer != null && messagesToSend != null && messagesToSend.Count > PacketSendCounter)
                {
                    //Breakpoint because this event is called some times when closing the program during the packet sending
                    try
                    {
                        // Counting before resending means the 25-attempt limit includes this
                        // resend.
                        this.failCounter++;
                        ResendMessage();

                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        LordaDexMessageBox.Show("line timeout serialport" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, true);
                        onMsgSendEnd(false);
                    }

                }
                objectProtector.ReleaseMutex();
            }
            else
            {
                onMsgSendEnd(false);
            }
        }

        /// <summary>
        /// Replies are not forwarded here; progress is reported with null data from SendMessage and
        /// ResendMessage instead.
        /// </summary>
        protected override void OnReply(RadioRxMessage rxMessage)
        {
            //Do absolutly nothing!
        }

    }
}
