/*
 * Downloads a device's event log over the radio link as a request/response loop and decodes the
 * received bytes into LogEvent objects. StartTransmission queues a size request. Each received
 * radio message is filtered by recipient, by recent sequence numbers and by a fixed three-byte
 * payload prefix, then dispatched on its report type. The size reply chooses between the legacy
 * getNext exchange and the counted getNext2 exchange, and each data reply triggers the next
 * request until the device reports an empty object. StoreLogData keeps record-parsing state across
 * packets (pending partial record, base timestamp, current header event), and that state is
 * cleared when the download succeeds or fails.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using CytaDor;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using CytaDor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaDor.Communication.MessageListSender
{
    /// <summary>
    /// Reuses the base list sender's sending, timer and result events, but keeps at most one
    /// command in messagesToSend and replaces it before each request.
    /// </summary>
    class BacLogDataSender : BacMessageListDataSender
    {

        /// <summary>
        /// Keys into _logCommands, also held in _timeoutLogMessageId to choose the command the
        /// timeout handler resends.
        /// </summary>
        private enum LogMessageId
        {
            unitName,
            id,
            logSize,
            getNext,
            getNext2,
            getPrevious
        }

        /// <summary>
        /// Fixed request frames. The last byte of each 0x45 command equals the report type that
        /// ProcessLogReport tests in the reply: 0x01 for logSize, 0x04 for getNext, and 0x05 or
        /// 0x06 for getNext2 and getPrevious.
        /// </summary>
        static Dictionary<LogMessageId, byte[]> _logCommands = new Dictionary<LogMessageId, byte[]>
        {
            {LogMessageId.unitName, new byte[]{0x12, 0x38, 0x06, 0x09}},
            {LogMessageId.id, new byte[]{0x12, 0x38, 0x06, 0x00}},
            {LogMessageId.logSize, new byte[]{0x12, 0x45, 0x01}},
            {LogMessageId.getNext, new byte[]{0x12, 0x45, 0x04}},
            {LogMessageId.getNext2, new byte[]{0x12, 0x45, 0x05}},
            {LogMessageId.getPrevious, new byte[]{0x12, 0x45, 0x06}}
        };

        /// <summary>
        /// Both operands are uint, so the subtraction wraps before the cast. For example, LogSize
        /// 21 with 25 bytes received gives 4294967292, which casts to -4.
        /// </summary>
        public int RemainingLogSize { get { return (int)(LogSize - LogPackagesRecieved); } }

        /// <summary>
        /// Counts payload bytes, not packets: each data reply adds the number of bytes left after
        /// its header is removed.
        /// </summary>
        public uint LogPackagesRecieved { get; private set; }

        /// <summary>
        /// Set from the size reply and includes the 5 that ExtractRemainingLogSize adds.
        /// </summary>
        public uint LogSize { get; private set; }


        
        public delegate void SetSizeDelegate(uint size);
        /// <summary>
        /// Raised with LogSize only when the size reply gives a nonzero size, just before the first
        /// object request.
        /// </summary>
        public event SetSizeDelegate OnLogSizeRecieved;

        /// <summary>
        /// Accumulates decoded events across every packet of a download. It is cleared only in
        /// StartTransmission, not in ResetVariables, so the events are still readable after success
        /// or failure.
        /// </summary>
        public List<LogEvent> TotalLogEventList = new List<LogEvent>();
        /// <summary>
        /// Bytes of a record cut off at the end of a packet. StoreLogData prepends them to the next
        /// packet's bytes. Null when nothing is pending.
        /// </summary>
        private List<byte> partialHeader;
        /// <summary>
        /// Base time that record offsets are added to. Year 1 is the "not yet set" value that the
        /// default record case checks for.
        /// </summary>
        private DateTime ReceivedLogEventsStartTime = new DateTime(1, 1, 1);
        /// <summary>
        /// Event created by the most recent 0x0A record. The 0x30 to 0x3D records extend its Data.
        /// </summary>
        private LogEvent headerEvent = null;

        /// <summary>
        /// Working buffer that collects the four data bytes of each 0x3x record before they are
        /// copied into headerEvent.Data.
        /// </summary>
        private List<byte> userArray = new List<byte>();
        /// <summary>
        /// Packet counter expected in byte 2 of getNext2 replies. It starts at 1 and, being a byte,
        /// wraps from 255 to 0.
        /// </summary>
        private byte expectedLogPacketIdCounter;

        public BacLogDataSender(Devices.Device targetDevice) :
            base(targetDevice, null, "", "") 
        {
            // Passes no message list to the base and starts with an empty one. StartTransmission
            // and RequestLogObject fill it.
            messagesToSend = new List<Message>();
        }

        public override void StartTransmission()
        {
            // Resets the counters and the timeout command before the base starts sending, so a
            // timeout during the size request resends logSize.
            LogSize = 0;
            _timeoutLogMessageId = LogMessageId.logSize;
            LogPackagesRecieved = 0;
            TotalLogEventList.Clear();
            messagesToSend.Add(new RadioTxMessage(_targetDevice as IMiwiUnit, _logCommands[LogMessageId.logSize]));
            base.StartTransmission();
        }

        private List<byte> GetPreviousSequenceNumbers(int count)
        {
            List<byte> returnSequences = new List<byte>();
            // Setting bit 8 keeps the subtraction non-negative before masking. With last number 3
            // and count 15 the result is 3, 2, 1, 0, 255 down to 245. The list includes the last
            // number itself.
            UInt16 offsetedSequencenumber = (UInt16)(0x0100 | ((LastMessageSequenceNumber != null) ? LastMessageSequenceNumber.Value : 0));
            for (int i = 0; i < count; i++)
            {
                int calculatedSeqNum = offsetedSequencenumber - i;
                returnSequences.Add((byte)(calculatedSeqNum & 0x00ff));

            }
            return returnSequences;
        }

        private bool IsMessageForMeAndNotBroadCast(Message message)
        {

            // Compares against the request currently at PacketSendCounter. A reply passes when its
            // EUI matches that request's recipient, or when that request was broadcast.
            return ((messagesToSend[PacketSendCounter] as RadioTxMessage).recipentEUI == ((RadioRxMessage)message).Eui)
                 || (((messagesToSend[PacketSendCounter] as RadioTxMessage).IsBroadCast));
        }

        private bool IsSequenceNumberAlreadyReceived(RadioRxMessage RxMessage)
        {
            if (LastMessageSequenceNumber == null)
            {
                return false;
            }
            // A reply counts as a duplicate when its number is the last accepted one or one of the
            // 14 before it, modulo 256.
            var previousSequenceNumbers = GetPreviousSequenceNumbers(15);
            return previousSequenceNumbers.Contains(RxMessage.SequenceNumber);
        }

        private void UpdateSequenceNumber(RadioRxMessage RxMessage)
        {
            LastMessageSequenceNumber = RxMessage.SequenceNumber;
        }

        protected override void HandleMessageRecievedEvent(object o, Message message)
        {
       

            // Messages that are not radio receptions are ignored.
            if (message is RadioRxMessage)
            {

                if (!IsMessageForMeAndNotBroadCast(message as RadioRxMessage))
                {
                    logger.Trace("Bac log download discarded message with reason: not for me or broadcast");
                    return;
                }
                if (IsSequenceNumberAlreadyReceived((RadioRxMessage)message))
                {

                    logger.Trace("Bac log download discarded message with reason: recieved duplicate sequencenumber: {0}", LastMessageSequenceNumber);
                    return;
                }
                else
                {
                    // The number is recorded before the prefix check, so messages rejected as
                    // keep-alive still move the duplicate window.
                    UpdateSequenceNumber((RadioRxMessage)message);
                }

                if (!(IsLogReportAck(message)))
                {
                    logger.Trace("Bac log download discarded message with reason: is keep alive message");
                    return;
                }

                // Drops the first two bytes of messageData. Index 1 of the remaining array is the
                // report type and index 2 onward is report-specific.
                var rxData = message.messageData.Skip(2).ToArray();
                ProcessLogReport(rxData.ToArray());
            }

        }

        private bool IsLogReportAck(Message message)
        {
            // Accepts only payloads that begin with these three bytes. Everything else is treated
            // as keep-alive traffic.
            return message.Payload.Take(3).SequenceEqual(new byte[3] { 0x12, 0x40, 0x45 });
        }

        private void ProcessLogReport(byte[] receivedData)
        {
            // Indexes byte 1 without a length check, so the report must have at least two bytes.
            switch (receivedData[1])
            {
                case 0x01:
                    ProcessLogSizeMessage(receivedData);
                    break;
                case 0x05:
                case 0x06:
                    ProcessIncommingLogData(receivedData);
                    break;
                case 0x04:
                    ProcessLegacyGetNextLogObject(receivedData);
                    break;
                // Report types with no handler are dropped without any event.
                default:
                    break;
            }
        }

        private void ProcessLogSizeMessage(byte[] receivedData)
        {
            // Size bytes sit at indices 2 to 5 in little-endian order.
            LogSize = ExtractRemainingLogSize(receivedData);
            LogMessageId nextMsg;


            // Byte 7 equal to 5 selects the counted getNext2 exchange, which starts at counter 1.
            // A size reply of 7 bytes or fewer always uses legacy getNext.
            if (receivedData.Length > 7 && receivedData[7] == 5)
            {
                expectedLogPacketIdCounter = 1;
                nextMsg = LogMessageId.getNext2;
                _timeoutLogMessageId = LogMessageId.getNext2;
            }
            else
            {
                nextMsg = LogMessageId.getNext;
                _timeoutLogMessageId = LogMessageId.getNext;
            }

            // Only a nonzero size starts the object requests. Otherwise the download ends at once
            // as a success with 0 remaining.
            if (LogSize > 0)
            {
                if (OnLogSizeRecieved != null)
                {
                    OnLogSizeRecieved(LogSize);
                }
                RequestLogObject(nextMsg);
            }
            else
            {
                InvokeMsgListSendSuccess(this, 0, SuccessText);
            }
        }

        private static List<byte> GetExpectedSequencenumberRange(byte expectedSequenceNumber, byte paddingSize)
        {
            List<byte> expectedAroundSequenceNumberRange = new List<byte>();
            // Returns 2×paddingSize values with the expected number at index paddingSize. For
            // expected 3 and padding 15, index 0 is 0x100+3-15 → 244, index 15 is 3, and index 29
            // is 17.
            UInt16 offsetedSequencenumber = (UInt16)(0x0100 | expectedSequenceNumber);
            for (int c = -paddingSize; c < paddingSize; c++)
            {
                int calculatedSeqNum = offsetedSequencenumber + c;
                expectedAroundSequenceNumberRange.Add((byte)(calculatedSeqNum & 0x00ff));

            }
            return expectedAroundSequenceNumberRange;
        }

        private enum sequenceEnum { ahead, behind, inSequence };

        private sequenceEnum IsExpectedLogMessage(byte[] receivedData)
        {
            // Byte 2 of a getNext2/getPrevious reply carries the packet counter.
            if (expectedLogPacketIdCounter == receivedData[2])
            {
                return sequenceEnum.inSequence;
            }

            byte padding = 15;
            var expectedRange = GetExpectedSequencenumberRange(expectedLogPacketIdCounter, padding);

            // Values up to 15 before the expected counter give an index below 15 and are classed
            // behind. Values after it give an index above 15 and are classed ahead. A value
            // outside the 30-entry window gives IndexOf -1, which is also classed behind.
            var currentMessagePosition = expectedRange.IndexOf(receivedData[2]);
            if (currentMessagePosition < padding)
            {
                return sequenceEnum.behind;
            }
            if (currentMessagePosition > padding)
            {
                return sequenceEnum.ahead;
            }

            if (expectedLogPacketIdCounter > receivedData[2])
            {
                return sequenceEnum.behind;
            }
            return sequenceEnum.ahead;



        }

        private void ProcessIncommingLogData(byte[] receivedData)
        {
            if (receivedData.Length > 3)
            {

                var sequencenumbersMatch = IsExpectedLogMessage(receivedData);
                // A packet ahead of the counter means one was skipped. The previous object is
                // requested and this packet's data is not stored.
                if (sequencenumbersMatch == sequenceEnum.ahead)
                {
                    logger.Debug("Requesting previous log (received was ahead). expected response: " + expectedLogPacketIdCounter.ToString("X2"));
                    _timeoutLogMessageId = LogMessageId.getPrevious;
                    RequestLogObject(LogMessageId.getPrevious);

                    return;
                }
                else if (sequencenumbersMatch == sequenceEnum.behind)
                {
                    // A packet behind the counter was already handled. Nothing is sent here, but
                    // the timeout command is set to getNext2 so the timer resends it.
                    logger.Debug("Requesting next log (received was behind). expected response: " + expectedLogPacketIdCounter.ToString("X2"));
                    _timeoutLogMessageId = LogMessageId.getNext2;
                    return;
                }

                logger.Debug("Got correct log id");
                _timeoutLogMessageId = LogMessageId.getNext2;
                // Byte 3 equal to zero marks the end of the log and finishes the download.
                if (receivedData[3] > 0)
                {
                    // The counter advances only for a stored in-sequence packet, so the next reply
                    // must carry the following counter value.
                    expectedLogPacketIdCounter++;

                    List<byte> LogObjectData = receivedData.ToList();
                    // Removes the four report-header bytes (indices 0 to 3), leaving only record
                    // bytes for StoreLogData.
                    LogObjectData.RemoveRange(0, 4);

                    LogPackagesRecieved += (uint)LogObjectData.Count;

                    StoreLogData(LogObjectData);

                    // The progress event fires before the next request here. The legacy handler
                    // requests first and then fires it.
                    InvokeMsgListSendReply(this, receivedData, RemainingLogSize);
                    RequestLogObject(LogMessageId.getNext2);
                }
                else
                {
                    // Stop runs before the success event is raised.
                    Stop();
                    InvokeMsgListSendSuccess(this, RemainingLogSize, OptionManager.GetOptionFormString("LogDownloadComplete"));
                }
            }
            else
            {
                // A reply with no bytes after the counter fails the download, reporting the number
                // of bytes received so far.
                InvokeMsgListSendFail(this, (int)LogPackagesRecieved, OptionManager.GetApplicationMessageString("LogDownloadFailed"));
            }
        }

        private void ProcessLegacyGetNextLogObject(byte[] receivedData)
        {
            if (receivedData.Length > 2)
            {
                // In legacy replies, byte 2 nonzero means record data follows a three-byte header.
                // Zero ends the download successfully with the byte count.
                if (receivedData[2] > 0)
                {
                    List<byte> LogObjectData = receivedData.ToList();
                    LogObjectData.RemoveRange(0, 3);

                    LogPackagesRecieved += (uint)LogObjectData.Count;

                    StoreLogData(LogObjectData);

                    RequestLogObject(LogMessageId.getNext);
                    InvokeMsgListSendReply(this, receivedData, RemainingLogSize);
                }
                else
                {
                    InvokeMsgListSendSuccess(this, (int)LogPackagesRecieved, SuccessText);
                }
            }
            else
            {
                // A legacy reply of two bytes or fewer fails the download.
                InvokeMsgListSendFail(this, (int)LogPackagesRecieved, FailureText);
            }
        }





        #region Timeout
        protected override void HandleTimerTimeoutEvent(object o)
        {
            // Replaces the pending message with the command chosen by _timeoutLogMessageId, so the
            // base timeout handling resends that request instead of the old list.
            messagesToSend.Clear();
            messagesToSend.Add(new RadioTxMessage(_targetDevice as MiWiFriend, _logCommands[_timeoutLogMessageId]));
            base.HandleTimerTimeoutEvent(o);

        }
        #endregion

        /// <summary>
        /// Updated at each protocol step so a timeout repeats the step in progress: logSize first,
        /// then getNext or getNext2, or getPrevious after an out-of-order packet.
        /// </summary>
        private LogMessageId _timeoutLogMessageId = LogMessageId.logSize;

        private void RequestLogObject(LogMessageId logCommandId)
        {
            // Each request replaces the single pending message before sending, so the message list
            // never grows.
            messagesToSend.Clear();
            messagesToSend.Add(new RadioTxMessage(_targetDevice as MiWiFriend, _logCommands[logCommandId]));
            SendMessage();
        }

        private uint ExtractRemainingLogSize(byte[] receivedData)
        {
            // Little-endian 32-bit value from bytes 2 to 5, plus 5. For bytes 2 to 5 equal to
            // 0x10, 0, 0, 0 the result is 16 + 5 = 21.
            var size = (((uint)receivedData[5] << 24) |
                        ((uint)receivedData[4] << 16) |
                        ((uint)receivedData[3] << 8) |
                        ((uint)receivedData[2])) + 5;
            return size;
        }

        /// <summary>
        /// Replies are handled in HandleMessageRecievedEvent, so this base hook does nothing here.
        /// </summary>
        protected override void OnReply(RadioRxMessage rxMessage)
        {
        }

        private void ResetVariables()
        {
            // Restores the Year 1 start-time value, so default records are dropped until a new
            // timestamp record is seen.
            ReceivedLogEventsStartTime = new DateTime(1, 1, 1);
            headerEvent = null;
            partialHeader = null;
            userArray.Clear();
        }

        protected override void InvokeMsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            // Parsing state is cleared before the base raises the failure, so handlers of that
            // event see the reset state.
            ResetVariables();
            base.InvokeMsgListSendFail(sender, nrOfSentMessages, failString);
        }

        protected override void InvokeMsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            ResetVariables();
            base.InvokeMsgListSendSuccess(sender, remainingMessagesToSend, sucessString);
        }

        private void StoreLogData(List<byte> events)
        {
            // Each stored packet sets failCounter to zero.
            failCounter = 0;
            List<LogEvent> newEvents = new List<LogEvent>();

            if (partialHeader != null)
            {
                logger.Debug("There was a partial header pending from last message with length: " + partialHeader.Count());
                // Joins the bytes held back from the previous packet onto the front of this
                // packet, so a record split across packets is parsed whole.
                events = partialHeader.Concat(events).ToList();
                partialHeader = null;
            }


            // Each case removes the bytes of the record it consumed, or clears the list when the
            // record is incomplete or unusable. This is what ends the loop.
            while (events.Count > 0)
            {
                LogEvent Event;

                // A 5-byte 0x30 to 0x3D record with fewer than 5 bytes left is held back whole for
                // the next packet.
                if (events[0] >= 0x30 && events[0] <= 0x3D && events.Count < 5)
                {
                    logger.Debug("event is not complete, saving partialHeader");
                    partialHeader = new List<byte>(events);
                    events.Clear();
                    break;
                }

                switch (events[0])
                {
                    // A 15-byte timestamp record. After the first 5 bytes are skipped, the date
                    // comes from offsets 1 to 3 (year plus 2000) and the time from offsets 6 to 8
                    // of the remaining 10. Offsets 4 and 5 are not read.
                    case 0x0A:
                        if (events.Count < 5 + 10)
                        {
                            partialHeader = new List<byte>(events);
                            events.Clear();
                        }
                        else
                        {
                            events.RemoveRange(0, 5);
                            try
                            {
                                ReceivedLogEventsStartTime =
                                    new DateTime(
                                        year: events[1] + 2000,
                                        month: events[2],
                                        day: events[3],
                                        hour: events[6],
                                        minute: events[7],
                                        second: events[8]);
                            }
                            catch (Exception e)
                            {
                                logger.Error(e);
                                // When the bytes do not form a valid date or time, the fields are
                                // clamped instead, so parsing continues.
                                ReceivedLogEventsStartTime = RecoverIncorrectDateTime(events[1],
                                                                                events[2],
                                                                                events[3],
                                                                                events[6],
                                                                                events[7],
                                                                                events[8]);
                            }
                            // Adds a type-0xA5 event with empty data that later 0x3x records
                            // extend through headerEvent.
                            Event = new LogEvent(0xA5, ReceivedLogEventsStartTime, new byte[] { });
                            events.RemoveRange(0, 5 + 5);
                            newEvents.Add(Event);
                            headerEvent = Event;
                        }
                        
                        break;
                    // When a header exists, userArray is rebuilt from the header's current Data,
                    // bytes 1 to 4 are appended, and the result is written back into the header.
                    case 0x30:
                        if (headerEvent != null)
                        {
                            if (userArray.Count > 0)
                            {
                                userArray.Clear();
                            }
                            userArray.AddRange(headerEvent.Data.ToList());
                            for (int i = 1; i < 5; i++)
                            {
                                if (events.Count <= i)
                                    break;
                                userArray.Add(events[i]);
                            }
                            
                            headerEvent.Data = userArray.ToArray();
                        }
                        // A 5-byte record cut off at the end of the packet is kept as a partial
                        // header before the switch, so at least 5 bytes remain here.
                        events.RemoveRange(0, 5);
                        break;

                    // These records only append their four data bytes to the current header. They
                    // are consumed even when no header exists.
                    case 0x31:
                    case 0x32:
                    case 0x33:
                    case 0x35:
                    case 0x36:
                    case 0x37:
                    case 0x38:
                    case 0x39:
                    case 0x3A:
                    case 0x3B:
                    case 0x3C:
                    case 0x3D:
                        if (headerEvent != null)
                        {
                            if (events.Count >= 5)
                            {
                                userArray.AddRange(events.Skip(1).Take(4));
                            }
                            headerEvent.Data = userArray.ToArray();
                        }
                        events.RemoveRange(0, 5);
                        break;
                        
                    // Extends the header like the other 0x3x records and also adds a separate
                    // event decoded from the same 5 bytes.
                    case 0x34:
                        if (headerEvent != null)
                        {
                            if (events.Count >= 5)
                            {
                                userArray.AddRange(events.Skip(1).Take(4));
                            }
                            headerEvent.Data = userArray.ToArray();
                        }
                        Event = CreateDefaultLogEventFromRawData(events);

                        newEvents.Add(Event);

                        events.RemoveRange(0, 5);
                        break;


                    // Same 15-byte layout as 0x0A, but it only moves the base time and adds no
                    // event.
                    case 0x2C:
                        if (events.Count < 5 + 10)
                        {
                            logger.Debug("event is not complete, saving partialHeader");
                            partialHeader = new List<byte>(events);
                            events.Clear();
                        }
                        else
                        {
                            events.RemoveRange(0, 5);
                            try
                            {
                                ReceivedLogEventsStartTime =
                                    new DateTime(
                                        year: events[1] + 2000,
                                        month: events[2],
                                        day: events[3],
                                        hour: events[6],
                                        minute: events[7],
                                        second: events[8]);
                            }
                            catch (Exception e)
                            {
                                // A bad date in this record also shows a message box before the
                                // fields are clamped.
                                LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                                logger.Error(e);
                                ReceivedLogEventsStartTime = RecoverIncorrectDateTime(events[1],
                                                                                events[2],
                                                                                events[3],
                                                                                events[6],
                                                                                events[7],
                                                                                events[8]);
                            }
                            events.RemoveRange(0, 5 + 5);
                        }
                        break;

                    // A 15-byte record. Its first 5 bytes give a normal event, and offsets 1 to 3
                    // and 6 to 8 of the following 10 bytes are appended, giving 2+3+3 = 8 data
                    // bytes.
                    case 0x5E:
                        if (events.Count < 5 + 10)
                        {
                            logger.Debug("event is not complete, saving partialHeader");
                            partialHeader = new List<byte>(events);
                            events.Clear();
                        }
                        else
                        {
                            Event = CreateDefaultLogEventFromRawData(events);

                            events.RemoveRange(0, 5);
                            Event.Data = Event.Data.Concat(events.Skip(1).Take(3)).ToArray();
                            Event.Data = Event.Data.Concat(events.Skip(5 + 1).Take(3)).ToArray();

                            newEvents.Add(Event);

                            events.RemoveRange(0, 5 + 5);
                        }

                        break;

                    // A self-contained 59-byte record: type byte, date and time at offsets 1 to 6,
                    // then 52 data bytes at offsets 7 to 58. It sets the base time but not
                    // headerEvent.
                    case 0xA5:
                        
                            if (events.Count >= 59) //52+5+1+1
                            {
                                try
                                {
                                    ReceivedLogEventsStartTime =
                                        new DateTime(
                                            year: events[1] + 2000,
                                            month: events[2],
                                            day: events[3],
                                            hour: events[4],
                                            minute: events[5],
                                            second: events[6]);
                                }
                                catch (Exception e)
                                {
                                    logger.Error(e);
                                    LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                                    ReceivedLogEventsStartTime = RecoverIncorrectDateTime(events[1],
                                                                                    events[2],
                                                                                    events[3],
                                                                                    events[4],
                                                                                    events[5],
                                                                                    events[6]);
                                }
                                Event = new LogEvent(0xA5,
                                         ReceivedLogEventsStartTime,
                                         events.GetRange(7, 5+32+15).ToArray());
                                events.RemoveRange(0, 59);
                                newEvents.Add(Event);
                            }
                            else
                            {
                                logger.Debug("event is not complete, saving partialHeader");
                                partialHeader = new List<byte>(events);
                                events.Clear();
                            }
                        

                        break;
                        

                    // Any other type is decoded as a 5-byte offset record, but only after a
                    // timestamp has been set. Otherwise, or when fewer than 5 bytes remain, the
                    // rest of the packet is discarded rather than held back.
                    default:
                        if (events.Count >= 5 && ReceivedLogEventsStartTime.Year != 1)
                        {
                            Event = CreateDefaultLogEventFromRawData(events);

                            events.RemoveRange(0, 5);
                            newEvents.Add(Event);
                        }
                        else
                        {
                            events.Clear();
                        }
                        break;
                }
            }
            // Events are added only after the whole packet is parsed. A record split across
            // packets shows up when the next packet completes it.
            TotalLogEventList.AddRange(newEvents);
        }

        /// <summary>
        /// For example, year 13, month 2 and day 30 keep year and month, but 2013 February has 28
        /// days, so the result is 2013-02-01.
        /// </summary>
        private DateTime RecoverIncorrectDateTime(byte year, byte month, byte date, byte hours, byte minutes, byte seconds)
        {
            // Each field out of range is replaced by a fixed default so a DateTime can still be
            // built. A day that does not exist in the month is also replaced.
            if (year > 50)
            {
                year = 12;
            }
            if (month > 12 || month == 0)
            {
                month = 1;
            }
            // Checked against the already-corrected year and month, so DaysInMonth always gets
            // valid arguments.
            if (date > DateTime.DaysInMonth(year + 2000, month) || date == 0)
            {
                date = 1;
            }
            if (hours >= 24)
            {
                hours = 0;
            }
            if (minutes >= 60)
            {
                minutes = 0;
            }
            if (seconds >= 60)
            {
                seconds = 0;
            }
            return new DateTime(year: year + 2000,
                month: month,
                day: date,
                hour: hours,
                minute: minutes,
                second: seconds);

        }

        /// <summary>
        /// Bytes 1 and 2 are a little-endian offset in seconds from ReceivedLogEventsStartTime, and
        /// bytes 3 and 4 are the data. For 0x34, 0x2C, 0x01, 0xAA, 0xBB the offset is 0x012C = 300,
        /// so the event is 5 minutes after the base time with data AA BB.
        /// </summary>
        private LogEvent CreateDefaultLogEventFromRawData(List<byte> eventData)
        {
            UInt16 seconds = (UInt16)((eventData[2] << 8) + eventData[1]);
            DateTime newDateTime = ReceivedLogEventsStartTime.AddSeconds(seconds);
            return new LogEvent((int)eventData[0], newDateTime, eventData.GetRange(3, 2).ToArray());
        }
    }
}
