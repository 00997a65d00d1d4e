// Stand-in for InTheHand.Net.Sockets: a Bluetooth connection; with no radio it never connects.
using System;
using System.Net.Sockets;

namespace InTheHand.Net.Sockets
{
    public class BluetoothClient : IDisposable
    {
        public BluetoothClient(BluetoothEndPoint localEP)
        {
        }

        public bool Connected
        {
            get { return false; }
        }

        /// <summary>Bytes that can be read without blocking.</summary>
        public int Available
        {
            get { return 0; }
        }

        /// <summary>Throws: no device can be reached.</summary>
        public void Connect(BluetoothAddress address, Guid service)
        {
            throw new SocketException((int)SocketError.HostNotFound);
        }

        /// <summary>Throws: there is only a stream while connected.</summary>
        public NetworkStream GetStream()
        {
            throw new InvalidOperationException("The Bluetooth client is not connected.");
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }
}
