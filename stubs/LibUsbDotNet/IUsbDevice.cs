// Stand-in for LibUsbDotNet: a whole USB device whose configuration and interface are chosen.
namespace LibUsbDotNet
{
    public interface IUsbDevice
    {
        bool SetConfiguration(byte config);
        bool ClaimInterface(int interfaceID);
    }
}
