// Stand-in for LibUsbDotNet: the read endpoint of an open device.
using System;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    public abstract class UsbEndpointReader : IDisposable
    {
        public abstract ErrorCode Read(byte[] buffer, int offset, int count, int timeout, out int transferLength);
        public abstract ErrorCode Read(byte[] buffer, int timeout, out int transferLength);
        public abstract void Dispose();
    }
}
