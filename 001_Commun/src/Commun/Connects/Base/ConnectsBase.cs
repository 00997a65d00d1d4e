/*
 * Forwards to one connection object picked from the stored setup. Start builds the serial, FTDI,
 * Bluetooth or USB-device object that matches connectType, hands it the stored receive type and
 * starts it. Stop, IsOpen, Send and Receive then pass through to that object. While iCommun is
 * null, these members do nothing, report closed or return -1.
 */
using System.Windows;

using Commun.Global;

namespace Commun.Connects.Base
{
    public class ConnectsBase : IConnect
    {
        static ConnectsBase()
        {
            // Reading the wrapper first runs the ConnectsConstants static constructor, which
            // already calls LoadOrCreate(false), so this check loads again only if that left the
            // wrapper unloaded.
            if (!ConnectsConstants.SetupConnectionTypeWithWrapper.IsLoaded)
                ConnectsConstants.SetupConnectionTypeWithWrapper.LoadOrCreate(false);
        }

        //--

        public bool ShowDebugInfo { get; set; }

        public IConnect iCommun { get; set; }

        public ConstsGlobal.EnumReceiveType ReceiveType { get; set; }

        public bool Start( )
        {
            //---------------
            iCommun = null;

            // A connectType outside the four cases leaves iCommun null after the reset above,
            // which leads to the error box and false below.
            switch (ConnectsConstants.SetupConnectionType.connectType)
            {
                case ConnectsConstants.ConnectType.COM: iCommun = new Commun.Connects.SerialPort.CommunSerialPortMain(); break;

                case ConnectsConstants.ConnectType.USBFTDI: iCommun = new Commun.Connects.USBFTDI.CommunUSBFTDIMain(); break;

                case ConnectsConstants.ConnectType.BlueTooth: iCommun = new Commun.Connects.BlueTooth.CommunBlueToothMain(); break;

                case ConnectsConstants.ConnectType.USBDevice: iCommun = new Commun.Connects.USBDevice.CommunUSBDeviceMain(); break;

                default: break;
            }

            if (iCommun == null)
            {
                MessageBox.Show("No connection type selected!", "!!! Commun - Error !!!");
                return false;
            }

            // The stored receive type is kept here and set on the implementation before its Start
            // runs, so it is in place from the start.
            ReceiveType = ConnectsConstants.SetupConnectionType.paketRecvType;
            iCommun.ReceiveType = ReceiveType;
            
            //---------------
            return iCommun.Start( );
        }

        public void Stop()
        {
            if ( iCommun != null)
                iCommun.Stop();
        }

        public bool IsOpen
        {
            get
            { return (iCommun != null) ? iCommun.IsOpen : false; }
        }

        public void Send(string paketOut)
        {
            if (iCommun != null)
                iCommun.Send(paketOut);
        }

        /// <summary>
        /// přijmi data 
        ///  -1 - chyba
        ///  0 - žádná data
        ///  >0 - která byla přijata
        /// </summary>
        /// <param name="bytes">data</param>
        /// <param name="count">kolik se má přijmout</param>
        /// <returns>..viz Summary</returns>
        public int Receive(ref byte[] bytes, int count)
        {
            if (iCommun != null)
                return iCommun.Receive(ref bytes, count);

            // -1 reports that no connection object exists, the same value the summary gives for an
            // error.
            return -1;
        }
    }
}
