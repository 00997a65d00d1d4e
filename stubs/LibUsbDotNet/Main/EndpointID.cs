// Stand-in for LibUsbDotNet: endpoint numbers; the member names are stored in settings files.
namespace LibUsbDotNet.Main
{
    public enum WriteEndpointID : byte
    {
        Ep01 = 0x01, Ep02 = 0x02, Ep03 = 0x03, Ep04 = 0x04, Ep05 = 0x05,
        Ep06 = 0x06, Ep07 = 0x07, Ep08 = 0x08, Ep09 = 0x09, Ep10 = 0x0A,
        Ep11 = 0x0B, Ep12 = 0x0C, Ep13 = 0x0D, Ep14 = 0x0E, Ep15 = 0x0F,
    }

    public enum ReadEndpointID : byte
    {
        Ep01 = 0x81, Ep02 = 0x82, Ep03 = 0x83, Ep04 = 0x84, Ep05 = 0x85,
        Ep06 = 0x86, Ep07 = 0x87, Ep08 = 0x88, Ep09 = 0x89, Ep10 = 0x8A,
        Ep11 = 0x8B, Ep12 = 0x8C, Ep13 = 0x8D, Ep14 = 0x8E, Ep15 = 0x8F,
    }
}
