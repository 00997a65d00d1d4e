using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LibUsbDotNet;
using LibUsbDotNet.Main;

using System.Windows;

using System.Threading;
using System.Globalization;

using Commun.Global;

namespace Commun.Connects.USBDevice
{
    /// <summary>
    /// Link to a raw USB device found by VID and PID; in ByThreeThreats mode thread A reads chunks
    /// from the device, thread B copies them into a ring buffer of recvBufferSize bytes, and
    /// ReceiveInt drains that ring.
    /// </summary>
    public class CntUSBDevice01
    {
        const int bufferLowSize = 1024;

        private UsbDevice MyUsbDevice;

        /// <summary>
        /// Ring capacity: 1024000 bytes, that is 1000 chunks of 1024.
        /// </summary>
        const int recvBufferSize = 1024000;

        protected bool isOpen = false;

        private UsbEndpointWriter writer = null;
        private UsbEndpointReader reader = null;

        protected Thread receiveThreadA = null;
        protected bool receiveStopA = false;

        protected Thread receiveThreadB = null;
        protected bool receiveStopB = false;

        Queue<Tuple<byte[], int>> buffers = new Queue<Tuple<byte[], int>>();
        Queue<byte[]> buffersTemp = new Queue<byte[]>();

        object lockObject = new object();

        byte[] recvBuffer = new byte[recvBufferSize];

        int recvBufferPosStore = 0;
        int recvBufferBytesCount = 0;
        int recvBufferPosRead = 0;

        int recvBytesOut = 0;

        byte[] bufferA = new byte[bufferLowSize];

        //--

        public CntUSBDevice01()
        {

            RecvBufferLowSizeUsed = bufferLowSize;

            ReceiveTimeOut = 10000;
        }

        //--PARAMS

        public int VID { get; set; }
        public int PID { get; set; }

        public WriteEndpointID EndPointSend { get; set; }
        public ReadEndpointID EndPointRead { get; set; }

        public int ReceiveTimeOut { set; get; }

        //--
        public static int RecvBufferLowSizeUsed { get; set; }

        public ConstsGlobal.EnumReceiveType ReceiveTypeLow { get; set; }

        //--GLOBAL

        public bool StartInt()
        {
            // The free chunk pool must be filled before thread A starts, as thread A only reads
            // into chunks taken from it.
            if (ReceiveTypeLow == ConstsGlobal.EnumReceiveType.ByThreeThreats)
            {
                //add buffers - for buffers global;
                for (int i = 0; i < 10; i++)
                {
                    buffersTemp.Enqueue(new byte[bufferLowSize]);
                }
            }

            //--START
            isOpen = false;

            MyUsbDevice = UsbDevice.OpenUsbDevice(new UsbDeviceFinder(VID, PID));

            if (MyUsbDevice == null)
                return isOpen;

            // If this is a "whole" usb device (libusb-win32, linux libusb)
            // it will have an IUsbDevice interface. If not (WinUSB) the 
            // variable will be null indicating this is an interface of a 
            // device.
            var wholeUsbDevice = MyUsbDevice as IUsbDevice;
            if (wholeUsbDevice != null)
            {
                // This is a "whole" USB device. Before it can be used, 
                // the desired configuration and interface must be selected.

                // Select config #1
                wholeUsbDevice.SetConfiguration(1);

                // Claim interface #1.
                wholeUsbDevice.ClaimInterface(1);
            }

            writer = MyUsbDevice.OpenEndpointWriter(EndPointSend);
            reader = MyUsbDevice.OpenEndpointReader(EndPointRead);

            //start threads
            if (ReceiveTypeLow == ConstsGlobal.EnumReceiveType.ByThreeThreats)
            {
                //#1
                receiveStopB = false;
                receiveThreadB = new Thread(ReceiveByThreadB);
                receiveThreadB.IsBackground = false;
                receiveThreadB.Priority = ThreadPriority.Highest;
                receiveThreadB.IsBackground = true; //deaktivace souběhu při zastavení thread
                receiveThreadB.Start();

                //#2
                receiveStopA = false;
                receiveThreadA = new Thread(ReceiveByThreadA);
                receiveThreadA.IsBackground = false;
                receiveThreadA.Priority = ThreadPriority.Highest;
                receiveThreadA.IsBackground = true; //deaktivace souběhu při zastavení thread
                receiveThreadA.Start();
            }

            isOpen = true;

            return isOpen;
        }

