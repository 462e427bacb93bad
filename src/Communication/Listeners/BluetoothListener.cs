/*
 * Repeatedly searches for Bluetooth devices and connects to those whose name starts with
 * "norbelor", raising DeviceConnected with a BluetoothDevice that wraps the connected client.
 * StartListening creates a one-shot timer that fires after DISCOVER_TIMEOUT milliseconds. Each
 * firing starts an asynchronous discovery, and the completion handler connects the matches,
 * disposes the component and rearms the timer while listening. Searches therefore repeat about
 * five seconds after each discovery ends. When no radio is supported, the timer is rearmed
 * directly. Discovery and connection errors are only logged.
 */
using CytaDor.Communication.Bluetooth;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using NLog;
using System;
using System.Net.Sockets;
using System.Timers;

namespace CytaDor.Communication.Listeners
{
    public class BluetoothListener
    {
        /// <summary>
        /// The first five values are passed in order to DiscoverDevicesAsync; DISCOVER_TIMEOUT is
        /// the timer interval in milliseconds between searches.
        /// </summary>
        const int DISCOVER_MAX_DEVICES = 50;
        const bool DISCOVER_AUTHENTICATED = false;
        const bool DISCOVER_REMEMBERED = true;
        const bool DISCOVER_UNKNOWN = true;
        const bool DISCOVER_DISCOVERABLE_ONLY = true;
        const int DISCOVER_TIMEOUT = 5000;

        private System.Timers.Timer _discoverTimer;
        private bool _isListening;

        public event EventHandler<BluetoothListenerEventArgs> DeviceConnected;

        public bool IsListening
        {
            get
            {
                return this._isListening;
            }
        }

        public bool IsBluetoothAvailable
        {
            get
            {
                return BluetoothRadio.IsSupported;
            }
        }

        public BluetoothListener()
        {
            _isListening = false;
        }

        /// <summary>
        /// While a timer already exists, calling this again only sets the listening flag and does
        /// not restart the timer.
        /// </summary>
        public void StartListening()
        {
            SetDiscoverTimer();
        }

        /// <summary>
        /// Must follow StartListening, since _discoverTimer is null before it and after a previous
        /// stop; a later StartListening creates a new timer.
        /// </summary>
        public void StopListening()
        {
            _isListening = false;
            _discoverTimer.Stop();
            _discoverTimer.Elapsed -= (sender, e) =>{DiscoverDevices();};
            _discoverTimer.Close();
            _discoverTimer.Dispose();
            _discoverTimer = null;
        }

        private void SetDiscoverTimer()
        {
            _isListening = true;

            if (_discoverTimer == null)
            {
                _discoverTimer = new System.Timers.Timer(DISCOVER_TIMEOUT);
                _discoverTimer.Elapsed += (sender, e) =>
                {
                    DiscoverDevices();
                };
                // AutoReset false makes each firing one-shot, so the next search waits until the
                // previous discovery or radio check rearms the timer; Enabled = true starts the
                // first countdown.
                _discoverTimer.AutoReset = false;
                _discoverTimer.Enabled = true;
            }
        }

        private void DiscoverDevices()
        {
            try
            {
                if (BluetoothRadio.IsSupported)
                {
                    BluetoothClient Client = new BluetoothClient();
                    // A new client and component are created for each search; the completion
                    // handler disposes the component once discovery ends.
                    var Component = new BluetoothComponent(Client);
                    Component.DiscoverDevicesComplete += HandleBluetoothComponentDiscoverDevicesComplete;
                    Component.DiscoverDevicesAsync(DISCOVER_MAX_DEVICES, DISCOVER_AUTHENTICATED, DISCOVER_REMEMBERED, DISCOVER_UNKNOWN, DISCOVER_DISCOVERABLE_ONLY, null);

                }
                else
                {
                    // Without radio support, the timer is rearmed here, so checks continue every
                    // interval until Bluetooth becomes available or listening stops.
                    if (_isListening)
                    {
                        _discoverTimer.Start();
                        logger.Trace("Bluetooth is off");
                    }
                }
            }
            catch (PlatformNotSupportedException ex)
            {
                logger.Error("PlatformNotSupportedException: " + ex.Message);
            }
            catch (Exception ex)
            {
                logger.Error("Exception: " + ex.Message);
            }
        }

        private void ConnectDevice(BluetoothDeviceInfo device)
        {
            try
            {
                // The authentication handler stays registered while the connect runs and confirms
                // every request it receives.
                using (var bec = new BluetoothWin32Authentication(HandleAuthRequests))
                {
                    BluetoothClient client = new BluetoothClient();
                    // The connection targets the device's serial-port service; matches are
                    // connected one after another inside the completion handler.
                    BluetoothEndPoint sinkEP = new BluetoothEndPoint(device.DeviceAddress, BluetoothService.SerialPort);
                    client.Connect(sinkEP);
                    NetworkStream netStream = client.GetStream();
                    if(client.Connected && netStream != null)
                    {
                        // The event is raised only when the client reports connected and has a
                        // stream; the client is handed on inside BluetoothDevice and is not closed
                        // here.
                        DeviceConnected?.Invoke(this, new BluetoothListenerEventArgs(new BluetoothDevice(client, device)));
                        logger.Debug(string.Format("Bluetooth device connected: {0}", device.DeviceAddress));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("Exception: " + ex.Message);
            }
        }

        private void HandleAuthRequests(object sender, BluetoothWin32AuthenticationEventArgs e)
        {
            e.Confirm = true;
        }

        private void HandleBluetoothComponentDiscoverDevicesComplete(object sender, DiscoverDevicesEventArgs e)
        {
            logger.Debug("Discovered devices:");
            foreach (BluetoothDeviceInfo device in e.Devices)
            {
                // The match is a case-sensitive prefix test on the device name.
                if (device.DeviceName.StartsWith("norbelor"))
                {
                    ConnectDevice(device);
                }
            }
            logger.Debug("Discover complete!");
            (sender as BluetoothComponent)?.Dispose();
            // The timer is rearmed only while listening and not yet disposed, so a StopListening
            // during discovery ends the search cycle.
            if (_isListening && _discoverTimer != null)
                _discoverTimer.Start();
        }

        private static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
