using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Communication.Messages;
using CytaDor.Utilities;
using NLog;
using CytaDor.Devices;
using CytaDor.Communication.Messages.SpirocomMessages;

namespace CytaDor.Communication.MessageListSender
{
    /// <summary>
    /// SpiroMessageListDataSender sends a list of messages to the target device.
    /// It must receive an ack sent by the device in order  to sned the next message.
    /// The class handles re-transmission on failure.
    /// </summary>
    public class SpiroMessageListDataSender : MessagesListSender
    {
        private bool _validNakOccured;

        //Constructor
        public SpiroMessageListDataSender(Device recipient, List<Message> messageList, string failureText = null, string successText = null, string paramNotSupported = null) :
            base(recipient, messageList, failureText, successText, paramNotSupported)
        {
            _validNakOccured = false;
            TargetDongle.USBSerialDeviceRemovedEvent += USBSerialDeviceRemovedEventHandler;
        }

        /// <summary>
        /// Runs on the worker thread, one received message at a time.
        /// </summary>
        protected override void HandleMessageRecievedEvent(object o, Message message)
        {
            if (!(message is RadioRxMessage))
            {
                logger.Error("SpiroMessageListDataSender received a message that is not RadioRxMessage");
                return;
            }

            // The dongle's global protocol setting decides how a reply is decoded; a type that
            // matches neither case is ignored.
            switch (SpirocomDongle.MiwiUnitProtocol)
            {
                case MiwiUnitProtocolType.ByteProtocol:
                    // With the byte protocol a RadioRxMessage that is not an RxSpirocomMessage
                    // becomes null here and throws inside the handler, where the catch reports it.
                    RxSpirocomMessage ByteprotocolRxMsg = message as RxSpirocomMessage;
                    PortMessageReceivedUsingByteProtocol(ByteprotocolRxMsg);
                    break;
                case MiwiUnitProtocolType.StringProtocol:
                    RadioRxMessage StringProtocolRxMsg = message as RadioRxMessage;
                    PortMessageReceivedUsingStringProtocol(StringProtocolRxMsg);
                    break;
            }
        }

