using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CytaDor.Communication;
using CytaDor.Communication.Messages;
using CytaDor.Utilities;

namespace CytaDor.Devices
{
    /// <summary>
    /// Delegate declarations
    /// </summary>
    /// <param name="device"></param>
    public delegate void MiwiDeviceEvent(IMiwiUnit device);

    /// <summary>
    /// Base class for units reached through a dongle. It tracks the software version, counts missed
    /// responses and runs a one-shot message timeout timer.
    /// </summary>
    public class IMiwiUnit : Device
    {
        #region Event handling
        /// <summary>
        /// Event is raised when the device is removed from the program. This occurs when
        /// the device state is in removing state
        /// </summary>
        public event MiwiDeviceEvent Removed;

        /// <summary>
        /// Event is raised when no message has been received within the message timeout time. This will prompt the user
        /// </summary>
        public event MiwiDeviceEvent OnMessageTimeOutEvent;
        #endregion

        #region Variables

        public Version m_SwVersion;
        protected int m_NoConnectionCounter = 0;

        //Time to wait before alerting the user that the radio is not communicating
        protected Timer MessageTimeOutTimer;

        /// <summary>
        /// Cleared each time the timeout timer is reset, so the warning can be shown again after
        /// the next silence.
        /// </summary>
        public bool HasSentMessageTimeoutWarning;

        #endregion

        #region Get/Set
        /// <summary>
        /// Returns the software version as type Version
        /// </summary>
        public Version SwVersion
        {
            get { return m_SwVersion; }
        }

        /// <summary>
        /// Property overrides the generic set and updates the version field after setting the software version.
        /// </summary>
        public override string SoftwareVersion
        {
            get
            {
                return this._softwareVersion;
            }
            // The stored string is kept as given. Only the leading run of digits and dots is
            // parsed, so "1.2.3 dbg" gives version 1.2.3.
            set
            {
                //Split sw version since it sometimes contains debug version splitted by a space
                this._softwareVersion = value;
                try
                {
                    // Characters 48 to 57 are '0' to '9'. Parsing throws when the prefix is empty,
                    // has only one part, or ends with a dot, for example "1." or "abc".
                    m_SwVersion = new Version(new String(_softwareVersion.TakeWhile(x => (x > 47 && x < 58) || x == '.').ToArray()));
                }
                catch (Exception e)
                {
                    LordaDexMessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, true);
                    LordaDexMessageBox.Show("Error in software version, pause debug, go into thread and find out why this happens", true);
                    logger.Debug(e.Message + Environment.NewLine + e.StackTrace);
                    m_SwVersion = new Version(0,0,0,0);
                }
            }
        }

        public virtual EUIObject EUI
        {
            get
            {
               
                return _eui;
            }
            
            set
            {
                _eui = value;
            }
        }

        /// <summary>
        /// Gets the dongle which the miwi device is connected to. 
        /// </summary>
        public virtual Dongle Dongle
        {
            get;
            set;
        }

        /// <summary>
        /// Sequencenumber counter for transmitting 
        /// </summary>
        public virtual ushort sequencenumberTx { get; set; }

        /// <summary>
        /// To be overriden by child class.
        /// </summary>
        protected virtual int MessageTimeoutTime
        {
            // Subclasses that use MessageTimeoutTimerReset must override this, otherwise the reset
            // throws.
            get { throw new NotImplementedException("Property not overriden child class"); }
           
        }
        #endregion

        #region Constructors

        public IMiwiUnit()
        {
            //Initialize members
            m_SwVersion = null;
            // The timer is created without a due time, so it does not fire until it is reset or
            // changed.
            MessageTimeOutTimer = new Timer(this.OnMessageTimeOutHandler);
        }



