using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using NLog;
using CytaDor.Properties;

namespace CytaDor.Devices
{
    public class Device : INotifyPropertyChanged
    {
        protected EUIObject _eui;
        protected string _softwareVersion;
        protected Boolean _grayOutDevice;
        protected Boolean _pendingReconnection;
        protected Boolean _configurationReadError;
        protected Boolean _isBusy;
        protected bool _isReadingFromFile;

        #region events and event invocation
        public event DeviceEvent DisplaystringChangedEvent;
        public event DeviceEvent DeviceReconnectedEvent;
        public void InvokeDisplaystringChanged(Device unit)
        {
            if (DisplaystringChangedEvent != null) DisplaystringChangedEvent(unit);
        }

        public void InvokeDeviceReconnected(Device unit)
        {
            if (DeviceReconnectedEvent != null) DeviceReconnectedEvent(unit);
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        public virtual bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                // Turning a device off also greys it out, and turning it back on ungreys it.
                GrayOutDevice = !_enabled;
            }
        }

        public Boolean PendingReconnection
        {
            get
            {
                return _pendingReconnection;
            }
            protected set
            {
                // The field is written under the lock, but the notification is raised outside it,
                // so handlers never run while the lock is held.
                lock (InternalLockObject)
                {
                    _pendingReconnection = value;
                }

                NotifyPropertyChanged("PendingReconnection");
            }
        }



        public Boolean GrayOutDevice
        {
            get
            {
                return _grayOutDevice;
            }
            protected set
            {
                lock (InternalLockObject)
                {
                    _grayOutDevice = value;
                }

                NotifyPropertyChanged("GrayOutDevice");
            }
        }

        public Boolean ConfigurationRead
        {
            get
            {
                return _configurationRead;
            }
            protected set
            {
                lock (InternalLockObject)
                {
                    _configurationRead = value;
                }

                NotifyPropertyChanged("ConfigurationRead");
            }
        }

        public Boolean ConfigurationReadError
        {
            get
            {
                return _configurationReadError;
            }
            protected set
            {
                lock (InternalLockObject)
                {
                    _configurationReadError = value;
                }

                NotifyPropertyChanged("ConfigurationReadError");
            }
        }

        public virtual string DisplayString
        {
            get
            {
                return "";
            }
        }       

        public virtual string SoftwareVersion
        {
            get
            {
                return _softwareVersion;
            }
            set
            {
                _softwareVersion = value;
                // The base raises only DisplaystringChanged. NLight overrides this setter to raise
                // PropertyChanged instead.
                InvokeDisplaystringChanged(this);
            }
        }

        public virtual uint NorbelorMessageSize
        {
            get
            {
                return _norbelorMessageSize;
            }
            set
            {
                _norbelorMessageSize = value;
            }
        }

        public virtual bool AnySettingsChanged
        {
            get
            {
                return false;
            }
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
            }
        }

        public bool IsReadingFromFile
        {
            get
            {
                return _isReadingFromFile;
            }
            set
            {
                _isReadingFromFile = value;
            }
        }

        public EUIObject EUI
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
        /// Unique device identifier. 0 - 255   Vpad = 0, BacLink = 1, ModLink USB = 2, ModLink Serial = 3, ModLink Bluetooth = 4, Garratix RS = 5, Garratix USB = 6 , Bacmon = 7 , InsAnsw7 = 8 ....
        /// Do not use enum because of wide range of new devices
        /// The device type can be retrieved from the NorbelorProtocol when working with this protocol
        /// Implemented as virtual to facilitate more specific control in devices where this is applicable.
        /// </summary>
        public virtual byte DeviceType { get; set; }

        public virtual bool SupportsConfigurationFile
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Method to get the current sequence number before incrementing. It is assumed that a message is sent immediately after a call to GetNorbelorSequenceNumber()
        /// Should be overridden in case of another way to calculate sequence number (Apollo for example)
        /// </summary>
        /// <returns>Sequence number in byte format</returns>
        public virtual byte GetNorbelorSequenceNumber()
        {
            // Returns the value without changing it. It is the number of the last message sent, or
            // 255 before any has been sent.
            return _norbelorSequenceNumber;
        }

        /// <summary>
        /// This method increments the sequence number by one and returns the new value
        /// Should be overridden in case of another way to calculate sequence number (Apollo for example)
        /// </summary>
        /// <returns></returns>
        public virtual byte GetNextNorbelorSequenceNumber()
        {
            // Pre-increment, so the new value is returned. The byte wraps from 255 to 0.
            return ++_norbelorSequenceNumber;
        }

        /// <summary>
        /// Starts at 255 so that the first GetNextNorbelorSequenceNumber wraps the byte to 0. After
        /// that the number runs 0..255 and wraps again.
        /// </summary>
        private byte _norbelorSequenceNumber = 255;

        protected SynchronizationContext context = new SynchronizationContext();
        protected object InternalLockObject = new object();
        protected static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Default message size. NLight also falls back to it when the unit reports a size outside
        /// 64..1024.
        /// </summary>
        private uint _norbelorMessageSize = 64;

        protected bool _enabled = true;
        /// <summary>
        /// Starts true; NLight sets it to false only while a configuration read is expected.
        /// </summary>
        protected bool _configurationRead = true;

        public static Color GrayOutColor = Color.Gray;
        public static Color ActiveUnitColor = Color.Black;
        public static Color ReconnectingColor = Color.Blue;

        public void SetSynchronizationContext(SynchronizationContext context = null)
        {
            if (context == null)
            {
                // Passing null brings back the default context instead of leaving context null,
                // which would make NotifyPropertyChanged send nothing.
                this.context = new SynchronizationContext();
            }
            else 
            {
                this.context = context;
            }            
        }

        protected void NotifyPropertyChanged(String fieldName)
        {
            try
            {
                if (context != null)
                    context.Post(o =>
                        {
                            if (PropertyChanged != null)
                            {
                                this.PropertyChanged(this, new PropertyChangedEventArgs(fieldName));
                            }
                        },
                        null);

            }
            catch (Exception ex)
            {
                Device.logger.Error(ex);

                if (ex.InnerException != null)
                {
                    Device.logger.Error(ex.InnerException.Message);
                }
            }
        }

        public virtual void SetUninitializedProperty(string propertyName, Object value)
        {
        }

        public virtual void ResetSettingChanged()
        {
        }

        public virtual string GetMessageForDeviceSettingsChanged()
        {
            return string.Empty;
        }
    }
}
