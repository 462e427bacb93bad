/*
 * Sends a list of radio messages to a device reached through its USB dongle, one at a time, and
 * moves on only when the device acknowledges the current message. Incoming messages enter through
 * HandleMessageRecievedEvent, which drops replies from other EUIs and repeated sequence numbers.
 * It routes DATA_SEND replies to CorrectAck and HandleAck, IModeReply replies to OnReply, and
 * low-battery error replies to ending the run. HandleAck advances PacketSendCounter, sends the
 * next message and rearms msgSendFailTimeOutTimer; when that timer fires, HandleTimerTimeoutEvent
 * resends the current message. These methods share messagesToSend, PacketSendCounter, failCounter
 * and resendFailCounter under the objectProtector lock, and a run finishes through onMsgSendEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Communication.Messages;
using CytaDor.Communication.Protocols;
using NLog;
using System.Diagnostics;
using CytaDor.Utilities;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Timers;
using CytaDor.Devices;
using System.Security.Cryptography;
using System.Security.Policy;
using Message = CytaDor.Communication.Messages.Message;

namespace CytaDor.Communication.MessageListSender
{
    public class BacMessageListDataSender : MessagesListSender
    {

        /// <summary>
        /// targetDevice must be a MiWiFriend. For any other type the as-cast yields null, and
        /// reading Dongle throws inside the constructor.
        /// </summary>
        public BacMessageListDataSender(Device targetDevice, List<Message> messageList, string failureText, string successText) : base(targetDevice, messageList, failureText, successText, "")
        {
            TargetDongle = (TargetDevice as MiWiFriend).Dongle;
            
            // The removal handler is hooked here and removed again in HandleDetatch, so the
            // subscription lasts exactly as long as this sender stays attached.
            TargetDongle.USBSerialDeviceRemovedEvent += USBSerialDeviceRemovedEventHandler;
        }


        /// <summary>
        /// Both dongle handlers are removed before the base detach runs, so no reply or removal
        /// event reaches this instance once it is detached.
        /// </summary>
        protected override void HandleDetatch()
        {
            if (TargetDongle != null)
            {
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;
                TargetDongle.USBSerialDeviceRemovedEvent -= USBSerialDeviceRemovedEventHandler;
            }

            base.HandleDetatch();
        }

        protected override void HandleMessageRecievedEvent(object o, Message message)
        {
            // Any other message type is logged and ignored, because the checks below read
            // RadioRxMessage fields.
            if (!(message is RadioRxMessage))
            {
                logger.Error("BacMessageListDataSender received a message that is not RadioRxMessage");
                return;
            }

            var RxMessage = (message as RadioRxMessage);

            // When every message has been acknowledged, PacketSendCounter equals Count and later
            // replies are dropped. The check also keeps the index used below in range.
            if (messagesToSend.Count <= PacketSendCounter)
            {
                return;
            }

            //Not the right message, must be from another device on the wing
            if ( (messagesToSend[PacketSendCounter] as RadioTxMessage).recipentEUI != RxMessage.Eui || (messagesToSend[PacketSendCounter] as RadioTxMessage).IsBroadCast)
            {
                return;
            }

            // The lock is held for the rest of the method. Each early return releases it itself,
            // and the normal and exception paths release it once after the try/catch.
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
                // Recording the sequence number means a reply delivered twice is handled once. For
                // example, a second reply carrying sequence 7 right after the first returns
                // without action.
                LastMessageSequenceNumber = RxMessage.SequenceNumber;


                // Only payloads whose first byte is RELAY_RF3_SECOND_BYTE are examined. Every
                // other reply is ignored and left for the timer to resolve.
                if (RxMessage.Payload[0] == (byte)CytaDor.Communication.Protocols.AirspaceProtocol.RELAY_RF3_SECOND_BYTE)
                {
                    //Think this is a patch around wrong referanced code where e.g. ASK_WING is when asking from connected. Think this was old interpretation and that every device on the wing answers ASK_WING through relay-code, not only the connected one
                    if (RxMessage.Payload[1] == (byte)LineTransactionProtocol.ASK_WING &&
                        RxMessage.Payload[2] == (byte)CytaDor.Communication.Protocols.AirspaceProtocol.MANUFACTURER_PREFACE)
                    {
                        // After this rewrite, the reply takes the DATA_SEND branch below, and
                        // CorrectAck finds ASK_WING in Payload[2] to compare with the sent
                        // Payload[1].
                        RxMessage.Payload[1] = (byte)LineTransactionProtocol.DATA_SEND;
                        RxMessage.Payload[2] = (byte)LineTransactionProtocol.ASK_WING;
                    }

                    //Note** Some magix here since the sent message indexes are different from whats returned :S

                    //This one checks for Ack
                    // [2] => 72:00:72 DATA_SEND
                    // [3] => 40:<Ack Value>:<Original Payload Your sent>
                    if (RxMessage.Payload[1] == (byte)LineTransactionProtocol.DATA_SEND)
                    {

                        // Only an acknowledgement that matches the current message lets HandleAck
                        // advance the list.
                        if (CorrectAck(RxMessage))
                        {
                            HandleAck(RxMessage);
                        }
                        //If previous attempt failed, try again!
                        else if (failCounter < 25)
                        {
                            // A non-matching DATA_SEND reply counts as one failure and rearms the
                            // timer once (period -1), so HandleTimerTimeoutEvent resends. The 26th
                            // such reply, which comes after failCounter has reached 25, ends the
                            // run as failed.
                            failCounter++;
                            this.msgSendFailTimeOutTimer.Change(ReSendTime, -1);
                        }
                        else
                        {
                            onMsgSendEnd(false);
                        }
                    }
                    //This one checks for IModeReply
                    // [2] => 25<Counter>
                    // [3] => 00:<Length>
                    else if (RxMessage.Payload[1] == (byte)LineTransactionProtocol.IModeReply)
                    {
                        // An IModeReply is forwarded without advancing PacketSendCounter, so the
                        // same message stays current.
                        this.OnReply(RxMessage);
                    }
                    // [3] => 255:<Error Value>:<Valid Reply Values Are Null>
                    else if (RxMessage.Payload[1] == 0xFF)
                    {
                        // For an 0xFF error reply, only the two low-battery codes in Payload[3]
                        // end the run. Other error values are ignored.
                        if (RxMessage.Payload[3] == (byte)LineTransactionProtocol.LOW_BATT || RxMessage.Payload[3] == (byte)LineTransactionProtocol.LOW_BATT_REG)
                        {
                            // The low-battery text from OptionManager is appended before ending,
                            // so the failure text reports the reason.
                            FailureText = FailureText + ", " + OptionManager.GetOptionFormString("LowBattery");
                            onMsgSendEnd(false);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception is shown and logged, and the handler stops. The lock is still
                // released after the catch.
                LordaDexMessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, true);
                logger.Debug("Message sender threw exception, all events aborted!!");
                logger.Error(ex);
            }
            objectProtector.ReleaseMutex();
        }

        /// <summary>
        /// Forwards the reply data along with the number of messages not yet acknowledged. For
        /// example, with 10 messages and PacketSendCounter at 3, messageLeftToSend is 7.
        /// </summary>
        protected override void OnReply(RadioRxMessage rxMessage)
        {
            List<byte> replyData = new List<byte>();
            // The first two payload bytes are dropped, so a 6-byte payload gives 4 bytes of reply
            // data. The payload needs at least two bytes, or GetRange throws.
            replyData.AddRange(rxMessage.Payload.GetRange(2, rxMessage.Payload.Count - 2));

            objectProtector.WaitOne();
            int messageLeftToSend = messagesToSend.Count - PacketSendCounter;
            objectProtector.ReleaseMutex();

            InvokeMsgListSendReply(this, replyData.ToArray(), messageLeftToSend);
        }


        /// <summary>
        /// Returns true when the reply acknowledges the current message. One way is that reply
        /// Payload[2] echoes the sent Payload[1] and Payload[3] is not RESEND, IModeEnableReply or
        /// IModeNotSupported. The other way is that Payload[3] is one of those three codes and
        /// Payload[4] equals the sent Payload[3]. Every return path releases the lock first.
        /// </summary>
        protected bool CorrectAck(RadioRxMessage RxMessage)
        {
            objectProtector.WaitOne();
            try
            {
                //Check 
                //Bytearray 1 = Whatever you requested
                //Bytearray 2 = Whatever you requested
                if (messagesToSend[PacketSendCounter].Payload[1] == RxMessage.Payload[2])
                {
                    if (RxMessage.Payload[3] != (byte)LineTransactionProtocol.RESEND &&
                        RxMessage.Payload[3] != (byte)LineTransactionProtocol.IModeEnableReply &&
                        RxMessage.Payload[3] != (byte)LineTransactionProtocol.IModeNotSupported)
                    {
                        objectProtector.ReleaseMutex();
                        return true;
                    }
                    // When the sent command is IModeEnable, any of the three special codes is
                    // accepted once Payload[2] matches.
                    if (messagesToSend[PacketSendCounter].Payload[1] == (byte)LineTransactionProtocol.IModeEnable)
                    {
                        objectProtector.ReleaseMutex();
                        return true;
                    }
                }
                // The three special codes are accepted for other commands only when Payload[4]
                // echoes the sent Payload[3].
                if (RxMessage.Payload[3] == (byte)LineTransactionProtocol.RESEND &&
                    RxMessage.Payload[4] == messagesToSend[PacketSendCounter].Payload[3])
                {
                    objectProtector.ReleaseMutex();
                    return true;
                }
                if (RxMessage.Payload[3] == (byte)LineTransactionProtocol.IModeEnableReply &&
                    RxMessage.Payload[4] == messagesToSend[PacketSendCounter].Payload[3])
                {
                    objectProtector.ReleaseMutex();
                    return true;
                }
                if (RxMessage.Payload[3] == (byte)LineTransactionProtocol.IModeNotSupported &&
                    RxMessage.Payload[4] == messagesToSend[PacketSendCounter].Payload[3])
                {
                    objectProtector.ReleaseMutex();
                    return true;
                }
                objectProtector.ReleaseMutex();
            }
            catch (Exception ex)
            {
                // Reached mostly through an out-of-range index on a short payload. The counts are
                // shown and logged, and the method then returns false.
                string debugString = "RxMessage.Payload.Count is " + RxMessage.Payload.Count.ToString() + 
                                     ", messagesToSend.Count is " + messagesToSend.Count.ToString() + 
                                     "and when PacketSendCounter is " +  PacketSendCounter.ToString() + 
                                     ", messagesToSend[PacketSendCounter].Payload.Count is " + messagesToSend[PacketSendCounter].Payload.Count.ToString();
                LordaDexMessageBox.Show(debugString, true);
                logger.Debug("Exception at BacMessageListDataSender::CorrectAck, will return false. Err Data:" + debugString);
                logger.Error(ex);
                objectProtector.ReleaseMutex();
            }

            return false;
        }

        /// <summary>
        /// Clears failCounter, then for DATA replies with status LowBattery or Off acts on
        /// Payload[4]: RESEND rewinds, EndList ends the run and any other mismatch waits for a
        /// resend. Every other reply is accepted: the timer stops, the counter advances, the reply
        /// is forwarded, and then the next message is sent or the run ends successfully. Returns
        /// true only when the list advanced.
        /// </summary>
        protected virtual bool HandleAck(RadioRxMessage RxMessage)
        {
            objectProtector.WaitOne();
            failCounter = 0; //We got an answer from our Line send, no longer an issue!



            //This one checks for IModeDiag
            // [2] => 38:00:72 DATA
            // [3] => 05:00:02
            // [4] => 05
            //It also checks for IModeOpMode Off
            // [2] => 38:00:72:00:61 DATA
            // [3] => 09:00:02
            // [4] => 09

            if (RxMessage.Payload.Count >= 5)
            {
                if (RxMessage.Payload[2] == (byte)LineTransactionProtocol.DATA)
                {
                    if (RxMessage.Payload[3] == (byte)MiWiProtocol.BacIModeStatus.LowBattery ||
                        RxMessage.Payload[3] == (byte)MiWiProtocol.BacIModeStatus.Off)
                    {
                        if (RxMessage.Payload[4] == (byte)MiWiProtocol.BacIModeReply.RESEND)
                        {
                            // Counts RESEND requests. Accepting a message sets the count back to
                            // zero, and HandleTimerTimeoutEvent ends the run once it reaches 25.
                            resendFailCounter = (byte)(resendFailCounter + 1);

                            //Set request packet number as counter
                            ushort RequestedPacketNum = (ushort)((RxMessage.Payload[6] << 8) | RxMessage.Payload[5]);
                            // The requested number is little-endian: bytes 0x03 in Payload[5] and
                            // 0x01 in Payload[6] give 0x0103 = 259.
                            logger.Debug(RxMessage.Eui + " requested packet:" + RequestedPacketNum + " Last sent packet:" + PacketSendCounter);
                            // A short single 200 ms timeout makes HandleTimerTimeoutEvent resend
                            // from the new position soon.
                            msgSendFailTimeOutTimer.Change(200, -1);
                            // Sending restarts one past the requested packet, if that index
                            // exists. With 10 messages, request 4 sets the counter to 5, while
                            // request 9 leaves it unchanged.
                            if (RequestedPacketNum + 1 < messagesToSend.Count)
                            {
                                PacketSendCounter = RequestedPacketNum + 1;
                            }

                            objectProtector.ReleaseMutex();
                            return false;
                        }
                        else if (RxMessage.Payload[4] == (byte)MiWiProtocol.BacIModeReply.EndList)
                        {
                            // EndList ends the whole run as failed.
                            onMsgSendEnd(false);
                            objectProtector.ReleaseMutex();
                            return false;
                        }
                        else if(RxMessage.Payload[4] != messagesToSend[PacketSendCounter].Payload[3])
                        {
                            objectProtector.ReleaseMutex();
                            // If the status value does not match the sent Payload[3], the list is
                            // not advanced and the timer resends after ReSendTime.
                            msgSendFailTimeOutTimer.Change(ReSendTime, -1);
                            return false;
                        }
                    }
                }
            }
            resendFailCounter = 0;
            // Change(-1, -1) disables the timer, so no timeout resend fires while the list moves
            // on.
            msgSendFailTimeOutTimer.Change(-1, -1);
            this.PacketSendCounter++;

            //If there is a reply message take out the listeningData and Disable Listening for replies
            this.OnReply(RxMessage);

            // Sending the next message follows acknowledgement of the previous one. Once the last
            // message is acknowledged, the run ends successfully.
            if (messagesToSend != null && PacketSendCounter < messagesToSend.Count)
            {
                messagesToSend[PacketSendCounter].Send();
                msgSendFailTimeOutTimer.Change(ReSendTime, -1);
            }
            else if (messagesToSend != null)
            {
                onMsgSendEnd(true);
            }

            objectProtector.ReleaseMutex();
            return true;

        }

        /// <summary>
        /// Runs when no accepted reply arrived within the timer period. While both counters are
        /// below 25, it resends the current message, counts the failure and rearms the timer.
        /// Otherwise it ends the run as failed.
        /// </summary>
        protected override void HandleTimerTimeoutEvent(object o)
        {
            if (this.failCounter < 25 && this.resendFailCounter < 25)
            {
                objectProtector.WaitOne();
                // If the dongle, timer or list is gone, or every message was sent, the timeout
                // does nothing but release the lock.
                if (TargetDongle != null && msgSendFailTimeOutTimer != null && messagesToSend != null && messagesToSend.Count > PacketSendCounter)
                {
                    //Breakpoint because this event is called some times when closing the program during the packet sending
                    try
                    {
                        /**
                            * If we come here this means we lost connection.
                            * We failed to send packet to the wing-mate device
                            * */
                        messagesToSend[PacketSendCounter].Send();

                        this.failCounter++;
                        this.msgSendFailTimeOutTimer.Change(ReSendTime, -1);

                        // Only the log text differs between broadcast and addressed messages.
                        if ((messagesToSend[PacketSendCounter] as RadioTxMessage).IsBroadCast)
                        {
                            logger.Debug("Sending packet from timeout: " + PacketSendCounter + " as broadcast ");
                        }
                        else
                        {
                            logger.Debug("Sending packet from timeout: " + PacketSendCounter + " to " + (messagesToSend[PacketSendCounter] as RadioTxMessage).recipentEUI.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        LordaDexMessageBox.Show("line timeout serialport" + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, true);
                        // A failing Send ends the run as failed.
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

    }
}
