/*
 * Exposes the USB device base connection through IConnect; each member forwards to the base's
 * StartInt, StopInt, SendInt, ReceiveInt or isOpen. The constructor copies the vendor and product
 * IDs and the two endpoints from the shared, lazily loaded XML settings before any Start call.
 */
using Commun.Connects.Base;
using System.IO;
using XUtils.Setup;
using Commun.Global;
using LibUsbDotNet.Main;
using LibUsbDotNet;

namespace Commun.Connects.USBDevice
{
    public class CommunUSBDeviceMain :  CntUSBDevice01, IConnect
    {
        private static SetupWrapper<SetupParamsUSBDevice> setupParams = new SetupWrapper<SetupParamsUSBDevice>(true)
        {
            LocationType = CommunConsts.LocationType,
            InPath = CommunConsts.LocationDir,
            FilePath = Path.Combine(CommunConsts.dirMain, CommunConsts.dirApp),
            FileName = CommunConsts.namefileSetupUSBName,
            FileExtension = "xml"
        };

        public CommunUSBDeviceMain()
        {
            // Int32Converter accepts decimal or 0x-prefixed hex text, so "0x1234" becomes 4660.
            // Text it cannot convert, such as the default "---", makes the constructor throw.
            this.VID = (int)new System.ComponentModel.Int32Converter().
                ConvertFromString(SetupConnectParams.vid);
            this.PID = (int)new System.ComponentModel.Int32Converter().
                ConvertFromString(SetupConnectParams.pid);
            this.EndPointSend = SetupConnectParams.endpointSend;
            this.EndPointRead = SetupConnectParams.endpointReceive;
        }

        /// <summary>
        /// Reads and writes the base's ReceiveTypeLow directly, so both properties always hold the
        /// same value.
        /// </summary>
        public ConstsGlobal.EnumReceiveType ReceiveType
        {
            get
            {
                return this.ReceiveTypeLow;
            }
            set
            {
                this.ReceiveTypeLow = value;
            }
        }

        public bool Start()
        {                       
            return this.StartInt();
        }

        public void Stop()
        {
            this.StopInt();
        }

        public bool IsOpen
        {
            get { return isOpen; }
        }

        public void Send(string paketOut)
        {            
            SendInt(paketOut);
            return;
        }

        public int Receive(ref byte[] buffer, int bufferSize)
        {
            return ReceiveInt(ref buffer, bufferSize);
        }

        public bool ShowDebugInfo
        {
            get;
            set;
        }


        /// <summary>
        /// Calls LoadOrCreate only while IsLoaded is false; the constructor reads its IDs and
        /// endpoints from the result.
        /// </summary>
        public static SetupParamsUSBDevice SetupConnectParams
        {
            get
            {
                if (setupParams.IsLoaded == false)
                {
                    setupParams.LoadOrCreate();
                }                

                return setupParams.Items;
            }
        }

        public static void SetupSave()
        {
            setupParams.Save();
        }
    }
}
