// Stand-in for the XUtils library (XUtilsGlobalDeskTop): integer edit box with up/down buttons.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace XUtils.GUIControls
{
    public class NumericUpDown : UserControl
    {
        private readonly TextBox textBox = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private int valueInt = 0;

        /// <summary>The value shown; text that is not a whole number leaves the last valid value.</summary>
        public int ValueInt
        {
            get { return valueInt; }
            set
            {
                valueInt = value;
                textBox.Text = value.ToString();
            }
        }

        public NumericUpDown()
        {
            textBox.Text = valueInt.ToString();
            textBox.TextChanged += (s, e) =>
            {
                int parsed;
                if (int.TryParse(textBox.Text, out parsed))
                    valueInt = parsed;
            };
            textBox.LostFocus += (s, e) => textBox.Text = valueInt.ToString();

            RepeatButton buttonUp = new RepeatButton { Content = "\u25B2", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            RepeatButton buttonDown = new RepeatButton { Content = "\u25BC", FontSize = 7, Padding = new Thickness(3, 0, 3, 0) };
            buttonUp.Click += (s, e) => { if (valueInt < int.MaxValue) ValueInt = valueInt + 1; };
            buttonDown.Click += (s, e) => { if (valueInt > int.MinValue) ValueInt = valueInt - 1; };

            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRowSpan(textBox, 2);
            Grid.SetColumn(buttonUp, 1);
            Grid.SetColumn(buttonDown, 1);
            Grid.SetRow(buttonDown, 1);
            grid.Children.Add(textBox);
            grid.Children.Add(buttonUp);
            grid.Children.Add(buttonDown);
            Content = grid;
        }
    }
}
