using System;
using System.Collections.Generic;
using System.Linq;
using CytaDor.Communication.Messages;
using CytaDor.Devices;
using System.Threading.Tasks;
using System.Threading;
using CytaDor.Utilities;

namespace CytaDor.Communication.MessageListSender
{
    /// <summary>
    /// Sends a list of messages to the target device.
    /// Expects a reply after each sent message.
    /// Handles retransmissions;
    /// </summary>
    public abstract class MessagesListSender
    {
        public int PacketSendCounter { get; set; }
        public USBSerialDevice TargetDongle { get; set; }

        #region private member
        private enum PulseType { TimeOut, MessageRecieved, StopTrasmission, UsbDeviceRemoved, TrasmissionEnd };
        private List<PulseType> _pulses;
        private List<Message> _messagesReceived;
        #endregion

        #region protected member
        protected const int MAX_RESEND_ATTEMPTS = 25;
        protected List<Message> messagesToSend;
        protected System.Threading.Timer msgSendFailTimeOutTimer;
        protected byte failCounter;
        protected byte resendFailCounter;
        protected byte? LastMessageSequenceNumber;
        protected static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        protected bool detached;
        protected bool resendOnError;
        private readonly object _lock = new object();


        protected string SuccessText;
        protected string FailureText;
        protected Device _targetDevice;
        protected String _parameterNotSupportedText;
        #endregion

        #region public members

        public Device TargetDevice
        {
            get
            {
                return _targetDevice;
            }
        }

        #endregion

        protected int ReSendTime = 500;

        /// <summary>
        /// Event raised when the sucess message list finished sending.
        /// </summary>
        public event OnMessageListSendSuccess MsgListSendSuccess;

        /// <summary>
        /// Event raised when an error occured when sending a message in the message list.
        /// </summary>
        public event OnMessageListSendFail MsgListSendFail;

        /// <summary>
        /// Event raised when contents that needs to be logged has been received. Used for reading memory.
        /// </summary>
        public event OnMessageListSendReply MsgListSendReply;

        public event OnMessageListSendNotSupported MsgListSendParamNotSupported;

        /// <summary>
        /// Event raised when the sender thread is forcabely terminated.
        /// </summary>
        public event OnThreadAborted ThreadAborted;

        /// <summary>
        /// The object protection.
        /// </summary>
        protected Mutex objectProtector = new Mutex();

        //Constructor
        public MessagesListSender(Device targetDevice, List<Message> messagesList, string failureText, string successText, string paramNotSupported)
        {
            _pulses = new List<PulseType>();
            SuccessText = successText;
            FailureText = failureText;
            _parameterNotSupportedText = paramNotSupported;
            messagesToSend = messagesList;
            _messagesReceived = new List<Message>();
            if (messagesList != null)
            {
                // The dongle is taken from the first message, so a non-null list must hold at
                // least one element or indexing throws.
                TargetDongle = messagesList[0]?.senderDevice;
            }
            _targetDevice = targetDevice;
            TimerCallback t = new TimerCallback(OnTimerTimeout);
            msgSendFailTimeOutTimer = new System.Threading.Timer(t, null, Timeout.Infinite, Timeout.Infinite);
        }

        //destructor
        ~MessagesListSender()
        {
            HandleDetatch();
        }

        //public members
        /// <summary>
        /// Starts the message sending thread
        /// </summary>
        public virtual void StartTransmission()
        {
            // Subscribing before the worker starts means a reply to the first message cannot
            // arrive unheard.
            TargetDongle.MessageReceived += port_MessageRecievedEvent;
            Task.Factory.StartNew(() => this.StartThreadTrasmission());
        }

        /// <summary>
        /// Stops/aborts the message sedning thread
        /// </summary>
        public void Stop()
        {
            MonitorPulse(PulseType.StopTrasmission);
        }

        /// <summary>
        /// Detaches the message sending thread
        /// </summary>
        public void Detatch()
        {
            MonitorPulse(PulseType.TrasmissionEnd);
        }

        public void ChangeSendTimeoutTime(int time)
        {
            ReSendTime = time;
        }

        ///<summary>
        /// Resends the message until the maximum number of attempts is reached.
        ///</summary>
        protected virtual void ResendOnError(string errorMessage)
        {
            if (resendOnError)
            {
                if (failCounter < MAX_RESEND_ATTEMPTS)
                {
                    failCounter++;
                    SendMessage();
                }
                else
                {
                    LordaDexMessageBox.Show(errorMessage, true);
                    onMsgSendEnd(false);
                }
            }
            else
            {
                LordaDexMessageBox.Show(errorMessage, true);
                onMsgSendEnd(false);
            }
        }

