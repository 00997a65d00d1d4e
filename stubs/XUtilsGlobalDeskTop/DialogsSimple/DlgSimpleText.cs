// Stand-in for the XUtils library (XUtilsGlobalDeskTop): modal text message with OK or OK/Cancel.
using System.Windows;
using System.Windows.Controls;

namespace XUtils.DialogsSimple
{
    public class DlgSimpleText
    {
        /// <summary>Ok and OkCancel choose the buttons; Result is Ok when accepted, else Cancel.</summary>
        public enum EnumButtons
        {
            Ok,
            OkCancel,
            Cancel,
        }

        private readonly TextBlock textMain = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };

        public Window DlgWindow { get; } = new Window { Width = 480, Height = 260, WindowStartupLocation = WindowStartupLocation.CenterScreen };
        public string TextDailog { set { DlgWindow.Title = value; } }
        public string TextMain { set { textMain.Text = value; } }
        public EnumButtons Buttons { get; set; } = EnumButtons.Ok;
        public Window Owner { set { DlgWindow.Owner = value; } }
        public EnumButtons Result { get; private set; } = EnumButtons.Cancel;

        public void ShowDailog()
        {
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button buttonOk = new Button { Content = Buttons == EnumButtons.OkCancel ? "Ano / Yes" : "OK", MinWidth = 80, Margin = new Thickness(4), IsDefault = true };
            buttonOk.Click += (s, e) => { Result = EnumButtons.Ok; DlgWindow.DialogResult = true; };
            buttons.Children.Add(buttonOk);
            if (Buttons == EnumButtons.OkCancel)
                buttons.Children.Add(new Button { Content = "Ne / No", MinWidth = 80, Margin = new Thickness(4), IsCancel = true });

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(new ScrollViewer { Content = textMain });
            DlgWindow.Content = panel;
            Result = EnumButtons.Cancel;
            DlgWindow.ShowDialog();
        }
    }
}
