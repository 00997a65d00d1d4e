using System;
using System.Collections.Generic;
using System.Text;
using Commun.Connects.Base;
using Commun.Global;
using Commun.Protocols.Base;
using Commun.Protocols.TextTypeA;
using Xunit;

namespace Tests
{
    public class CommunTests
    {
        static PaketToReceive Parse(string paket)
        {
            var p = new PaketToReceive();
            byte[] b = Encoding.ASCII.GetBytes(paket);
            p.FromRowPaket(b, b.Length);
            return p;
        }

        [Fact]
        public void ReceiveHeaderGivesTypeAddressNameIdent()
        {
            var p = Parse(":3D7 A=1,2,3#");
            Assert.Equal('\0', p.Type);
            Assert.Equal(3, p.Address);
            Assert.Equal("D", p.Name);
            Assert.Equal(7, p.Ident);

            var ans = Parse(":$C0 S=1#");
            Assert.Equal('$', ans.Type);
            Assert.Equal("C", ans.Name);
            Assert.Equal(0, ans.Ident);
            Assert.Equal(ConstsProtocol.EnumStatus.OK, ans.Status);
            Assert.Equal(ConstsProtocol.EnumStatus.None, Parse(":$C0 S=0#").Status);
        }

        [Fact]
        public void ReceiveDataByNameWithNegativeAndMissingNumbers()
        {
            var p = Parse(":D A=100,-20,16384 G=1,2,3#");
            Assert.Equal(int.MaxValue, p.Address);
            Assert.Equal(int.MaxValue, p.Ident);
            Assert.True(p.FindDataName("A"));
            Assert.Equal(new[] { 100, -20, 16384, int.MaxValue },
                new[] { p.GetDataNumberNext(), p.GetDataNumberNext(), p.GetDataNumberNext(), p.GetDataNumberNext() });
            Assert.True(p.FindDataName("G"));
            Assert.Equal(1, p.GetDataNumberNext());
            Assert.False(p.FindDataName("M"));

            var b = Parse(":B T=1500#");
            Assert.Equal(1500, b.GetDataNumberByName("T"));
            Assert.Equal(int.MaxValue, b.GetDataNumberByName("Z"));
        }

        [Fact]
        public void SendBuildsPaketText()
        {
            Assert.Equal("C V=5", new PaketToSend().CreateSimplePaket("C", 5).Paket);
            Assert.Equal("C V=18 D=AGMP", new PaketToSend().CreateSimplePaket("C", 18, new[] { "AGMP" }).Paket);
            Assert.Equal("C V=16 D=50", new PaketToSend().CreateSimplePaket("C", 16, new[] { 50 }).Paket);
            Assert.Equal("$S S=1", new PaketToSend().CreateSimplePaket('$', "S", "S", 1).Paket);
            Assert.Equal("C V=18 D=A,B", new PaketToSend().CreateSimplePaket("C", 18, new[] { "A", " ", "B" }).Paket);
        }

        [Fact]
        public void CommandNumbersAreThoseSentToDevices()
        {
            Assert.Equal(0, (byte)ConstsPaket.EnumCmd.None);
            Assert.Equal(5, (byte)ConstsPaket.EnumCmd.Stop);
            Assert.Equal(6, (byte)ConstsPaket.EnumCmd.Start);
            Assert.Equal(16, (byte)ConstsPaket.EnumCmd.SetSpeed);
            Assert.Equal(18, (byte)ConstsPaket.EnumCmd.SetData);
        }

        class ChunkConnect : IConnect
        {
            public Queue<string> Chunks = new Queue<string>();
            public bool ShowDebugInfo { get; set; }
            public ConstsGlobal.EnumReceiveType ReceiveType { get; set; }
            public bool IsOpen { get { return true; } }
            public bool Start() { return true; }
            public void Stop() { }
            public void Send(string paketOut) { }
            public int Receive(ref byte[] buffer, int bufferSize)
            {
                if (Chunks.Count == 0) return 0;
                byte[] b = Encoding.ASCII.GetBytes(Chunks.Dequeue());
                Array.Copy(b, buffer, b.Length);
                return b.Length;
            }
        }

        static List<string> ReceiveAll(params string[] chunks)
        {
            var link = new ChunkConnect();
            foreach (string c in chunks) link.Chunks.Enqueue(c);
            var protocol = new ProtocolBaseMain(link);
            var pakets = new List<string>();
            for (int i = 0; i < 20; i++)
                if (protocol.ReceiveState == ConstsGlobal.EnumProtocolState.PaketReady)
                    pakets.Add(protocol.GetPaketAsString());
            return pakets;
        }

        [Fact]
        public void ReceiveFramesPaketsAcrossChunks()
        {
            Assert.Equal(new[] { ":ABC#" }, ReceiveAll(":AB", "C#"));
            Assert.Equal(new[] { ":B#", ":C D=1#" }, ReceiveAll("xx:A:B#yy#", ":C D=1#"));
        }

        // A failed read of the link

        [Fact]
        public void ReceiveGoesOnAfterFailedReadMidPaket()
        {
            var chunks = new ChunkConnect();
            var link = new ConnectsBase { iCommun = chunks };
            var protocol = new ProtocolBaseMain(link);
            chunks.Chunks.Enqueue(":AB");
            Assert.Equal(ConstsGlobal.EnumProtocolState.None, protocol.ReceiveState);
            link.iCommun = null;
            Assert.Equal(ConstsGlobal.EnumProtocolState.CommunError, protocol.ReceiveState);
            link.iCommun = chunks;
            chunks.Chunks.Enqueue("C#");
            Assert.Equal(ConstsGlobal.EnumProtocolState.PaketReady, protocol.ReceiveState);
            Assert.Equal(":ABC#", protocol.GetPaketAsString());
        }
    }

    public class CommunLinkTests
    {
        [Fact]
        public void UsbRingKeepsEveryByteWhenReadSlowerThanFilled()
        {
            var usb = new Commun.Connects.USBDevice.CntUSBDevice01 { ReceiveTypeLow = ConstsGlobal.EnumReceiveType.ByThreeThreats };
            var push = typeof(Commun.Connects.USBDevice.CntUSBDevice01).GetMethod("DoBufferGlobal",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The receive thread pushes 1001 chunks of 1024 bytes, one more than the ring holds,
            // before anything is read.
            var pusher = new System.Threading.Thread(() =>
            {
                for (int i = 0; i <= 1000; i++)
                {
                    byte[] chunk = new byte[1024];
                    for (int j = 0; j < chunk.Length; j++) chunk[j] = (byte)i;
                    push.Invoke(usb, new object[] { chunk, chunk.Length });
                }
            });
            pusher.IsBackground = true;
            pusher.Start();
            pusher.Join(500);

            var expected = new List<byte>();
            for (int i = 0; i <= 1000; i++)
                for (int j = 0; j < 1024; j++) expected.Add((byte)i);
            var got = new List<byte>();
            byte[] buffer = new byte[1024];
            for (int tries = 0; got.Count < expected.Count && tries < 10000; tries++)
            {
                int n = usb.ReceiveInt(ref buffer, buffer.Length);
                for (int j = 0; j < n; j++) got.Add(buffer[j]);
                if (n == 0) System.Threading.Thread.Sleep(1);
            }
            Assert.Equal(expected, got);
        }
    }
}
