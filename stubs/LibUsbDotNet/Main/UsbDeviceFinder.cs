// Stand-in for LibUsbDotNet: which device to open, by vendor and product id.
namespace LibUsbDotNet.Main
{
    public class UsbDeviceFinder
    {
        /// <summary>No device is ever listed here, so the ids match nothing.</summary>
        public UsbDeviceFinder(int vid, int pid)
        {
        }
    }
}
