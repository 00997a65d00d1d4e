// Stand-in for the XUtils library (XUtilsGlobalDeskTop): settings dialog of the live graph.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using XUtils.GUIControls;

namespace XUtils.Graph
{
    internal class UtilsSimpleGraphSettings : Window
    {
        public UtilsSimpleGraphSettings()
        {
            Title = "Graf - nastaveni";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel { Margin = new Thickness(10), MinWidth = 250 };
            panel.Children.Add(new TextBlock { Text = "Pocet zobrazenych vzorku:" });
            NumericUpDown nudSamples = new NumericUpDown { ValueInt = UtilsSimpleGraph.samplesShown, Margin = new Thickness(0, 2, 0, 8) };
            panel.Children.Add(nudSamples);

            List<CheckBox> checks = new List<CheckBox>();
            foreach (UtilsSimpleGraphItem item in UtilsSimpleGraph.items)
            {
                CheckBox check = new CheckBox { Content = item.Name, IsChecked = item.shown, Tag = item };
                checks.Add(check);
                panel.Children.Add(check);
            }

            Button buttonOk = new Button { Content = "OK", Width = 80, IsDefault = true, Margin = new Thickness(0, 10, 6, 0) };
            Button buttonCancel = new Button { Content = "Cancel", Width = 80, IsCancel = true, Margin = new Thickness(0, 10, 0, 0) };
            buttonOk.Click += (s, e) =>
            {
                UtilsSimpleGraph.samplesShown = System.Math.Max(nudSamples.ValueInt, 2);
                foreach (CheckBox check in checks)
                    ((UtilsSimpleGraphItem)check.Tag).shown = check.IsChecked == true;
                DialogResult = true;
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(buttonOk);
            buttons.Children.Add(buttonCancel);
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