        /// <summary>
        /// Is called when timer expires
        /// </summary>
        /// <param name="obj"></param>
        private void OnMessageTimeOutHandler(object obj)
        {
            // This runs on a thread-pool thread, so handlers must marshal any GUI work themselves.
            this.InvokeOnMessageTimeOutEvent(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the counter for the number of times no response has been received. 
        /// </summary>
        /// <returns></returns>
        public int GetNoConnectionCounter()
        {
            lock (this.InternalLockObject)
            {
                return this.m_NoConnectionCounter;
            }
        }

        /// <summary>
        /// Increases the number of times no response has been received
        /// </summary>
        /// <returns></returns>
        public bool NoConnectionCountIncrease()
        {
           
            lock ( this.InternalLockObject )
            {
                this.m_NoConnectionCounter++;
            }

            return true;
        }

        /// <summary>
        /// Resets the number of times no response has been received. 
        /// </summary>
        /// <returns></returns>
        public bool NoConnectionCountReset()
        {
            lock (this.InternalLockObject)
            {
                this.m_NoConnectionCounter = 0;
            }
            return true;
        }

        /// <summary>
        /// Stops the message timeout timer.
        /// </summary>
        public virtual void MessageTimeoutTimerStop()
        {
            lock (this.InternalLockObject)
            {
                MessageTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Resets the message timeout timer. This should occur when message has been received. 
        /// </summary>
        public virtual void MessageTimeoutTimerReset()
        {
            lock (this.InternalLockObject)
            {
                HasSentMessageTimeoutWarning = false;
                // Starts a single shot after MessageTimeoutTime milliseconds. The period is
                // infinite, so a further timeout needs another reset.
                MessageTimeOutTimer.Change(MessageTimeoutTime, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Used to change the time to wait before abort communication process.
        /// </summary>
        /// <param name="time">Time in milliseconds</param>
        public virtual void MessageTimeoutTimerChange(int time)
        {
            lock (this.InternalLockObject)
            {
                // Sets a one-shot due time, like the reset, but leaves
                // HasSentMessageTimeoutWarning unchanged.
                MessageTimeOutTimer.Change(time, Timeout.Infinite);
            }
        }


        /// <summary>
        /// Removes the miwi device. The device is not shut down, use ShutDownAndRemove for this. 
        /// </summary>
        public virtual void Remove()
        {

            // Teardown runs under the instance lock so that the counter and timer methods cannot
            // run part way through it.
            lock (this.InternalLockObject)
            {
                if (MessageTimeOutTimer != null)
                {
                    MessageTimeoutTimerStop();
                }

                // Removed is raised before the fields are cleared, so handlers still see the EUI
                // and dongle.
                this.InvokeRemoved(this);

                //Clear every variable
                m_SwVersion = null;
                _eui = null;
                Dongle = null;
                this.Removed = null;
                this.OnMessageTimeOutEvent = null;
                // Dispose(WaitHandle) signals once any running callback has finished. Waiting here
                // means no timeout event arrives after removal.
                using (ManualResetEvent mutex = new ManualResetEvent(false))
                {
                    if (MessageTimeOutTimer != null)
                    {
                        if (MessageTimeOutTimer.Dispose(mutex))
                        {
                            mutex.WaitOne();
                            MessageTimeOutTimer = null;
                        }
                    }
                }
                Enabled = false;
                // After this the lock object is null, so any later counter or timer call on this
                // instance fails at its lock statement.
                this.InternalLockObject = null;
            }

        }

        /// <summary>
        /// Method invokes the  display string changed handler which again updated the 
        /// GUI
        /// </summary>
        public virtual void DisplayStringChanged()
        {
            this.InvokeDisplaystringChanged(this);
        }


        /// <summary>
        /// Method used to send messages
        /// </summary>
        /// <param name="message"></param>
        public virtual void SendMessage(byte[] message)
        {
            new RadioTxMessage(this, message).Send();
        }

        /// <summary>
        /// Messages are sent one by one in list order, each through its own RadioTxMessage.
        /// </summary>
        public virtual void SendMessage(List<byte[]> messageList)
        {
            foreach (byte[] message in messageList)
            {
                SendMessage(message);
            }
        }

        /// <summary>
        /// Method compares the version of the device to a given version using an enumerator:
        /// 
        /// 10 = Device version is greater than compared version,
        ///  0 = Device version is equal to compared version,
        /// -10 = Device version is less than compared version,
        /// -110 = Version comparison failed, SwVersion is not set, somethings is a miss,
        ///   
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public int CompareVersion(Version version)
        {
            // The result is -110 only when SwVersion is null, which is before any version has been
            // set or after Remove.
            if (this.SwVersion != null)
            {
                if (this.SwVersion == version)
                    return 0;

                if (this.SwVersion < version)
                    return -10;

                if (this.SwVersion > version)
                    return 10;
            }
            return -110;
        }



        /// <summary>
        /// Sends shut down to given device
        /// </summary>
        public virtual bool ShutDownAndRemove()
        {
           // The base class never shuts down a unit. Subclasses decide whether to do so.
           return false;
        }

        /// <summary>
        /// Calls the radio to whether to remove this device
        /// </summary>
        public void RemoveFromDongle()
        {
            // The request goes through only for dongles that are ISTransiever. For any other
            // dongle, or when the dongle is null, nothing happens.
            if (Dongle != null)
            {
                if (Dongle is ISTransiever)
                {
                    // Bluetooth Dongle is not a BT Transciever!
                    (Dongle as ISTransiever).RequestRemoveMiwiDevice(EUI);
                }
            }
        }
        #endregion

        #region event handling
        protected void InvokeRemoved(IMiwiUnit unit)
        {
            if (Removed != null)
            {
                Removed(unit);
            }
        }

        protected void InvokeOnMessageTimeOutEvent(IMiwiUnit unit)
        {
            if (OnMessageTimeOutEvent != null)
            {
                OnMessageTimeOutEvent(unit);
            }
        }
        #endregion

    }
}
