// Stand-in for the XUtils library (XUtilsGlobalDeskTop): IUseProgressActivity shown in a DlgProgressActivity.
using System.Diagnostics;
using System.Windows;

namespace XUtils.DialogsSimple
{
    /// <summary>
    /// The caller's loop does not pump messages, so ItemActual does, at most every 100 ms. A stop
    /// stays signalled until Hide; Start after Hide opens a new window.
    /// </summary>
    public class UseProgressActivity : IUseProgressActivity
    {
        private readonly Window owner;
        private readonly string title;
        private readonly string label;
        private int total;
        private DlgProgressActivity dialog;
        private readonly Stopwatch sincePump = new Stopwatch();

        public UseProgressActivity(Window owner, string title, string label)
        {
            this.owner = owner;
            this.title = title;
            this.label = label;
        }

        public void Items(int total)
        {
            this.total = total;
        }

        public void Start()
        {
            if (dialog == null)
            {
                dialog = new DlgProgressActivity { Title = title, LabelName = label, Owner = owner, Topmost = true };
                dialog.WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
                dialog.Show();
                sincePump.Restart();
            }
            dialog.ProgressStateMin = 0;
            dialog.ProgressStateMax = (uint)total;
        }

        public bool StopSignal
        {
            get { return dialog != null && dialog.StopSignal; }
        }

        public void ItemActual(uint actual)
        {
            if (dialog == null || sincePump.ElapsedMilliseconds < 100)
                return;
            if (total > 0)
                dialog.ProgressStateAktual = actual;
            dialog.LabelState = label + ": " + actual + (total > 0 ? " z " + total : "");
            System.Windows.Forms.Application.DoEvents();
            sincePump.Restart();
        }

        public void Hide()
        {
            if (dialog != null)
                dialog.Close();
            dialog = null;
        }
    }
}
