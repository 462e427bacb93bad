/*
 * Pushes a language translation to a radio unit through an exchange driven by the unit's requests.
 * StartLanguageTransmission sends the language name. Sender_MsgListSendReply then parses each
 * reply from the unit: it answers a requested string id with that entry's text, or reports success
 * when the unit signals completion. All state is static, so one transfer is tracked at a time: the
 * unit, the translation, the running flag and a one-shot no-reply timer. Every send restarts the
 * timer; each expiry prompts the unit again with a resume message, and after repeated silence the
 * failure event is raised.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Communication.MessageListSender;
using CytaDor.Devices;
using CytaDor.Language.BacLanguage.StorageObjects;

namespace CytaDor.Language.BacLanguage
{
    public class BacLanguageTransmission
    {
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Counts consecutive timer expiries. It is reset to 0 when the timer is set up and
        /// whenever a requested translation is sent.
        /// </summary>
        private static int _no_reply_count = 0;
        private static IMiwiUnit _miwiUnit;
        private static LanguageTranslation _language;
        /// <summary>
        /// Cleared by Stop. While false, replies are ignored and the next timer expiry raises
        /// Transferfailed without prompting the unit again.
        /// </summary>
        private static bool _isRunning = false;

        /// <summary>
        /// Expiries 1 to 9 each send a resume message; the 10th raises Transferfailed.
        /// </summary>
        private const int _no_reply_opurtunities = 10;
        private static Timer _noReplyTimer;
        /// <summary>
        /// Milliseconds the unit has to answer before the timer fires, used as a one-shot due time.
        /// </summary>
        private const int _no_reply_time = 190;

        public static event BacLanguageTransmissionEventHandler TransferSuccess;
        public static event BacLanguageTransmissionEventHandler Transferfailed;
        public static event BacLanguageTransmissionEventHandler TransferReply;

        /// <summary>
        /// Does not stop the timer, so a pending expiry still fires and then reports failure.
        /// </summary>
        public static void Stop()
        {
            _isRunning = false;
        }

        public static void StartLanguageTransmission(string languageName, LanguageTranslation translation, IMiwiUnit miWiDevice)
        {
            // Must run before StartNoReplyTimer below, because it creates the timer on first use.
            // It also cancels any expiry left from a previous transfer and resets the count.
            initiateTimer();
            _isRunning = true;
            _miwiUnit = miWiDevice;
            _language = translation;

            List<Message> messageList = new List<Message>();
            RadioTxMessage msg = new RadioTxMessage(_miwiUnit);

            // All messages share the same three leading bytes. The fourth byte is 0x00 here, 0x03
            // for a translation and 0x05 for a resume.
            msg.AddByte(0x12); msg.AddByte(0x38); msg.AddByte(0x0C); msg.AddByte(0x00);
            // The name is encoded in code page 1252 and followed by a zero byte.
            msg.AddDataArray(Encoding.GetEncoding(1252).GetBytes(languageName));
            msg.AddByte(0);
            messageList.Add(msg);

            // Every sender built in this class sends its fail and reply callbacks to the same
            // static handlers, so a reply to any message lands in Sender_MsgListSendReply.
            BacMessageListDataSender sender = new BacMessageListDataSender(_miwiUnit, messageList, OptionManager.GetOptionFormString("FailedToSetLanguage"), OptionManager.GetOptionFormString("SuccessSetLanguage"));
            sender.MsgListSendFail += Sender_MsgListSendFail;
            sender.MsgListSendReply += Sender_MsgListSendReply;

            StartNoReplyTimer();
            sender.StartTransmission();
        }

        /// <summary>
        /// Parses a unit reply. Byte 2 is the command, and bytes 3 and 4 hold a little-endian
        /// string id that indexes Translations. For example, bytes 3 = 0x2A and 4 = 0x01 give id
        /// 0x012A = 298, which is answered only if Translations.Count &gt; 298.
        /// </summary>
        private static void Sender_MsgListSendReply(Object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            // The device comes from the sender that received the reply. If it cannot be found it
            // stays null, and SendSingleTranslation then sends nothing.
            IMiwiUnit device = null;
            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender tempSender = sender as BacMessageListDataSender;
                if (tempSender.TargetDevice != null && tempSender.TargetDevice is IMiwiUnit)
                {
                    device = tempSender.TargetDevice as IMiwiUnit;
                }
            }

            // Replies that arrive after Stop are dropped.
            if (_isRunning == true)
            {
                try
                {
                    int idx = 2;

                    // Command values other than 0x01, 0x05 and 0x02 are ignored. A reply too short
                    // for the bytes read throws IndexOutOfRangeException, which the catch below
                    // logs.
                    switch (receivedData[idx++])
                    {
                        case 0x01:
                            {
                                ushort stringId = (ushort)(receivedData[idx++] + (receivedData[idx++] << 8));
                                if (stringId < _language.Translations.Count)
                                {
                                    // Answers the request and raises TransferReply with the same
                                    // id and text. An out-of-range id raises Transferfailed with
                                    // that id instead.
                                    SendSingleTranslation(device, stringId, _language.Translations[stringId].Text);
                                    TransferReply?.Invoke(device, stringId, _language.Translations[stringId].Text);
                                }
                                else
                                    Transferfailed?.Invoke(device, stringId, null);
                            }
                            break;

                        case 0x05:
                            {
                                // Same answer as 0x01, but TransferReply is not raised.
                                ushort stringId = (ushort)(receivedData[idx++] + (receivedData[idx++] << 8));
                                if (stringId < _language.Translations.Count)
                                    SendSingleTranslation(device, stringId, _language.Translations[stringId].Text);
                                else
                                    Transferfailed?.Invoke(device, stringId, null);
                            }
                            break;

                        case 0x02:
                            {
                                // Stopping the timer ends the re-prompting. TransferSuccess
                                // carries id 0 and no text.
                                StopNoReplyTimer();
                                TransferSuccess?.Invoke(device, 0, null);
                            }
                            break;
                    }
                }
                catch (Exception exe)
                {
                    // Any exception is only logged, including one thrown by an event handler, so
                    // the transfer is not reported as failed here.
                    logger.Error(exe.Message);
                }
            }
        }

        private static void Sender_MsgListSendFail(Object sender, int nrOfSentMessages, string failString)
        {
            IMiwiUnit device = null;
            if (sender is BacMessageListDataSender)
            {
                BacMessageListDataSender tempSender = sender as BacMessageListDataSender;
                if (tempSender.TargetDevice != null && tempSender.TargetDevice is IMiwiUnit)
                {
                    device = tempSender.TargetDevice as IMiwiUnit;
                }
            }

            // Passes ushort.MaxValue as the id rather than a string id taken from a reply.
            Transferfailed?.Invoke(device, ushort.MaxValue, null);
        }

        private static void SendSingleTranslation(IMiwiUnit miwiUnit, ushort stringId, String translatedString)
        {
            if (miwiUnit != null)
            {
                // A request from the unit counts as progress, so the expiry count starts over.
                _no_reply_count = 0;
                List<Message> messageList = new List<Message>();
                RadioTxMessage msg = new RadioTxMessage(miwiUnit);

                msg.AddByte(0x12); msg.AddByte(0x38); msg.AddByte(0x0C); msg.AddByte(0x03);
                // The string id is written low byte first, the same order in which replies are
                // parsed. The text follows in code page 1252 with a trailing zero byte.
                msg.AddByte((byte)stringId);
                msg.AddByte((byte)(stringId >> 8));
                msg.AddDataArray(Encoding.GetEncoding(1252).GetBytes(translatedString));
                msg.AddByte(0);
                messageList.Add(msg);

                BacMessageListDataSender sender = new BacMessageListDataSender(miwiUnit, messageList, OptionManager.GetApplicationMessageString("LogDownloadFailed"), OptionManager.GetApplicationMessageString("LogDownloadCompleted"));
                sender.MsgListSendFail += Sender_MsgListSendFail;
                sender.MsgListSendReply += Sender_MsgListSendReply;

                StartNoReplyTimer();
                sender.StartTransmission();
            }
        }

        /// <summary>
        /// Prompts the unit stored by StartLanguageTransmission with the header plus 0x05 and no
        /// payload, and re-arms the timer.
        /// </summary>
        private static void SendResumeTranslation()
        {
            List<Message> messageList = new List<Message>();
            RadioTxMessage msg = new RadioTxMessage(_miwiUnit);

            msg.AddByte(0x12); msg.AddByte(0x38); msg.AddByte(0x0C); msg.AddByte(0x05);
            messageList.Add(msg);

            BacMessageListDataSender sender = new BacMessageListDataSender(_miwiUnit, messageList, OptionManager.GetApplicationMessageString("LogDownloadFailed"), OptionManager.GetApplicationMessageString("LogDownloadCompleted"));
            sender.MsgListSendFail += Sender_MsgListSendFail;
            sender.MsgListSendReply += Sender_MsgListSendReply;

            StartNoReplyTimer();
            sender.StartTransmission();
        }

        private static void initiateTimer()
        {
            // The timer is created once and reused by later transfers.
            if (_noReplyTimer == null)
                _noReplyTimer = new Timer(NoReplyTimerCallback);

            StopNoReplyTimer();
            _no_reply_count = 0;
        }

        private static void StartNoReplyTimer()
        {
            // One-shot: the timer fires once after _no_reply_time ms, and each send re-arms it.
            _noReplyTimer.Change(_no_reply_time, Timeout.Infinite);
        }

        private static void StopNoReplyTimer()
        {
            _noReplyTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it can interleave with reply handling. Each expiry
        /// either re-sends a resume, which re-arms the timer, or raises Transferfailed with id 0.
        /// After Transferfailed the timer is not restarted.
        /// </summary>
        private static void NoReplyTimerCallback(object state)
        {
            if (!_isRunning)
            {
                Transferfailed?.Invoke(_miwiUnit, 0, null);
                return;
            }

            _no_reply_count++;
            if (_no_reply_count < _no_reply_opurtunities)
                SendResumeTranslation();
            else
                Transferfailed?.Invoke(_miwiUnit, 0, null);
        }
    }
}
