// Stand-in for InTheHand.Net.Sockets: a device found by discovery (none is ever found here).
namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        public string DeviceName { get; private set; }
        /// <summary>True for a paired device.</summary>
        public bool Remembered { get; private set; }
        public BluetoothAddress DeviceAddress { get; private set; }
    }
}
