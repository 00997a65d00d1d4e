// Stand-in for InTheHand.Net.Bluetooth: the local Bluetooth radio; there is none.
namespace InTheHand.Net.Bluetooth
{
    public class BluetoothRadio
    {
        private BluetoothRadio()
        {
        }

        /// <summary>Null: no radio.</summary>
        public static BluetoothRadio PrimaryRadio
        {
            get { return null; }
        }

        public BluetoothAddress LocalAddress { get; private set; }
    }
}
