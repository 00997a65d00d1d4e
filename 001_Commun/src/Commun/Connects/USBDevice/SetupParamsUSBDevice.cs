/*
 * USB device settings saved as XML. vid and pid are stored as text, which CommunUSBDeviceMain
 * converts to integers. The endpoint fields select the LibUsbDotNet write and read endpoints, both
 * defaulting to Ep01.
 */
using System.Xml.Serialization;
using Commun.Connects.Base;
using LibUsbDotNet.Main;
using LibUsbDotNet;

namespace Commun.Connects.USBDevice
{
    public class SetupParamsUSBDevice : SetupConnectParamsBase
    {
        public enum EnumFindDeviceBy
        {
            VIDandPID = 0,
            DeviceGUID = 1
        }

        [XmlElement("FindDeviceBy")]
        public EnumFindDeviceBy findDeviceBy = EnumFindDeviceBy.VIDandPID;

        [XmlElement("VID")]
        public string vid = "---";

        [XmlElement("PID")]
        public string pid = "---";

        [XmlElement("DeviceGUID")]
        public string deviceGUID = "---";

        [XmlElement("EndpointSend")]
        public WriteEndpointID endpointSend = WriteEndpointID.Ep01;

        [XmlElement("EndpointReceive")]
        public ReadEndpointID endpointReceive = ReadEndpointID.Ep01;
    }    
}
