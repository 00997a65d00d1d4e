/*
 * Runs a node's Load, Save or Update on a background thread while keeping a progress dialog
 * responsive on the calling thread. LoadSaveUpdate subscribes to the node's progress event and
 * starts the worker. It then polls every 100 ms, pumping messages with DoEvents and updating the
 * bar, percentage and time labels. The loop ends when the worker stops, when a progress value of
 * int.MaxValue arrives, or when the user presses stop, which sets the node's Stop flag. Afterwards
 * it joins the worker, unsubscribes and closes the dialog.
 */
using System.Threading;
using System.Windows;
using UniversalDataV4.DataStore;
using UniversalDataV4.Node;
using XUtils.DialogsSimple;
using XUtils.Time;

namespace UniversalDataV4.NodeLoadSaveUpdate
{
    public class LoadSaveUpdateProgress
    {
        public enum EnumActionProcessed
        {
            Load,
            Save,
            Update,
        }

        private EnumActionProcessed actionProcessed = EnumActionProcessed.Load;

        public Window Owner { get; set; } = null;
        private int itemProcessedActual = 0;

        private DataNodeBase dataNode = null;

        /// <summary>
        /// pocet is the expected item count; the step is a hundredth of it but at least 1, e.g. 250
        /// items give 2 and 50 give 1.
        /// </summary>
        public void LoadSaveUpdate(EnumActionProcessed actionProcessedIn, DataNodeBase dataNodeIn, string text, string name, int pocet)
        {
            actionProcessed = actionProcessedIn;

            dataNode = dataNodeIn;

            int krok = pocet / 100;
            if (krok < 1)
            {
                krok = 1;
            }

            dataNode.Step = krok;

            System.DateTime timeStart = System.DateTime.Now;

            DlgProgressActivity dlgProgress = new DlgProgressActivity();
            dlgProgress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlgProgress.Title = text;
            dlgProgress.LabelName = text + " '" + name + "'";

            dlgProgress.Topmost = true;
            dlgProgress.ProgressStateMin = 0;
            dlgProgress.ProgressStateMax = (uint)pocet;
            dlgProgress.Owner = Owner;
            dlgProgress.Show();

            itemProcessedActual = 0;
            // Subscribed before the thread starts so that no early progress report is lost.
            dataNode.OnEventProgress += OnProgress;

            System.Threading.Thread t = new System.Threading.Thread(ThreadLoadSaveUpdate);
            t.IsBackground = true;
            t.Start();

            // A reported int.MaxValue ends the loop; it is checked again after the sleep so that
            // value never reaches the bar.
            while (itemProcessedActual != int.MaxValue)
            {
                System.Windows.Forms.Application.DoEvents();

                Thread.Sleep(100);
                if (itemProcessedActual == int.MaxValue)
                {
                    break;
                }

                dlgProgress.ProgressStateAktual = (uint)itemProcessedActual;
                dlgProgress.LabelState = "Polozka: " + itemProcessedActual.ToString() + " z " + pocet + "     " + (((float)itemProcessedActual / (float)pocet) * 100).ToString("F2") + " %";
                try
                {
                    System.TimeSpan timeEl = System.DateTime.Now - timeStart;

                    // timeRem is the projected total time, elapsed time per item times pocet; e.g.
                    // 20 s for 50 of 200 items gives 80 s. With no items processed the division
                    // yields infinity or NaN, FromSeconds throws, and the catch shows placeholder
                    // text.
                    System.TimeSpan timeRem = System.TimeSpan.FromSeconds(((timeEl.TotalSeconds / itemProcessedActual) * (double)pocet));


                    dlgProgress.LabelTime = "Cas " + TimeUtil01.TimeToStringHourMinSec(timeEl) + " z " + TimeUtil01.TimeToStringHourMinSec(timeRem);

                }
                catch
                {
                    dlgProgress.LabelTime = "Cas ... z ... ";
                }
                // Ends the loop once the worker has finished, even if the node never raised
                // progress.
                if ((t.ThreadState & ThreadState.Stopped) == ThreadState.Stopped)
                {
                    break;
                }

                if (dlgProgress.StopSignal)
                {
                    // Requests a stop from the node; the Join below still waits for the worker to
                    // return.
                    dataNode.Stop = true;
                    break;
                }
            }

            t.Join();
            t = null;

            dataNode.OnEventProgress -= OnProgress;

            dlgProgress.Close();
        }

        /// <summary>
        /// Runs on the worker thread and only stores the count, which the polling loop reads.
        /// </summary>
        private void OnProgress(int item)
        {
            itemProcessedActual = item;
        }

        private void ThreadLoadSaveUpdate()
        {
            switch(actionProcessed)
            {
                case EnumActionProcessed.Load:
                    dataNode.Load();
                    break;
                case EnumActionProcessed.Save:
                    dataNode.Save();
                    break;
                case EnumActionProcessed.Update:
                    dataNode.Update();
                    break;
            }
        }

    }

}
