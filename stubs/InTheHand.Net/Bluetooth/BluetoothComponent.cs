// Stand-in for InTheHand.Net.Bluetooth: asynchronous device discovery; it finds no device.
using System;
using System.ComponentModel;
using System.Threading;
using InTheHand.Net.Sockets;

namespace InTheHand.Net.Bluetooth
{
    public class BluetoothComponent : Component
    {
        public event EventHandler<DiscoverDevicesEventArgs> DiscoverDevicesProgress;
        public event EventHandler<DiscoverDevicesEventArgs> DiscoverDevicesComplete;

        private bool disposed = false;

        public BluetoothComponent(BluetoothClient client)
        {
        }

        /// <summary>
        /// Returns at once; DiscoverDevicesComplete is raised later, with no devices, on the
        /// caller's synchronization context (the UI thread). DiscoverDevicesProgress is not
        /// raised, as nothing is found.
        /// </summary>
        public void DiscoverDevicesAsync(int maxDevices, bool authenticated, bool remembered, bool unknown, bool discoverableOnly, object state)
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            context.Post(_ =>
            {
                if (!disposed)
                    DiscoverDevicesComplete?.Invoke(this, new DiscoverDevicesEventArgs(new BluetoothDeviceInfo[0]));
            }, null);
        }

        protected override void Dispose(bool disposing)
        {
            disposed = true;
            base.Dispose(disposing);
        }
    }
}