        ///<summary>
        /// Event handler for port message received event.
        ///</summary>
        protected void PortMessageReceivedUsingByteProtocol(RxSpirocomMessage RxMessage)
        {
            // Every early return releases the mutex itself, and the final release is outside the
            // try, so each path releases it once.
            objectProtector.WaitOne();
            try
            {
                if (messagesToSend == null)
                {
                    objectProtector.ReleaseMutex();
                    return;
                }

                //received reply from another device
                if (RxMessage.Eui != _targetDevice.EUI)
                {
                    objectProtector.ReleaseMutex();
                    return;
                }
                if (RxMessage is RxUpdateMessage)
                {
                    RxUpdateMessage filtered_msg = RxMessage as RxUpdateMessage;
                    // Update replies carry the device's sequence number, so the next index is set
                    // from it: sequence 4 resumes at packet 5.
                    PacketSendCounter = filtered_msg.UpdateSequenceNumber + 1;
                    HandleAck(RxMessage);
                }
                else if (RxMessage is RxConfigurationMessage)
                {
                    RxConfigurationMessage filteredMsg = RxMessage as RxConfigurationMessage;
                    //check the message is an ack (NAK or ACK)
                    if (messagesToSend[PacketSendCounter].Payload.Take(3).ToArray().SequenceEqual(filteredMsg.Command) == true)
                    {
                        if (filteredMsg.IsAck == true)
                        {
                            PacketSendCounter++;
                            HandleAck(RxMessage);
                        }
                        else if (filteredMsg.IsNack == true)
                        {
                            // A NAK still advances the list; the flag makes OnReply report the
                            // parameter as not supported instead of as a reply.
                            PacketSendCounter++;
                            _validNakOccured = true;
                            HandleAck(RxMessage);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                LordaDexMessageBox.Show(ee.Message + Environment.NewLine + ee.StackTrace, true);
                logger.Debug(ee.Message);
            }
            objectProtector.ReleaseMutex();
        }

        ///<summary>
        /// Event handler for port message received event.
        ///</summary>
        protected void PortMessageReceivedUsingStringProtocol(RadioRxMessage RxMessage)
        {
            objectProtector.WaitOne();
            try
            {
                if (messagesToSend == null)
                {
                    objectProtector.ReleaseMutex();
                    return;
                }

                // && binds tighter than ||, so the three-byte command check after Skip(8) applies
                // only to data acks; update acks are accepted without it.
                if ((SpiroMessages.IsFwOrVoiceUpdateAckUsingStringProtocol(RxMessage.Payload)) ||
                    (SpiroMessages.IsDataAckUsingStringProtocol(RxMessage.Payload)) &&
                   (messagesToSend[PacketSendCounter].Payload.Take(3).ToArray().SequenceEqual(RxMessage.Payload.Skip(8).Take(3).ToArray())))
                    {
                        HandleAck(RxMessage);
                    }
            }
            catch (Exception ee)
            {
                LordaDexMessageBox.Show(ee.Message + Environment.NewLine + ee.StackTrace, true);
                logger.Debug(ee.Message);
            }
            objectProtector.ReleaseMutex();
        }

        /// <summary>
        /// Handles a valid acknowledgement and sends the next message of the list.
        /// </summary>
        protected bool HandleAck(RadioRxMessage RxMessage)
        {
            bool SuccessfullyHandled = false;
            switch (SpirocomDongle.MiwiUnitProtocol)
            {
                case MiwiUnitProtocolType.ByteProtocol:
                    SuccessfullyHandled = HandleAckUsingByteProtocol(RxMessage);
                    break;
                case MiwiUnitProtocolType.StringProtocol:
                    SuccessfullyHandled = HandleAckUsingStringProtocol(RxMessage);
                    break;
            }
            return SuccessfullyHandled;
        }

        /// <summary>
        /// Handles a valid acknowledgement and sends the next message of the list .. using byte protocol
        /// </summary>
        protected bool HandleAckUsingByteProtocol(RadioRxMessage RxMessage)
        {
            resendFailCounter = 0;
            failCounter = 0;
            //a valid ack received
            //1)Stop the time out timer
            msgSendFailTimeOutTimer.Change(-1, -1);

            //2)Invoke on reply event
            OnReply(RxMessage);

            //3) Send the next message of the list 
            if ((messagesToSend != null) && (PacketSendCounter < messagesToSend.Count))
            {
                logger.Debug("Sending packet "+ PacketSendCounter);
                messagesToSend[PacketSendCounter].Send();
                msgSendFailTimeOutTimer.Change(ReSendTime, -1);
            }
            else if (messagesToSend != null)
            {
                onMsgSendEnd(true);
            }

            return true;
        }

        /// <summary>
        /// Handles a valid acknowledgement and sends the next message of the list .. using string protocol
        /// </summary>
        protected bool HandleAckUsingStringProtocol(RadioRxMessage RxMessage)
        {
            resendFailCounter = 0;
            failCounter = 0;
            //a valid ack received
            //1)Stop the time out timer
            msgSendFailTimeOutTimer.Change(-1, -1);
            // The string protocol advances the index here, whereas the byte protocol sets it
            // before calling HandleAck.
            PacketSendCounter++;
            //2)Invoke on reply event
            OnReply(RxMessage);
            //3) Send the next message of the list 
            if ((messagesToSend != null) && (PacketSendCounter < messagesToSend.Count))
            {
                logger.Debug("Sending packet " + PacketSendCounter);
                messagesToSend[PacketSendCounter].Send();
                msgSendFailTimeOutTimer.Change(ReSendTime, -1);
            }
            else if (messagesToSend != null)
            {
                onMsgSendEnd(true);
            }

            return true;
        }

        protected override void OnReply(RadioRxMessage rxMessage)
        {
            List<byte> data = new List<byte>();
            data.AddRange(rxMessage.Payload);
            if (_validNakOccured==true)
            {
                // The remaining count is taken after the index advanced, so after the last message
                // it is 0.
                InvokeMsgListSendParamNotSupported(this, data.ToArray(), messagesToSend.Count - PacketSendCounter);
                _validNakOccured = false;
            }
            else
            {
                InvokeMsgListSendReply(this, data.ToArray(), messagesToSend.Count - PacketSendCounter);
            }
        }

        ///<summary>
        /// Called when the sending of the list of messages has ended.
        ///</summary>
        protected override void HandleMsgSendEnd(bool success)
        {
            logger.Debug("SpiroMessageListDataSender::onMsgSendEnd");
            //1) Stop the time out timer
            msgSendFailTimeOutTimer.Change(-1, -1);

            //2) Raise the event
            if (success)
            {
                InvokeMsgListSendSuccess(this, PacketSendCounter, SuccessText);
            }
            else
            {
                InvokeMsgListSendFail(this, PacketSendCounter, FailureText);
            }

            //3) un register the message sent event
            if (TargetDongle != null)
            {
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;
            }

            //4) Clear the subscribers of the event
            ClearMsgListSendFailEventAndSubscribers();
            ClearMsgListSendSuccessEventAndSubscribers();
            ClearMsgListSendReplyEventAndSubscribers();

            //5) Clear message list
            if (messagesToSend != null)
            {
                messagesToSend.Clear();
            }
        }
    }
}
