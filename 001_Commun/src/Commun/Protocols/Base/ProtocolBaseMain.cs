/*
 * Turns the byte stream of an IConnect into packets framed by a start char (':' by default) and an
 * end char ('#'), and sends text framed the same way. Receiving runs either on one background
 * thread or on a 10 ms DispatcherTimer, chosen by the global setup's paketRecvType; both call
 * ProcessCommun. ReceiveState drives CheckReceivedPaket, which reads a chunk, scans it and
 * assembles one packet at a time in paketComplete, joining packets split across chunks. lastState
 * holds PaketReady until ProcessCommun or a GetPaketAs method consumes the packet.
 */
using System;
using System.Windows;
using System.Threading;
using System.Windows.Threading;

using Commun.Global;
using Commun.Debug;
using Commun.Connects;
using Commun.AppExt;

namespace Commun.Protocols.Base
{
    public class ProtocolBaseMain
    {
        public delegate bool PaketPreReceivedBin( byte[] paketBin, int paketLenght );
        public delegate bool PaketPreReceivedStr( string paketStr );

        public PaketPreReceivedBin OnPaketPreReceiveBin = null;
        public PaketPreReceivedStr OnPaketPreReceivedStr = null;
        public ConstsGlobal.PaketReceivedBytes OnPaketReceivedBytes = null;
        public ConstsGlobal.PaketReceivedString OnPaketReceivedString = null;

        /// <summary>
        /// Size of both the read buffer and the assembled-packet buffer; a packet longer than this
        /// is dropped.
        /// </summary>
        private const int BufferSize = 10000;

        private byte[] paketBytesOut = null;
        private int paketBytesCount = 0;

        protected Thread receiveThread = null;
        protected bool receiveStop = false;
        protected DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds( 10 ) };

        protected byte[] receiveBuffer = new byte[BufferSize];
        /// <summary>
        /// Count of valid bytes from the last Receive; receivedBufferPos is the scan position
        /// within them, and when the two are equal the next check reads a new chunk.
        /// </summary>
        protected int receiveBufferCount = 0;
        protected int receivedBufferPos = 0;
        /// <summary>
        /// Position of the start char in the current chunk; it is 0 when a packet continues from
        /// the previous chunk.
        /// </summary>
        protected int paketBufferStartPos = 0;
        protected int paketBufferEndPos = 0;
        /// <summary>
        /// True between a start char and its end char, including across chunk boundaries.
        /// </summary>
        protected bool paketRunningtYes = false;
        /// <summary>
        /// Holds the assembled packet with both delimiters; paketCompleteChars is its length.
        /// </summary>
        protected byte[] paketComplete = new byte[BufferSize];
        protected int paketCompleteChars = 0;
        /// <summary>
        /// Holds PaketReady until the packet is consumed, so ReceiveState does not scan past an
        /// unread packet.
        /// </summary>
        private ConstsGlobal.EnumProtocolState lastState = ConstsGlobal.EnumProtocolState.None;

        public ProtocolBaseMain( Connects.Base.IConnect iConnectIn )
        {
            PaketStartChar = ':';
            PaketEndChar = '#';
            iConnect = iConnectIn;
        }

        public Commun.Connects.Base.IConnect iConnect { get; private set; }

        public char PaketStartChar { get; set; }
        public char PaketEndChar { get; set; }

        /// <summary>
        /// Opens the connection, waits 200 ms, then starts receiving; if opening fails, it returns
        /// false and starts nothing.
        /// </summary>
        public virtual bool Start()
        {
            if ( !iConnect.Start() )
                return false;

            Thread.Sleep( 200 );
            ReceiveStart();
            return true;
        }

        /// <summary>
        /// The reader is stopped and given 200 ms before the connection is closed.
        /// </summary>
        public virtual void Stop()
        {
            ReceiveStop();
            Thread.Sleep( 200 );
            if ( iConnect != null )
                iConnect.Stop();
        }

