// Stand-in for InTheHand.Net.Bluetooth: pairing; with no radio nothing pairs.
namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothSecurity
    {
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            return false;
        }
    }
}
