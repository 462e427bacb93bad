/*
 * Carries the BluetoothDevice that BluetoothListener passes with DeviceConnected once a discovered
 * device has connected.
 */
using CytaDor.Communication.Bluetooth;
using System;

namespace CytaDor.Communication.Listeners
{
    public class BluetoothListenerEventArgs : EventArgs
    {
        public BluetoothDevice Device { get; private set; }

        public BluetoothListenerEventArgs(BluetoothDevice device)
        {
            Device = device;
        }
    }
}