        /// <summary>
        /// Starts nothing when the connection is not open. Both thread modes start a single reader
        /// thread. The timer mode processes on the dispatcher thread every 10 ms and ignores
        /// ProcessCommun's error result.
        /// </summary>
        public void ReceiveStart()
        {
            switch ( Connects.Base.ConnectsConstants.SetupConnectionType.paketRecvType )
            {
                case ConstsGlobal.EnumReceiveType.ByOneThreat:
                case ConstsGlobal.EnumReceiveType.ByThreeThreats:
                    if ( iConnect == null || !iConnect.IsOpen )
                        break;

                    try
                    {
                        receiveStop = false;
                        receiveThread = new Thread( new ThreadStart( ReceiveByThread ) );
                        receiveThread.IsBackground = false;
                        receiveThread.Priority = ThreadPriority.Highest;
                        // The last assignment wins, so the reader is a background thread that does
                        // not keep the process alive.
                        receiveThread.IsBackground = true;
                        receiveThread.Start();
                    }
                    catch ( Exception exp )
                    {
                        MessageBox.Show( exp.ToString(), "!!! Exception - ThreadStart !!!" );
                    }
                    break;
                case ConstsGlobal.EnumReceiveType.ByOneTimer:
                    if ( iConnect == null || !iConnect.IsOpen )
                        break;

                    timer.Tick += new EventHandler( ReceiveByTimer );
                    timer.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// Picks its branch from the setup mode at stop time, so that mode must be the one
        /// ReceiveStart used.
        /// </summary>
        public void ReceiveStop()
        {
            switch ( Connects.Base.ConnectsConstants.SetupConnectionType.paketRecvType )
            {
                case ConstsGlobal.EnumReceiveType.ByOneThreat:
                case ConstsGlobal.EnumReceiveType.ByThreeThreats:
                    try
                    {
                        if ( receiveThread == null )
                            break;

                        // The loop sees receiveStop after its current pass; Join waits up to 2 s,
                        // and then Abort is called.
                        receiveStop = true;
                        receiveThread.Join( TimeSpan.FromSeconds( 2 ) );
                        receiveThread.Abort();
                        Thread.Sleep( 100 );
                        receiveThread = null;
                    }
                    catch ( Exception exp )
                    {
                        MessageBox.Show( exp.ToString(), "!!! Exception - ThreadStop !!!" );
                    }
                    break;
                case ConstsGlobal.EnumReceiveType.ByOneTimer:
                    timer.IsEnabled = false;
                    timer.Tick -= ReceiveByTimer;
                    break;
            }
        }

        /// <summary>
        /// Runs until receiveStop is set or ProcessCommun reports a read error; the en-us culture
        /// applies only to this thread.
        /// </summary>
        private void ReceiveByThread()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo( "en-us" );
            while ( !receiveStop )
            {
                if ( !ProcessCommun() )
                    return;
                // Each pass does at most one Receive, so this pause limits how often the
                // connection is read.
                if ( Connects.Base.ConnectsConstants.SetupConnectionType.paketsRecvInterval > 0 )
                {
                    Thread.Sleep( Connects.Base.ConnectsConstants.SetupConnectionType.paketsRecvInterval );
                }
            }
        }

        private void ReceiveByTimer( object sender, EventArgs e )
        {
            ProcessCommun();
        }

        /// <summary>
        /// Delivers each packet that becomes ready in the current chunk. Each one is counted,
        /// printed when debug is on, and passed to the byte and string callbacks. It is then
        /// released by setting lastState to None, so the next ReceiveState scans on. Returns false
        /// only when the read failed.
        /// </summary>
        protected bool ProcessCommun()
        {
            while ( ReceiveState == ConstsGlobal.EnumProtocolState.PaketReady )
            {
                Interlocked.Increment( ref ProtocolBaseMain.paketCount );

                if ( CommunAppExt.DebugOutput )
                    DebugMain.PrintItem( System.Text.Encoding.ASCII.GetString( paketComplete, 0, paketCompleteChars ), DebugMain.EnumType.Receive );

                if ( OnPaketReceivedBytes != null )
                {
                    // paketBytesOut is reused and is grown to length + 100 only when it is not
                    // longer than the packet; callbacks get this shared buffer and the count.
                    if ( paketBytesOut == null || !( paketBytesOut.Length > paketCompleteChars ) )
                        paketBytesOut = new byte[ paketCompleteChars + 100 ];
                    Array.Copy( paketComplete, paketBytesOut, paketCompleteChars );
                    paketBytesCount = paketCompleteChars;

                    OnPaketReceivedBytes( paketBytesOut, paketBytesCount );
                }

                if ( OnPaketReceivedString != null )
                    OnPaketReceivedString( System.Text.Encoding.ASCII.GetString( paketComplete, 0, paketCompleteChars ) );

                lastState = ConstsGlobal.EnumProtocolState.None;
            }

            // The state the loop ended on; reading ReceiveState again would scan on past an error.
            if ( lastState == ConstsGlobal.EnumProtocolState.CommunError )
                return false;

            return true;
        }

        /// <summary>
        /// Reads a new chunk only when the previous one is fully scanned. Scanning returns
        /// PaketReady at the first completed packet and leaves the position on its end char; the
        /// next call skips that char because no packet is running then.
        /// </summary>
        protected ConstsGlobal.EnumProtocolState CheckReceivedPaket()
        {
            if ( receivedBufferPos == receiveBufferCount )
            {
                receiveBufferCount = iConnect.Receive( ref receiveBuffer, BufferSize );
                if ( receiveBufferCount < 0 )
                {
                    // Nothing of a failed read is kept, so the next call reads again.
                    receiveBufferCount = receivedBufferPos = 0;
                    return ConstsGlobal.EnumProtocolState.CommunError;
                }
                // A packet still running from the previous chunk continues from index 0 of the new
                // one.
                receivedBufferPos = paketBufferStartPos = 0;

                if ( receiveBufferCount == 0 )
                    return ConstsGlobal.EnumProtocolState.None;
            }

            while ( receivedBufferPos < receiveBufferCount )
            {
                // A start char always begins a new packet and drops any part assembled so far; an
                // end char with no running packet is ignored.
                if ( receiveBuffer[receivedBufferPos] == PaketStartChar )
                {
                    paketRunningtYes = true;
                    paketBufferStartPos = receivedBufferPos;
                    paketCompleteChars = 0;
                }
                else if ( paketRunningtYes && receiveBuffer[receivedBufferPos] == PaketEndChar )
                {
                    paketBufferEndPos = receivedBufferPos;

                    // The length includes both delimiters: a start at 2 and an end at 6 give 5
                    // bytes. For a continued packet the start is 0, so ':AB' from one chunk plus
                    // 'C#' from the next gives 3 + 2 = 5.
                    int paketPartLength = paketBufferEndPos - paketBufferStartPos + 1;
                    // A packet that would not fit in paketComplete is dropped, and scanning
                    // resumes after its end char.
                    if ( paketCompleteChars + paketPartLength > paketComplete.Length )
                    {
                        paketRunningtYes = false;
                        paketCompleteChars = 0;
                        receivedBufferPos++;
                        continue;
                    }

                    Array.Copy( receiveBuffer, paketBufferStartPos, paketComplete, paketCompleteChars, paketPartLength );
                    paketCompleteChars += paketPartLength;
                    // Zeroes the rest of paketComplete so that no bytes of an earlier, longer
                    // packet follow this one.
                    Array.Clear( paketComplete, paketCompleteChars, receiveBuffer.Length - paketCompleteChars );
                    paketRunningtYes = false;

                    return ConstsGlobal.EnumProtocolState.PaketReady;
                }
                receivedBufferPos++;
            }

            // The chunk ended inside a packet: its bytes up to the chunk end are kept, and the
            // rest is appended from the next chunk.
            if ( paketRunningtYes )
            {
                paketBufferEndPos = receiveBufferCount;
                int paketPartLength = paketBufferEndPos - paketBufferStartPos;
                if ( paketCompleteChars + paketPartLength > paketComplete.Length )
                {
                    paketRunningtYes = false;
                    paketCompleteChars = 0;
                }
                else
                {
                    Array.Copy( receiveBuffer, paketBufferStartPos, paketComplete, paketCompleteChars, paketPartLength );
                    paketCompleteChars += paketPartLength;
                }
            }

            return ConstsGlobal.EnumProtocolState.None;
        }

        /// <summary>
        /// Scans only when no packet is waiting; a PaketReady result is returned on each read until
        /// the packet is consumed.
        /// </summary>
        public ConstsGlobal.EnumProtocolState ReceiveState
        {
            get
            {
                if ( lastState != ConstsGlobal.EnumProtocolState.PaketReady )
                    lastState = CheckReceivedPaket();
                return lastState;
            }
        }

        /// <summary>
        /// For polling without callbacks: returns the packet that ReceiveState last reported as
        /// ready and releases it, or null when none is waiting. It does not scan by itself.
        /// </summary>
        public string GetPaketAsString()
        {
            if ( lastState == ConstsGlobal.EnumProtocolState.PaketReady )
            {
                lastState = ConstsGlobal.EnumProtocolState.None;
                return System.Text.Encoding.ASCII.GetString( paketComplete, 0, paketCompleteChars );
            }

            return null;
        }

        public bool GetPaketAsBytes( ref byte[] bytes, ref int count )
        {
            if ( lastState == ConstsGlobal.EnumProtocolState.PaketReady )
            {
                lastState = ConstsGlobal.EnumProtocolState.None;

                // The caller's array is replaced only when it is shorter than the packet.
                if ( bytes == null || bytes.Length < paketCompleteChars )
                    bytes = new byte[paketCompleteChars + 100];
                Array.Copy( paketComplete, bytes, paketCompleteChars );
                count = paketCompleteChars;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Static, so it counts the packets delivered by ProcessCommun across all instances;
        /// Interlocked keeps each increment atomic.
        /// </summary>
        public static int paketCount = 0;

        /// <summary>
        /// Sends the text as given, without delimiters.
        /// </summary>
        public virtual void SendRowData( string dataOut )
        {
            iConnect.Send( dataOut );
        }

        /// <summary>
        /// Each ';'-separated part is trimmed of spaces and sent as its own framed packet, so 'A1;
        /// B2' sends ':A1#' and then ':B2#'. Sending stops at the first part that finds the
        /// connection closed.
        /// </summary>
        public virtual void Send( string data )
        {
            string[] dataAr = data.Split( ';' );
            string dataBin = string.Empty;
            for ( int i = 0; i < dataAr.Length; i++ )
            {
                dataBin = dataAr[i].Trim( ' ' );
                dataBin = PaketStartChar.ToString() + dataBin + PaketEndChar.ToString();

                DebugMain.PrintItem( dataBin, DebugMain.EnumType.Send );
                if ( iConnect == null || !iConnect.IsOpen )
                    return;
                iConnect.Send( dataBin );

                if ( i + 1 == dataAr.Length )
                    break;
                // jeste pockame je docasu
                int waitCount = Connects.Base.ConnectsConstants.SetupConnectionType.paketsSendInterval / 10;
                // Integer division: a paketsSendInterval of 55 gives 5 steps of about 10 ms each;
                // no wait follows the last part.
                for ( int j = 0; j < waitCount; j++ )
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep( 10 );
                }
            }
        }

        /// <summary>
        /// Builder reused by both SendPaketSimple overloads; SendPaket's parameter of the same name
        /// hides it.
        /// </summary>
        Commun.Protocols.TextTypeA.PaketToSend paketToSend = new Commun.Protocols.TextTypeA.PaketToSend();
        public void SendPaket( Commun.Protocols.TextTypeA.PaketToSend paketToSend )
        {
            // The packet is printed before the connection check, so it is logged even when it is
            // not sent.
            DebugMain.PrintItem( paketToSend.Paket, DebugMain.EnumType.Send );
            if ( iConnect == null || !iConnect.IsOpen )
                return;
            else
                iConnect.Send( PaketStartChar.ToString() + paketToSend.Paket + PaketEndChar.ToString() );
        }

        /// <summary>
        /// Builds the packet through the shared builder and sends it framed by SendPaket.
        /// </summary>
        public void SendPaketSimple( string paketName, string dataName, params int[] dataValues )
        {
            SendPaket( paketToSend.CreateSimplePaket( paketName, dataName, dataValues ) );
        }
        public void SendPaketSimple( char paketType, string paketName, string dataName, params int[] dataValues )
        {
            SendPaket( paketToSend.CreateSimplePaket( paketType, paketName, dataName, dataValues ) );
        }
    }
}
