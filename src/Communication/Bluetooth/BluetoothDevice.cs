/*
 * Keeps track of NLight devices reached over Bluetooth. After StartListening, each connection the
 * listener reports is wrapped as an NLight on a stream port and added to the observable
 * BluetoothDevices list. A device that raises its own removal event is dropped from that list.
 * BluetoothDevice only pairs a client with its device info, so the listener's event can carry
 * both.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using CytaDor.Communication.LordaDexSerialPort;
using CytaDor.Communication.Listeners;
using CytaDor.Devices;
using CytaDor.Utilities;
using InTheHand.Net.Sockets;
using NLog;

namespace CytaDor.Communication.Bluetooth
{
    /// <summary>
    /// Holds the connected client and the remote device's info, so a handler can reach both the
    /// stream and the address.
    /// </summary>
    public class BluetoothDevice
    {
        public BluetoothClient Client { get; private set; }
        public BluetoothDeviceInfo DeviceInfo { get; private set; }

        public BluetoothDevice(BluetoothClient client, BluetoothDeviceInfo deviceInfo)
        {
            this.Client = client;
            this.DeviceInfo = deviceInfo;
        }
    }

    public class BluetoothFactory
    {
        private BluetoothListener _listener;
        private ObservableCollection<USBSerialDevice> _bluetoothDevices;
        public ObservableCollection<USBSerialDevice> BluetoothDevices
        {
            get { return _bluetoothDevices; }
        }

        public BluetoothFactory()
        {
            _bluetoothDevices = new ObservableCollection<USBSerialDevice>();
        }

        public void StartListening()
        {
            _listener = new BluetoothListener();
            _listener.StartListening();
            // The handler is attached after the listener has started, and StopListening detaches
            // it again.
            _listener.DeviceConnected += HandleListenerDeviceConnected;
        }

        public void StopListening()
        {
            // Guards against a call made before StartListening, when no listener exists yet.
            if (_listener != null)
            {
                _listener.StopListening();
                _listener.DeviceConnected -= HandleListenerDeviceConnected;
            }
        }

        private void HandleListenerDeviceConnected(object sender, BluetoothListenerEventArgs e)
        {
            // Blocks the listener's calling thread for half a second before the new connection is
            // used.
            Thread.Sleep(500);

            // An address already in the list means this is a reconnect, so the listed device object
            // is replaced by one on the new connection; the match uses the raw address bytes.
            var existing = (CytaDor.Devices.NLight)_bluetoothDevices.FirstOrDefault(f => f is CytaDor.Devices.NLight && ((CytaDor.Devices.NLight)f).BluetoothAddress.SequenceEqual(e.Device.DeviceInfo.DeviceAddress.ToByteArray()));
            if (existing != null)
            {
                // Unsubscribed before removal and disposal, so the old object can no longer reach
                // HandleDeviceRemoved.
                existing.USBSerialDeviceRemovedEvent -= HandleDeviceRemoved;
                _bluetoothDevices.Remove(existing);
                existing.Dispose();
            }
            // The new NLight reads and writes over the Bluetooth client's network stream. Its
            // address is stored so that a later reconnect can find and replace it.
            var nLightDevice = new CytaDor.Devices.NLight(new LordaDexStreamPort(e.Device.Client.GetStream()));
            nLightDevice.BluetoothAddress = e.Device.DeviceInfo.DeviceAddress.ToByteArray();

            _bluetoothDevices.Add(nLightDevice);
            // The device is listed and subscribed before GetDeviceInfo runs, so a removal raised
            // during that call finds it in the list.
            nLightDevice.USBSerialDeviceRemovedEvent += HandleDeviceRemoved;
            nLightDevice.GetDeviceInfo();
        }


        private void HandleDeviceRemoved(USBSerialDevice usbSerialDevice)
        {
            if (_bluetoothDevices.Contains(usbSerialDevice))
                _bluetoothDevices.Remove(usbSerialDevice);
        }
    }
}
