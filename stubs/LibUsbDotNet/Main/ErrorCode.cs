// Stand-in for LibUsbDotNet: result of a transfer.
namespace LibUsbDotNet.Main
{
    public enum ErrorCode
    {
        None = 0,
    }
}
