// Stand-in for InTheHand.Net: a Bluetooth device address.
using System;
using System.Globalization;

namespace InTheHand.Net
{
    public class BluetoothAddress
    {
        private readonly ulong address;

        private BluetoothAddress(ulong address)
        {
            this.address = address;
        }

        /// <summary>
        /// Reads 12 hex digits, optionally separated by ':' or '-' ("00:11:22:33:44:55"); throws
        /// FormatException on anything else.
        /// </summary>
        public static BluetoothAddress Parse(string s)
        {
            if (s == null)
                throw new ArgumentNullException("s");
            string digits = s.Replace(":", "").Replace("-", "");
            ulong address;
            if (digits.Length != 12 || !ulong.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out address))
                throw new FormatException("'" + s + "' is not a Bluetooth address.");
            return new BluetoothAddress(address);
        }

        /// <summary>8 bytes, least significant first.</summary>
        public byte[] ToByteArray()
        {
            return BitConverter.GetBytes(address);
        }
    }
}
