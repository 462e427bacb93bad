// Stands in for 32feet.NET 3.x (InTheHand.Net, the Bluetooth library), which no package registry here serves.
// It is a machine with no Bluetooth radio: BluetoothRadio.IsSupported is false, discovery completes with no
// devices, and connecting fails like a connection nobody answers.
using System;
using System.Net.Sockets;
using System.Threading;
using InTheHand.Net.Sockets;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        private readonly byte[] _address;

        public BluetoothAddress(byte[] address)
        {
            _address = (byte[])address.Clone();
        }

        public byte[] ToByteArray()
        {
            return (byte[])_address.Clone();
        }

        public override string ToString()
        {
            return BitConverter.ToString(_address).Replace("-", "");
        }
    }

    public class BluetoothEndPoint
    {
        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
            Address = address;
            Service = service;
        }

        public BluetoothAddress Address { get; }

        public Guid Service { get; }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothRadio
    {
        public static bool IsSupported => false;
    }

    public static class BluetoothService
    {
        /// <summary>
        /// The Serial Port Profile service class.
        /// </summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        /// <summary>
        /// Returns whether a pairing was removed; with no radio there is none.
        /// </summary>
        public static bool RemoveDevice(BluetoothAddress device)
        {
            return false;
        }
    }

    public class DiscoverDevicesEventArgs : EventArgs
    {
        public DiscoverDevicesEventArgs(BluetoothDeviceInfo[] devices)
        {
            Devices = devices;
        }

        public BluetoothDeviceInfo[] Devices { get; }
    }

    public class BluetoothComponent : System.ComponentModel.Component
    {
        public BluetoothComponent(BluetoothClient client)
        {
        }

        public event EventHandler<DiscoverDevicesEventArgs> DiscoverDevicesComplete;

        /// <summary>
        /// Completes later on a pool thread, with no devices found.
        /// </summary>
        public void DiscoverDevicesAsync(int maxDevices, bool authenticated, bool remembered, bool unknown, bool discoverableOnly, object state)
        {
            ThreadPool.QueueUserWorkItem(_ => DiscoverDevicesComplete?.Invoke(this, new DiscoverDevicesEventArgs(new BluetoothDeviceInfo[0])));
        }
    }

    public class BluetoothWin32AuthenticationEventArgs : EventArgs
    {
        public bool Confirm { get; set; }
    }

    /// <summary>
    /// Answers pairing requests with the handler while it is not disposed; with no radio none come.
    /// </summary>
    public class BluetoothWin32Authentication : IDisposable
    {
        public BluetoothWin32Authentication(EventHandler<BluetoothWin32AuthenticationEventArgs> handler)
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        public BluetoothDeviceInfo(BluetoothAddress address, string name)
        {
            DeviceAddress = address;
            DeviceName = name;
        }

        public BluetoothAddress DeviceAddress { get; }

        public string DeviceName { get; }
    }

    public class BluetoothClient : IDisposable
    {
        public bool Connected => false;

        /// <summary>
        /// Throws, as there is no radio to connect with.
        /// </summary>
        public void Connect(BluetoothEndPoint remoteEP)
        {
            throw new SocketException((int)SocketError.NetworkDown);
        }

        public NetworkStream GetStream()
        {
            throw new InvalidOperationException("The Bluetooth client is not connected.");
        }

        public void Dispose()
        {
        }
    }
}
