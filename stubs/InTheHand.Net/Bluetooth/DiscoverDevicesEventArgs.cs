// Stand-in for InTheHand.Net.Bluetooth: the devices reported by a discovery event.
using System;
using InTheHand.Net.Sockets;

namespace InTheHand.Net.Bluetooth
{
    public class DiscoverDevicesEventArgs : EventArgs
    {
        internal DiscoverDevicesEventArgs(BluetoothDeviceInfo[] devices)
        {
            Devices = devices;
        }

        public BluetoothDeviceInfo[] Devices { get; private set; }
    }
}