        public void StopInt()
        {
            // Thread A is stopped first so no new chunks are queued while thread B is still
            // draining.
            if (ReceiveTypeLow == ConstsGlobal.EnumReceiveType.ByThreeThreats)
            {
                try
                {
                    if (receiveThreadA != null)
                    {
                        receiveStopA = true;
                        receiveThreadA.Abort();
                        Thread.Sleep(100);
                        receiveThreadA.Join(TimeSpan.FromSeconds(2));
                        receiveThreadA = null;
                    }
                }
                catch { }

                Thread.Sleep(500);

                //STOP-for global
                try
                {
                    if (receiveThreadB != null)
                    {
                        receiveStopB = true;
                        receiveThreadB.Abort();
                        Thread.Sleep(100);
                        receiveThreadB.Join(TimeSpan.FromSeconds(2));
                        receiveThreadB = null;
                    }
                }
                catch { }

                Thread.Sleep(500);
            }

            //--STOP
            // Each is closed on its own, so a failure of one does not leave the others open.
            try
            {
                reader.Dispose();
            }
            catch { }
            try
            {
                writer.Dispose();
            }
            catch { }
            try
            {
                MyUsbDevice.Close();
            }
            catch { }

            isOpen = false;
        }

        public void SendInt(string paketOut)
        {
            if (MyUsbDevice == null || writer == null)
                return;

            int bytesWritten = 0;

            ErrorCode ec = writer.Write(Encoding.ASCII.GetBytes(paketOut), 1000, out bytesWritten);

            // The byte count is compared with the string length, which matches only because ASCII
            // encodes one byte per character.
            if (ec != ErrorCode.None || bytesWritten != paketOut.Length)
                MessageBox.Show("Chyba!", "!!! CntUSBDevice01 - SendInt !!!");
        }


        private void ReceiveByThreadA()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");

            if (MyUsbDevice == null || reader == null)
                return;

            int bytesOut = 0;

            try
            {
                byte[] bufferTemp = null;
                ErrorCode ec;

                while (!receiveStopA)
                {
                    //#1
                    if (buffersTemp.Count == 0)
                    {
                        Thread.Sleep(1);
                        continue;
                    }

                    // Both threads change both queues, so each Enqueue and Dequeue is made under the
                    // lock; each queue is emptied by one thread only, so a count seen above zero
                    // still holds when that thread takes the chunk.
                    lock (lockObject)
                    {
                        bufferTemp = buffersTemp.Dequeue();
                    }

                    //#2
                    //!!! need send longer time interval between to paket - of trebels(!) ...
                    do
                    {
                        try
                        {
                            ec = reader.Read(bufferTemp, 0, RecvBufferLowSizeUsed, ReceiveTimeOut, out bytesOut);
                        }
                        catch
                        {
                            // A failed read, e.g. of an unplugged device, ends receiving and
                            // reports the link closed.
                            isOpen = false;
                            return;
                        }
                    } while (bytesOut == 0);

                    //#3
                    lock (lockObject)
                    {
                        buffers.Enqueue(Tuple.Create(bufferTemp, bytesOut));
                    }
                }
            }
            catch { }
        }

        private void ReceiveByThreadB()
        {
            Tuple<byte[], int> bufferTemp = null;

            while (!receiveStopB)
            {
                while (buffers.Count > 0)
                {
                    lock (lockObject)
                    {
                        bufferTemp = buffers.Dequeue();
                    }

                    // Only the bytes that the read returned into this chunk are pushed into the ring.
                    DoBufferGlobal(bufferTemp.Item1, bufferTemp.Item2);

                    // The chunk goes back to the free pool only after its bytes are copied into
                    // the ring, so thread A never overwrites data still being copied.
                    lock (lockObject)
                    {
                        buffersTemp.Enqueue(bufferTemp.Item1);
                    }
                }
            }
        }

