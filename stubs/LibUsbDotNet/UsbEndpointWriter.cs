// Stand-in for LibUsbDotNet: the write endpoint of an open device.
using System;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    public abstract class UsbEndpointWriter : IDisposable
    {
        public abstract ErrorCode Write(byte[] buffer, int timeout, out int transferLength);
        public abstract void Dispose();
    }
}
