/*
 * Holds one outgoing Bluetooth serial-port connection. Start binds a BluetoothClient to the local
 * radio, connects it to TargetAddress and, once connected, keeps its NetworkStream in ns for
 * subclasses to read and write. Stop releases the stream and then the client and leaves both
 * fields null, so Start can run again. BTDevice wraps one discovered BluetoothDeviceInfo for
 * display in a grid, giving its name, a pairing group label and a colon-separated address text.
 */
using System;
using System.Collections.Generic;
using InTheHand.Net.Bluetooth;
using System.Windows;
using System.Windows.Controls;
using InTheHand.Net.Sockets;
using System.Windows.Threading;
using System.Text;
using InTheHand.Net;

namespace Commun.Connects.BlueTooth
{
    public class BlueToothV01
    {
        private const string devicePIN = "1234";
        
        
        public bool ShowDebugInfo
        {
            get;
            set;
        }
        

        protected BluetoothClient localClient = null;
        protected System.Net.Sockets.NetworkStream ns = null;
        

        public BlueToothV01()
        {
        }
        
        /// <summary>
        /// Returns false when no client exists, such as before Start or after Stop; otherwise it
        /// forwards the client's own Connected flag.
        /// </summary>
        public bool IsConnected
        {
            get {
                if (localClient != null)
                {
                    return localClient.Connected;
                }
                else
                {
                    return false;
                }
            }
        }

        //sync
        private bool PairThisDevice(BluetoothDeviceInfo device, string pin)
        {
            return BluetoothSecurity.PairRequest(device.DeviceAddress, pin);
        }

        public string TargetAddress
        {
            get;
            set;
        }

        public bool Start()
        {            
            // With no Bluetooth radio there is no local address and nothing to connect with.
            BluetoothAddress localAddress = BlueToothVDiscoveryV01.LocalMacAddress(0);
            if (localAddress == null) return false;
            BluetoothEndPoint localEndPoint = new BluetoothEndPoint(localAddress, BluetoothService.SerialPort);
            // Both fields are cleared first, so a failed attempt leaves no stream from an earlier
            // connection in ns.
            localClient = null;
            ns = null;
            try {
                localClient = new BluetoothClient(localEndPoint);
            } catch {
                return false;
            }

            try
            {
                // An unset or invalid address throws here and is handled like a failed connection.
                localClient.Connect(BluetoothAddress.Parse(TargetAddress), BluetoothService.SerialPort);
            }
            catch(Exception ex)
            {
                XUtils.Debug.DebugUtils01.MessageBox("Commun.Connects.BlueTooth", "BlueToothVDiscoveryV01.Start", ex.ToString(),
                    XUtils.Debug.DebugUtils01.EnumType.Error);

                // The client is closed, disposed and nulled, so IsConnected reports false after a
                // failed connect.
                localClient.Close();
                localClient.Dispose();
                localClient = null;
                return false;
            }

            
            if (localClient != null)
            {
                // The stream is taken only for a live connection; otherwise ns stays null and
                // Start returns false.
                if (localClient.Connected == true)
                {
                    ns = localClient.GetStream();
                }
            }

            return localClient.Connected;
        }

        protected void Stop()
        {
            // The stream is released before the client that owns it, and each field is nulled, so
            // a second Stop does nothing.
            if (ns != null)
            {
                ns.Flush();
                ns.Close();
                ns.Dispose();
                ns = null;
            }

            if (localClient != null)
            {
                localClient.Close();
                localClient.Dispose();
                localClient = null;
            }
        }
        
    }

    public class BTDevice
    {
        public string Name {
            get {
                return bluetoothDeviceInfo.DeviceName;
            }
        }
        
        /// <summary>
        /// Supplies the grouping key for the discovery grid: Remembered picks one of two fixed
        /// labels, and the leading spaces are part of the group header text.
        /// </summary>
        public string Paired {
            get {
                return bluetoothDeviceInfo.Remembered ? "   Spárovaná zařízení" : "   Nespárovaná zařízení";
            }
        }

        /// <summary>
        /// Returns null when no device is set. Bytes are written from index 5 down to 0, each as
        /// two uppercase hex digits followed by a colon, and the trailing colon is then removed.
        /// Bytes 0A,0B,0C,0D,0E,0F at indices 0 to 5 give "0F:0E:0D:0C:0B:0A".
        /// </summary>
        public string GetAddresStr()
        {
            if (bluetoothDeviceInfo == null) {
                return null;
            }

            Byte[] address = bluetoothDeviceInfo.DeviceAddress.ToByteArray();
            StringBuilder builder = new StringBuilder();
            for (int i = 5; i >= 0; i--) {
                byte part = address[i];
                builder.Append(part.ToString("X2"))
                       .Append(":");
            }
            builder.Remove(builder.Length - 1, 1);

            return builder.ToString();
        }
        public BluetoothDeviceInfo bluetoothDeviceInfo = null;
    }
}
