// Stand-in for LibUsbDotNet: an open USB device; none is ever found.
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    public abstract class UsbDevice
    {
        /// <summary>The device that finder matches, null when there is none (always here).</summary>
        public static UsbDevice OpenUsbDevice(UsbDeviceFinder finder)
        {
            return null;
        }

        public abstract UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID);
        public abstract UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID);
        public abstract bool Close();
    }
}
