// Stand-in for the XUtils library (XUtilsGlobalDeskTop): modal pick-or-type combo box (Windows Forms).
using System.Windows.Forms;

namespace XUtils.DialogsSimple
{
    public class DlgSimpleComboBox : Form
    {
        private readonly Label label = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly ComboBox comboBox = new ComboBox { Dock = DockStyle.Top };

        public string TextHeader { set { Text = value; } }
        public string TextLabel { set { label.Text = value; } }
        public ComboBoxStyle Style { set { comboBox.DropDownStyle = value; } }
        public string[] ComboBoxValues { set { comboBox.Items.Clear(); comboBox.Items.AddRange(value); } }
        /// <summary>With DropDown style also text typed in that is not in the list.</summary>
        public string ComboBoxValueAsString { get { return comboBox.Text; } set { comboBox.Text = value; } }

        public DlgSimpleComboBox()
        {
            Width = 420;
            Height = 150;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            Padding = new Padding(10);

            Button buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOk);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            Controls.Add(comboBox);
            Controls.Add(label);
            Controls.Add(buttons);
        }
    }
}