        ///<summary>
        /// Called when the sending of the list of messages has ended.
        ///</summary>
        protected virtual void HandleMsgSendEnd(bool success)
        {
            objectProtector.WaitOne();
            //1) Stop the time out timer
            msgSendFailTimeOutTimer.Change(-1, -1);
            objectProtector.ReleaseMutex();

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

            //5) Clear message list
            objectProtector.WaitOne();
            if (messagesToSend != null)
            {
                messagesToSend.Clear();
            }
            objectProtector.ReleaseMutex();
        }

        /// <summary>
        /// Ends the sending of the message list and detaches the sending thread.
        /// </summary>
        /// <param name="success"></param>
        protected void onMsgSendEnd(bool success)
        {
            HandleMsgSendEnd(success);
            MonitorPulse(PulseType.TrasmissionEnd);
        }

        /// <summary>
        /// Called when the fail timer elapses commonly due to timeout.
        /// </summary>
        protected virtual void HandleTimerTimeoutEvent(object o)
        {
            // Either counter reaching MAX_RESEND_ATTEMPTS (25) ends the list as a failure instead
            // of resending.
            if (failCounter < MAX_RESEND_ATTEMPTS && resendFailCounter < MAX_RESEND_ATTEMPTS)
            {
                objectProtector.WaitOne();
                //A common reason of an exception here is because another thread is sending data at the same time (== which is impossible=no CSMA).
                if ((TargetDongle != null) && (msgSendFailTimeOutTimer != null) && ((messagesToSend != null) && (messagesToSend.Count >= PacketSendCounter)))
                {
                    try
                    {
                        failCounter++;
                        SendMessage();
                    }
                    catch (Exception ee)
                    {
                        logger.Error(ee);
                        LordaDexMessageBox.Show("line timeout serialport" + Environment.NewLine + ee.Message + Environment.NewLine + ee.StackTrace, true);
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

        ///<summary>
        /// Removes attached event handlers from the mesage sent success event.
        ///</summary>
        protected virtual void ClearMsgListSendFailEventAndSubscribers()
        {
            MsgListSendFail = null;
        }

        ///<summary>
        /// Removes attached event handlers from the mesage sent fail event.
        ///</summary>
        protected virtual void ClearMsgListSendSuccessEventAndSubscribers()
        {
            MsgListSendSuccess = null;
        }

        ///<summary>
        /// Removes attached event handlers from the mesage sent reply event
        ///</summary>
        protected virtual void ClearMsgListSendReplyEventAndSubscribers()
        {
            MsgListSendReply = null;
        }

        /// <summary>
        /// Invokes the on MessageListSendFail event
        /// </summary>
        protected virtual void InvokeMsgListSendFail(object sender, int nrOfSentMessages, string failString)
        {
            MsgListSendFail?.Invoke(sender, nrOfSentMessages, failString);
        }

        /// <summary>
        /// Invokes the on MessageListSendSuccess event
        /// </summary>
        protected virtual void InvokeMsgListSendSuccess(object sender, int remainingMessagesToSend, string sucessString)
        {
            MsgListSendSuccess?.Invoke(sender, remainingMessagesToSend, sucessString);
        }

        /// <summary>
        /// Invokes the on MessageListSendReply event
        /// </summary>
        protected virtual void InvokeMsgListSendReply(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            MsgListSendReply?.Invoke(sender, receivedData, remainingMessagesToSend);
        }

        /// <summary>
        /// Invokes the on MessageListSendParamNotSupported event
        /// </summary>
        protected virtual void InvokeMsgListSendParamNotSupported(object sender, byte[] receivedData, int remainingMessagesToSend)
        {
            MsgListSendParamNotSupported?.Invoke(sender,receivedData, remainingMessagesToSend);
        }

        /// <summary>
        /// Invoke the on MessageListThreadAborted event
        /// </summary>
        protected virtual void InvokeThreadAborted(object sender)
        {
            ThreadAborted?.Invoke(sender);
        }

        /// <summary>
        /// Releases the resources held by the class.
        /// </summary>
        virtual protected void HandleDetatch()
        {
            if (detached == true)
            {
                return;
            }

            detached = true;
            //1)Dispose of the timer object
            try
            {
                using (ManualResetEvent mre = new ManualResetEvent(false))
                {
                    // Dispose(WaitHandle) returns true when it will signal the event, so waiting
                    // here ensures no timer callback is still running before the field is nulled.
                    if ((msgSendFailTimeOutTimer != null) && (msgSendFailTimeOutTimer.Dispose(mre) == true))
                    {
                        mre.WaitOne();
                        msgSendFailTimeOutTimer = null;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
            }

            //2) Set port to null
            if (TargetDongle != null)
            {
                TargetDongle.MessageReceived -= port_MessageRecievedEvent;
            }
            TargetDongle = null;

            //3) Remove event handle subscribers
            ClearMsgListSendFailEventAndSubscribers();
            ClearMsgListSendSuccessEventAndSubscribers();
            ClearMsgListSendReplyEventAndSubscribers();

            //4) Clear message list to send
            if (messagesToSend != null)
            {
                messagesToSend.Clear();
            }
            // Nulling the list is the signal other handlers test to ignore late replies.
            messagesToSend = null;
        }

        /// <summary>
        /// Sends/retransmits the run-time message (with the new paramters)
        /// </summary>
        protected virtual void SendMessage()
        {
            messagesToSend[PacketSendCounter].Send();
            msgSendFailTimeOutTimer.Change(ReSendTime, -1);
        }

        ///<summary>
        // Called when the timeout timer has elapsed
        ///</summary>
        private void OnTimerTimeout(Object o)
        {
            MonitorPulse(PulseType.TimeOut);
        }

        ///<summary>
        /// Event handler for the USB device removed event.
        ///</summary>
        protected void USBSerialDeviceRemovedEventHandler(USBSerialDevice usbSerialDevice)
        {
            MonitorPulse(PulseType.UsbDeviceRemoved);
        }

        protected void port_MessageRecievedEvent(object o, Message message)
        {
            lock (_lock)
            {
                _pulses.Add(PulseType.MessageRecieved);
                _messagesReceived.Add(message);
                Monitor.Pulse(_lock);
            }
        }

        private void StartThreadTrasmission()
        {
            // Index 0 is sent outside the retry path with failCounter reset afterwards, so the
            // first transmission never counts as a resend.
            PacketSendCounter = 0;
            messagesToSend[PacketSendCounter].Send();
            failCounter = 0;
            // One-shot timer: due time ReSendTime, period -1, so each send arms exactly one
            // timeout, e.g. 500 ms after the send.
            msgSendFailTimeOutTimer.Change(ReSendTime, -1);

            while (true)
            {
                PulseType pulse;
                lock (_lock)
                {
                    // An if rather than a loop: one Wait per pulse relies on every producer adding
                    // to _pulses before calling Monitor.Pulse.
                    if (_pulses.Count == 0)
                    {
                        Monitor.Wait(_lock);
                    }
                    pulse = _pulses[0];
                    _pulses.RemoveAt(0);
                }
                // Stop, end and removal pulses return from the loop, so after them no further
                // pulse is handled and the worker task finishes.
                if (pulse == PulseType.StopTrasmission)
                {
                    StopThread();
                    return;
                }
                else if (pulse == PulseType.TrasmissionEnd || pulse == PulseType.UsbDeviceRemoved)
                {
                    HandleDetatch();
                    return;
                }
                else if (pulse == PulseType.TimeOut)
                {
                    HandleTimerTimeoutEvent(this);
                }
                else if (_messagesReceived.Count > 0)
                {
                    Message message;
                    lock (_lock)
                    {
                        message = _messagesReceived[0];
                        _messagesReceived.RemoveAt(0);
                    }
                    HandleMessageRecievedEvent(this, message);
                }
            }
        }

        private void StopThread()
        {
            // A null list means the sender is already detached, so nothing is raised twice.
            if (messagesToSend == null)
            {
                return;
            }
            // Waits at most 1000 ms for the mutex; if a handler holds it longer, the stop does
            // nothing more.
            if (objectProtector.WaitOne(1000))
            {
                InvokeThreadAborted(this);
                msgSendFailTimeOutTimer.Change(-1, -1);
                HandleDetatch();
                objectProtector.ReleaseMutex();
            }
        }

        /// <summary>
        /// Control pulses are inserted at the front so Stop, end and timeout overtake queued
        /// replies; received-message pulses keep arrival order at the back.
        /// </summary>
        private void MonitorPulse(PulseType type)
        {
            lock (_lock)
            {
                if(type == PulseType.MessageRecieved)
                {
                    _pulses.Add(type);
                }
                else
                {
                    _pulses.Insert(0, type);
                }
                Monitor.Pulse(_lock);
            }
        }

        protected abstract void HandleMessageRecievedEvent(object o, Message message);
        protected abstract void OnReply(RadioRxMessage rxMessage);
    }
}
