/*
 * Wraps one shared text-protocol channel in static members. The static constructor builds it over
 * a ConnectsBase connection and hooks OnPaketPreReceiveBin, which parses each raw packet into one
 * shared PaketToReceive. Packets named D, B or X go to their handler when one is set; any other
 * packet of type '$' sets answerYes. SendAndReceive clears that flag, sends, and polls it until an
 * answer arrives or ReceiveTimeOut runs out. ShowDebug opens or drops a debug window and routes
 * DebugMain output to it.
 */
using System;
using System.Windows;
using System.Threading;
using System.Windows.Forms;

using XUtils.Delegates;
using Commun.Debug;
using Commun.AppBase;
using Commun.Protocols.Base;
using Commun.Protocols.TextTypeA;
using Commun.Connects.Base;
using Commun.Global;


namespace Commun.AppExt
{
    public class CommunAppExtConsts
    {
        public enum EnumCommunType { None, OnlyOneSensorNoAddress, ManySensorsWithAdresses }

        /// <summary>
        /// EndRecvOk is another name for OK (value 1), so the two compare equal.
        /// </summary>
        public enum EnumSendEndRecvStatus { None, OK, TimeOut, Error, EndRecvOk = OK }
        // ReceiveWait and AllParts wait for the '$' answer; a packet sent with IdentMax 0 carries no ident to check.
        public enum EnumRecv { Default, NoIdentCheck, NoWaitToAnswer, ReceiveWait = NoIdentCheck, AllParts = NoIdentCheck }
    }

    public class CommunAppExt
    {
        /// <summary>
        /// Null until ShowDebug is called with true, and again after it is called with false.
        /// </summary>
        private static MainWindow mainVindows = null;

        private static ProtocolTextTypeAMain commun = null;
        /// <summary>
        /// The D, B and X handlers get the shared parsed packet; while a handler is set, packets
        /// with its name never count as an answer for SendAndReceive.
        /// </summary>
        public static XUtils.Delegates.DalegatesUniversal.DelegateUniversalGenerToVoid<PaketToReceive> OnReceivePaketNameD = null;
        public static XUtils.Delegates.DalegatesUniversal.DelegateUniversalGenerToVoid<PaketToReceive> OnReceivePaketNameB = null;
        public static XUtils.Delegates.DalegatesUniversal.DelegateUniversalGenerToVoid<PaketToReceive> OnReceivePaketNameX = null;

        /// <summary>
        /// Set by OnPaketPreReceiveBin when a '$' packet arrives; SendAndReceive clears it before
        /// sending and then polls it.
        /// </summary>
        static bool answerYes = false;
        /// <summary>
        /// Reused for every received packet, so its content is replaced by the next one;
        /// SendAndReceive hands out this same instance.
        /// </summary>
        static Commun.Protocols.TextTypeA.PaketToReceive paketToReceive = new PaketToReceive();

        public static Window Owner { get; set; }
        public static string Title { get; set; }
        public static bool DebugOutput { get; set; }

        public static ProtocolTextTypeAMain Commun { get { return commun; } }
        /// <summary>
        /// Returns the same protocol object as Commun.
        /// </summary>
        public static ProtocolTextTypeAMain comPortWork { get { return commun; } }

        static CommunAppExt()
        {
            commun = new ProtocolTextTypeAMain( new ConnectsBase() );
            commun.OnPaketPreReceiveBin += OnPaketPreReceiveBin;
            // DebugOutput can only be false here, because setting it first runs this constructor;
            // the window link is made in ShowDebug.
            if ( DebugOutput )
                mainVindows.Protocol = Commun;
            // Counts 10 ms polling steps in SendAndReceive, so 500 waits about five seconds.
            ReceiveTimeOut = 500;
        }

