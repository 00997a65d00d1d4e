// Stand-in for InTheHand.Net: a local or remote Bluetooth end point.
using System;

namespace InTheHand.Net
{
    public class BluetoothEndPoint
    {
        /// <summary>address may be null, as when there is no local radio.</summary>
        public BluetoothEndPoint(BluetoothAddress address, Guid service)
        {
        }
    }
}
