/*
 * Sends commands as text packets and passes received raw packets to the pre-receive handlers, the
 * binary handler first and then the ASCII string handler. SendCmdByQueue limits how fast commands
 * go out. If the queue is empty and more than 200 ms have passed since the last send, the command
 * is sent at once. Otherwise it is queued, and a 100 ms DispatcherTimer sends one entry per tick
 * once the interval has elapsed. It stops when the queue empties. The queue and timeSendLast are
 * shared by both paths and are only touched under a lock on queueSend.
 */
using Commun.Global;
using Commun.Protocols.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Threading;

namespace Commun.Protocols.TextTypeA
{
    public class ProtocolTextTypeAMain : ProtocolBaseMain
    {
        StringBuilder sb = new StringBuilder();
        /// <summary>
        /// This starts two seconds in the past so the first queued command can go out immediately.
        /// </summary>
        DateTime timeSendLast = DateTime.Now- TimeSpan.FromMilliseconds(2000);
        TimeSpan timeSendInterval = TimeSpan.FromMilliseconds(200);



        Queue<SendInQueue> queueSend = new Queue<SendInQueue>();
        DispatcherTimer timerSend = new DispatcherTimer();
        public ProtocolTextTypeAMain(Connects.Base.IConnect iCommunIn) : base(iCommunIn)
        {
            InitSend();

            OnPaketReceivedBytes += OnPaketReadyBytes;
        }

        private void OnPaketReadyBytes(byte[] paketBytesOut, int paketBytesCount)
        {
            // A handler that returns true consumes the packet, and the string handler is then not
            // called.
            if (OnPaketPreReceiveBin != null && OnPaketPreReceiveBin(paketBytesOut, paketBytesCount)) return;
            if (OnPaketPreReceivedStr != null && OnPaketPreReceivedStr(Encoding.ASCII.GetString(paketBytesOut, 0, paketBytesCount))) return;
        }

        private void InitSend()
        {
            timerSend.Interval = TimeSpan.FromMilliseconds(100);
            timerSend.Tick += TimerSendOnTick;
        }

        public void SendCmd(ConstsPaket.EnumCmd cmd, params object[] param)
        {
            // An address of -1 leaves out the address prefix.
            SendCmd(-1, cmd, param);
        }
        public void SendCmd(int adr, ConstsPaket.EnumCmd cmd, params object[] param)
        {
            // Packet form is an optional address, then "C V=" and the command number, plus " D="
            // and a value for the set commands. For example, address 3 with SetGain 50 gives "3C
            // V=17 D=50".
            sb.Clear();

            if (adr >= 0) { sb.Append(adr.ToString()); }
            sb.Append("C V=").Append(((Byte)cmd).ToString());
            switch (cmd)
            {
                case ConstsPaket.EnumCmd.Info:
                    break;
                case ConstsPaket.EnumCmd.Stop:
                    break;
                case ConstsPaket.EnumCmd.Start:
                    break;
                case ConstsPaket.EnumCmd.SetSpeed:
                case ConstsPaket.EnumCmd.SetGain:
                case ConstsPaket.EnumCmd.SetData:
                    // Only param[0] is used, so set commands need at least one parameter.
                    sb.Append(" D=").Append(param[0].ToString());
                    break;
                case ConstsPaket.EnumCmd.Check:
                    break;
                default:
                    break;
            }

            if (sb.Length > 2) Send(sb.ToString());
        }


        public void SendCmdByQueue(ConstsPaket.EnumCmd cmd, params object[] param)
        {
            lock (queueSend)
            {
                // Sending at once requires both an empty queue and an elapsed interval, which
                // keeps immediate sends from overtaking queued ones.
                if (queueSend.Count == 0 && DateTime.Now - timeSendLast > timeSendInterval)
                {
                    SendCmd(cmd, param);
                    timeSendLast = DateTime.Now;
                }
                else
                {
                    try
                    {
                        // First throws when no entry has this command, and that is the path that
                        // enqueues a new one. A matching entry is updated in place, so the queue
                        // holds at most one entry per command.
                        SendInQueue si = queueSend.First(item => item.cmd == cmd);
                        si.Set(cmd, param);
                    }
                    catch
                    {
                        queueSend.Enqueue(new SendInQueue(cmd, param));
                    }

                    timerSend.IsEnabled = true;
                }
            }
        }

        private void TimerSendOnTick(object sender, EventArgs e)
        {
            lock (queueSend)
            {
                if (queueSend.Count == 0)
                {
                    timerSend.IsEnabled = false;
                    return;
                }

                // The timer ticks every 100 ms, but a send happens only after 200 ms, so queued
                // commands leave at most one per 200 ms.
                if (DateTime.Now - timeSendLast < timeSendInterval) return;

                SendInQueue si = queueSend.Dequeue();
                SendCmd(si.cmd, si.param);

                timeSendLast = DateTime.Now;

                // Stopping here avoids one extra empty tick.
                if (queueSend.Count == 0) timerSend.IsEnabled = false;
            }
        }
    }
}
