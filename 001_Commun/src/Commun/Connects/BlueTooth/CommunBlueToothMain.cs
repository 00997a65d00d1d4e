/*
 * Adapts the Bluetooth connection to IConnect. Start and Stop hand over to the base connection,
 * Send writes ASCII text to its stream, and Receive returns only bytes already waiting, so it does
 * not block. The target address comes from a settings XML loaded lazily into a static wrapper
 * shared by all instances, and SetupSave writes it back.
 */
using System;
using System.Text;
using System.IO;
using XUtils.Setup;
using Commun.Global;
using Commun.Connects.Base;

namespace Commun.Connects.BlueTooth
{
    public class CommunBlueToothMain : BlueToothV01 ,IConnect
    {
        private static SetupWrapper<SetupParamsBlueTooth> setupParams = new SetupWrapper<SetupParamsBlueTooth>(true)
        {
            LocationType = CommunConsts.LocationType,
            InPath = CommunConsts.LocationDir,
            FilePath = Path.Combine(CommunConsts.dirMain, CommunConsts.dirApp),
            FileName = CommunConsts.namefileSetupBTName,
            FileExtension = "xml"
        };

        public CommunBlueToothMain()
        {
            // Reading SetupConnectParams here loads the settings on first use; the stored address
            // string is parsed only when Start connects.
            TargetAddress = SetupConnectParams.address;
        }

        public ConstsGlobal.EnumReceiveType ReceiveType
        {
            get;
            set;
        }

        public bool Start()
        {
            return base.Start();
        }

        public void Stop()
        {
            base.Stop();
        }

        public bool IsOpen
        {
            get
            {
                return this.IsConnected;
            }
        }

        /// <summary>
        /// Characters outside ASCII are encoded as '?', and any write error is swallowed, so the
        /// caller gets no sign of a failed send.
        /// </summary>
        public void Send(string paketOut)
        {
            //Kontrola ze je zarizeni otevrene a pripojene
            if (this.IsConnected == false) return;

            try
            {
                //Odeslat hodnotu
                Byte[] outBuffer = System.Text.Encoding.ASCII.GetBytes(paketOut);
                this.ns.Write(outBuffer, 0, outBuffer.Length);
                this.ns.Flush();
            }
            catch
            {
            }
            return;
        }

        /// <summary>
        /// 0 - nebylo nic prijato
        /// -1 - zarizeni neni pripojeno
        /// ostatni - pocet prectenych byte
        /// </summary>
        public int Receive(ref byte[] buffer, int bufferSize)
        {
            //Kontrola ze je zarizeni otevrene
            if (this.IsConnected == false) return -1;


            //Zjistit pocet prectenych byte
            int bytesReaded = this.localClient.Available;

            // Returning 0 when nothing is available keeps the Read below from waiting on an empty
            // stream.
            if (bytesReaded == 0)
            {
                return 0;
            }

            // Clips the read to the buffer: with 300 bytes available and bufferSize 256, 256 are
            // requested and the rest wait for the next call.
            if (bytesReaded >= bufferSize)
            {
                bytesReaded = bufferSize;
            }

            return this.ns.Read(buffer, 0, bytesReaded);
        }

        /// <summary>
        /// Calls LoadOrCreate only while IsLoaded is false; otherwise it returns the wrapper's
        /// Items as they are.
        /// </summary>
        public static SetupParamsBlueTooth SetupConnectParams
        {
            get
            {
                if (setupParams.IsLoaded == false)
                {
                    setupParams.LoadOrCreate();
                }                

                return setupParams.Items;
            }
        }

        public static void SetupSave()
        {
            setupParams.Save();
        }
    }
}
