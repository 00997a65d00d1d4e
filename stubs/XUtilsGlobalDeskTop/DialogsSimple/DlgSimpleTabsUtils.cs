// Stand-in for the XUtils library (XUtilsGlobalDeskTop): modal settings dialog, one tab per page.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using XUtils.Delegates;

namespace XUtils.DialogsSimple
{
    public class DlgSimpleTabsUtils
    {
        public string Header { get; set; }

        /// <summary>Raised once after OK, when every page has written its values back.</summary>
        public event DalegatesUniversal.DelegateUniversalVoidToVoid OnConfigChanged;

        /// <summary>
        /// Loads every page up front and hands it its settings; OK calls GetValues on all pages,
        /// Cancel on none.
        /// </summary>
        public void Show(params TabControlItemgInfo[][] tabGroups)
        {
            const string packApplication = "pack://application:,,,";
            List<ITabControlItemgInfoUserControl> pages = new List<ITabControlItemgInfoUserControl>();
            TabControl tabControl = new TabControl();
            foreach (TabControlItemgInfo[] group in tabGroups)
                foreach (TabControlItemgInfo tab in group)
                {
                    // LoadComponent takes the pack URI in its relative form.
                    string uri = tab.tabContent.StartsWith(packApplication) ? tab.tabContent.Substring(packApplication.Length) : tab.tabContent;
                    ITabControlItemgInfoUserControl page = (ITabControlItemgInfoUserControl)Application.LoadComponent(new Uri(uri, UriKind.Relative));
                    page.ClassesToDlg(new object[] { tab.dataToFromPage });
                    page.SetValues();
                    pages.Add(page);
                    tabControl.Items.Add(new TabItem { Header = tab.tabName, Content = page });
                }

            Window window = new Window { Title = Header, Width = 640, Height = 520, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            Button buttonOk = new Button { Content = "OK", Width = 80, Margin = new Thickness(4), IsDefault = true };
            Button buttonCancel = new Button { Content = "Cancel", Width = 80, Margin = new Thickness(4), IsCancel = true };
            buttonOk.Click += (s, e) =>
            {
                foreach (ITabControlItemgInfoUserControl page in pages)
                    page.GetValues();
                OnConfigChanged?.Invoke();
                window.DialogResult = true;
            };

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(buttonOk);
            buttons.Children.Add(buttonCancel);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(tabControl);
            window.Content = panel;
            window.ShowDialog();
        }
    }
}