        private void DoBufferGlobal(byte[] bufferTemp, int bytesTemp)
        {
            int bytesAct = 0;
            int bytesDone = 0;

            while (bytesTemp > 0)
            {
                bytesAct = bytesTemp;

                // No more than the free room of the ring is stored; the rest of the chunk waits
                // until ReceiveInt has read enough, so unread data is never overwritten.
                lock (lockObject)
                {
                    if (bytesAct > recvBufferSize - recvBufferBytesCount)
                        bytesAct = recvBufferSize - recvBufferBytesCount;
                }

                if (bytesAct == 0)
                {
                    Thread.Sleep(1);
                    continue;
                }

                // When a chunk would run past the end of the ring, only the part up to the end is
                // copied; the loop wraps the store position to 0 and copies the rest of the chunk
                // on the next pass.
                if (recvBufferPosStore + bytesAct > recvBufferSize)
                {
                    bytesAct = recvBufferSize - recvBufferPosStore;
                }

                Array.Copy(bufferTemp, bytesDone, recvBuffer, recvBufferPosStore, bytesAct);

                bytesDone += bytesAct;
                bytesTemp -= bytesAct;
                recvBufferPosStore += bytesAct;

                if (recvBufferPosStore == recvBufferSize)
                    recvBufferPosStore = 0;

                // Only the byte count is shared under the lock; the store position is touched only
                // by this thread and the read position only by ReceiveInt, so the count alone
                // tells the reader how much is ready.
                lock (lockObject)
                {
                    recvBufferBytesCount += bytesAct;
                }
            }
        }


        private static AutoResetEvent autoEvent = new AutoResetEvent(false);


        /// <summary>
        /// The return value is the number of bytes placed at the start of bufferOut, 0 when none
        /// are ready; bufferSizeOut caps it only in ByThreeThreats mode.
        /// </summary>
        public int ReceiveInt(ref byte[] bufferOut, int bufferSizeOut)
        {
            // The default, ByOneTimer and ByOneThreat modes read straight from the device with a 1
            // s timeout, blocking the caller.
            if (ReceiveTypeLow == default(ConstsGlobal.EnumReceiveType) || ReceiveTypeLow == ConstsGlobal.EnumReceiveType.ByOneTimer || ReceiveTypeLow == ConstsGlobal.EnumReceiveType.ByOneThreat)
            {
                recvBytesOut = 0;

                ErrorCode ec = reader.Read(bufferA, 1000, out recvBytesOut);
                
                if (recvBytesOut > 0)
                {
                    Array.Copy(bufferA, bufferOut, recvBytesOut);
                }

                return recvBytesOut;
            }
            else if (ReceiveTypeLow == ConstsGlobal.EnumReceiveType.ByThreeThreats)
            {
                //get data
                lock (lockObject)
                {
                    recvBytesOut = recvBufferBytesCount;
                }

                if (recvBytesOut == 0)
                    return recvBytesOut;

                if (recvBytesOut > bufferSizeOut)
                    recvBytesOut = bufferSizeOut;

                // A read never crosses the end of the ring: with the read position at 1023990 and
                // 100 bytes waiting, only 10 are returned, and the rest comes back on the next
                // call after the position wraps to 0.
                if (recvBufferPosRead + recvBytesOut > recvBufferSize)
                {
                    recvBytesOut = recvBufferSize - recvBufferPosRead;
                }

                Array.Copy(recvBuffer, recvBufferPosRead, bufferOut, 0, recvBytesOut);

                recvBufferPosRead += recvBytesOut;

                if (recvBufferPosRead == recvBufferSize)
                    recvBufferPosRead = 0;

                lock (lockObject)
                {
                    recvBufferBytesCount -= recvBytesOut;
                }

                return recvBytesOut;
            }

            return 0;
        }
    }
}