        /// <summary>
        /// With show true, it creates the window, routes DebugMain's list and counter output to it
        /// and links the protocol. With show false, it turns DebugOutput off first so ProcessCommun
        /// stops printing, then drops the links; this branch uses the window from an earlier call
        /// with show true.
        /// </summary>
        public static void ShowDebug( string ownerName = null, bool show = true )
        {
            if ( show )
            {
                mainVindows = new MainWindow( Owner, ownerName );
                DebugMain.ListViewOutput = mainVindows.lvCommunLog;
                DebugMain.TextBlockOutput = mainVindows.tbPaketCount;

                if ( commun != null )
                    mainVindows.Protocol = commun;
                mainVindows.Show();

                DebugOutput = true;
            }
            else
            {
                DebugOutput = false;

                DebugMain.ListViewOutput = null;
                mainVindows.tbPaketCount = null;
                mainVindows.Protocol = null;
                mainVindows = null;
            }
        }
        /// <summary>
        /// Reports whether the connection is open after the protocol's Start.
        /// </summary>
        public static bool Start()
        {
            commun.Start();
            return commun.iConnect.IsOpen;
        }
        public static void Stop()
        {
            commun.Stop();
        }

        public static bool IsReady { get { return commun != null && commun.iConnect.IsOpen; } }

        public static int ReceiveTimeOut { get; set; }

        public static CommunAppExtConsts.EnumSendEndRecvStatus SendAndReceive( Commun.Protocols.TextTypeA.PaketToSend paketToSendInt,    // paket to send
                                                                               ref Commun.Protocols.TextTypeA.PaketToReceive pktToRcv,	// received paket function result
                                                                               CommunAppExtConsts.EnumRecv extRecvFlags = CommunAppExtConsts.EnumRecv.Default )
        {
            // Cleared before sending so that an answer left from an earlier exchange cannot end
            // this wait.
            answerYes = false;
            commun.SendPaket( paketToSendInt );
            // The enum is tested bit by bit: NoWaitToAnswer is 2, and NoIdentCheck (also
            // ReceiveWait and AllParts) is 1. So (EnumRecv)3 returns here before any wait.
            if ( ( extRecvFlags & CommunAppExtConsts.EnumRecv.NoWaitToAnswer ) == CommunAppExtConsts.EnumRecv.NoWaitToAnswer )
            {
                pktToRcv = null;
                return CommunAppExtConsts.EnumSendEndRecvStatus.OK;
            }

            // Each pass sleeps 10 ms and pumps Windows Forms messages, so the wait lasts about
            // ReceiveTimeOut × 10 ms and the UI keeps responding.
            int waitTime = ReceiveTimeOut;
            do
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep( 10 );
                waitTime--;

                if ( !( ( extRecvFlags & CommunAppExtConsts.EnumRecv.NoIdentCheck ) == CommunAppExtConsts.EnumRecv.NoIdentCheck ) )
                {
                    // A '$' answer whose Ident differs from the sent packet's is dropped, and the
                    // wait goes on.
                    if ( answerYes && paketToSendInt.Ident != paketToReceive.Ident )
                        answerYes = false;
                }
            }
            while ( !answerYes && waitTime > 0 );

            // On timeout a message box is shown, and the caller gets null with TimeOut.
            if ( !answerYes )
            {
                System.Windows.MessageBox.Show( "Zarizeni neodpovida!", "!!! Chyba komunikave !!!" );
                pktToRcv = null;
                return CommunAppExtConsts.EnumSendEndRecvStatus.TimeOut;
            }
            else
            {
                // This is the shared instance, which the next received packet overwrites; the
                // caller must copy anything it needs to keep.
                pktToRcv = paketToReceive;
                return CommunAppExtConsts.EnumSendEndRecvStatus.OK;
            }
        }

        /// <summary>
        /// Always returns true. At most one name handler runs, since a packet has only one name. A
        /// handled D, B or X packet returns before the '$' check, so it never ends a SendAndReceive
        /// wait.
        /// </summary>
        private static bool OnPaketPreReceiveBin( byte[] paketBin, int paketLenght )
        {
            paketToReceive.FromRowPaket( paketBin, paketLenght );

            if ( paketToReceive.Name == "D" )
            {
                if ( OnReceivePaketNameD != null )
                {
                    OnReceivePaketNameD( paketToReceive );
                    return true;
                }
            }
            if ( paketToReceive.Name == "B" )
            {
                if ( OnReceivePaketNameB != null )
                {
                    OnReceivePaketNameB( paketToReceive );
                    return true;
                }
            }
            if ( paketToReceive.Name == "X" )
            {
                if ( OnReceivePaketNameX != null )
                {
                    OnReceivePaketNameX( paketToReceive );
                    return true;
                }
            }

            if ( paketToReceive.Type == '$' )
                answerYes = true;
            return true;
        }
    }
}
