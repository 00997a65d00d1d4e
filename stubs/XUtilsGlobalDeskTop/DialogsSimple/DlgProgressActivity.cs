// Stand-in for the XUtils library (XUtilsGlobalDeskTop): modeless progress window with a stop button.
using System.Windows;
using System.Windows.Controls;

namespace XUtils.DialogsSimple
{
    public class DlgProgressActivity : Window
    {
        private readonly TextBlock labelName = new TextBlock();
        private readonly TextBlock labelState = new TextBlock();
        private readonly TextBlock labelTime = new TextBlock();
        private readonly ProgressBar progress = new ProgressBar { Height = 20, Margin = new Thickness(0, 6, 0, 6) };

        public string LabelName { set { labelName.Text = value; } }
        public string LabelState { set { labelState.Text = value; } }
        public string LabelTime { set { labelTime.Text = value; } }
        public uint ProgressStateMin { set { progress.Minimum = value; } }
        public uint ProgressStateMax { set { progress.Maximum = value; } }
        public uint ProgressStateAktual { set { progress.Value = value; } }

        /// <summary>True once the user pressed Stop or closed the window.</summary>
        public bool StopSignal { get; private set; }

        public DlgProgressActivity()
        {
            Width = 420;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;

            Button buttonStop = new Button { Content = "Stop", Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            buttonStop.Click += (s, e) => StopSignal = true;
            Closing += (s, e) => StopSignal = true;

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(labelName);
            panel.Children.Add(progress);
            panel.Children.Add(labelState);
            panel.Children.Add(labelTime);
            panel.Children.Add(buttonStop);
            Content = panel;
        }
    }
}
