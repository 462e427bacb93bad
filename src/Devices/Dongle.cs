/*
 * Tracks the MiWi units reachable through a USB serial dongle, one per EUI, and drops units that
 * keep timing out. AddMiwiDevice registers a unit once, subscribes to its timeout and removal
 * events and raises FoundNewMiwiUnit. Each timeout either records a strike and restarts the unit's
 * timer or, once its counter reaches m_StrikeOut, removes it. Every removal ends in DeviceRemoved,
 * which takes the unit out of the collection under a lock shared by all Dongle instances and
 * detaches both handlers.
 */
namespace CytaDor.Devices
{
    using System.Collections.ObjectModel;
    using System.Linq;

    using CytaDor.Communication.LordaDexSerialPort;
    using CytaDor.Communication.Messages;

    using Microsoft.Win32;

    public class Dongle : USBSerialDevice
    {
        #region Protected Fields

        protected ObservableCollection<IMiwiUnit> m_connectedMiwiDevices;

        #endregion

        #region Events

        public event MiwiDeviceEvent FoundNewMiwiUnit;

        #endregion

        #region Public Properties

        public ObservableCollection<IMiwiUnit> ConnectedMiwiDevices
        {
            get
            {
                return m_connectedMiwiDevices;
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// A unit whose no-connection counter is below this value gets a strike on timeout; at 2 or
        /// more the next timeout removes it.
        /// </summary>
        protected int m_StrikeOut = 2;

        #endregion

        #region Constructors and Destructors

        public Dongle(ISerialport serialport)
            : base(serialport)
        {
            m_connectedMiwiDevices = new ObservableCollection<IMiwiUnit>();
        }

        #endregion

        #region Public Methods and Operators

        public void AddMiwiDevice(IMiwiUnit device)
        {
            var added = false;
            // The EUI check and the insert share one lock so the same EUI cannot be added twice;
            // handlers are attached only when this call inserted, so a duplicate call adds no
            // second subscription.
            lock (DongleLock)
            {
                if (m_connectedMiwiDevices?.FirstOrDefault(f => f.EUI == device.EUI) == null)
                {
                    m_connectedMiwiDevices?.Add(device);
                    added = true;
                }
            }

            if (added)
            {
                device.OnMessageTimeOutEvent += OnMiwiDeviceMessageTimeOut;
                device.Removed += DeviceRemoved;

                RaiseEvent(DongleEvents.FoundNewMiwiUnit, device);
            }
        }

        #endregion

        protected virtual void RemoveMiwiDevice(IMiwiUnit device)
        {
            // Detaching first means a Removed event raised later by device.Remove() no longer
            // reaches this dongle.
            DeviceRemoved(device);
            device.Remove();
        }

        private void DeviceRemoved(IMiwiUnit device)
        {
            lock (DongleLock)
            {
                m_connectedMiwiDevices?.Remove(device);
            }

            device.OnMessageTimeOutEvent -= OnMiwiDeviceMessageTimeOut;
            device.Removed -= DeviceRemoved;
        }

        protected virtual void OnMiwiDeviceMessageTimeOutStrike(IMiwiUnit device)
        {
        }

        protected virtual void OnMiwiDeviceMessageTimeOut(IMiwiUnit device)
        {
            if (device.GetNoConnectionCounter() >= m_StrikeOut)
            {
                RemoveMiwiDevice(device);
            }
            else
            {
                // A strike disables the unit, counts it and lets subclasses react, then restarts
                // the timer so a further timeout can arrive.
                device.Enabled = false;
                device.NoConnectionCountIncrease();
                OnMiwiDeviceMessageTimeOutStrike(device);
                device.MessageTimeoutTimerReset();
            }
        }

        public virtual IMiwiUnit GetDeviceFromEUI(EUIObject eui)
        {
            // Returns null when no unit matches or after Dispose has nulled the collection.
            return m_connectedMiwiDevices?.FirstOrDefault(f => f.EUI == eui);
        }

        #region Methods

        protected void RaiseEvent(DongleEvents e, object data = null)
        {
            if (e == DongleEvents.FoundNewMiwiUnit && FoundNewMiwiUnit != null)
            {
                FoundNewMiwiUnit((IMiwiUnit)data);
            }
        }

        protected enum DongleEvents
        {
            MiwiDeviceRemoved, 
            FoundNewMiwiUnit
        }

        private static object _dongleLock = new object();

        private static object DongleLock
        {
            get
            {
                if (_dongleLock == null)

                {
                    _dongleLock = new object();
                }

                return _dongleLock;
            }
        }

        public virtual void SendRadioMessage(RadioTxMessage message)
        {
        }

        public override void HandleDeviceRxData(Message RxMessage)
        {
        }

        public override void Dispose()
        {
            if (m_connectedMiwiDevices != null)
            {
                // Walks backward because each RemoveMiwiDevice call removes that item, which keeps
                // the lower indexes valid.
                for (var i = m_connectedMiwiDevices.Count - 1; i >= 0; i--)
                {
                    RemoveMiwiDevice(m_connectedMiwiDevices[i]);
                }
            }

            // Afterwards the null-conditional calls on the collection do nothing.
            m_connectedMiwiDevices = null;
            base.Dispose();
        }

        #endregion
    }
}
