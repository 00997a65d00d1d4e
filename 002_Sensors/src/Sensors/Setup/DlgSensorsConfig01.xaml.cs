/*
 * Setup tab that edits the device name, orientation, speed, queue and averaging fields of the
 * shared sensor setup. The host calls ClassesToDlg first to pass in the setup wrapper, then
 * SetValues fills the controls from it, and GetValues writes the edited controls back into the
 * same object.
 */
using Sensors.AppExt;
using System.Windows.Controls;
using XUtils.DialogsSimple;
using XUtils.Enum;
using static XUtils.Math.Everage;

namespace Sensors.Setup
{
    public partial class DlgSensorsConfig01 : UserControl, ITabControlItemgInfoUserControl
    {
        public DlgSensorsConfig01()
        {
            InitializeComponent();
        }

        private void UserControlLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        SensorsAppSetup sensorsAppSetup = null;

        /// <summary>
        /// objs[0] must be a SetupWrapper&lt;SensorsAppSetup&gt;; an empty array or any other type
        /// leaves the field null, and GetValues then does nothing.
        /// </summary>
        public void ClassesToDlg(object[] objs)
        {
            try
            {
                sensorsAppSetup = ((XUtils.Setup.SetupWrapper<SensorsAppSetup>)objs[0]).Items;
            }
            catch
            {
                sensorsAppSetup = null;
            }
        }

        public void SetValues()
        {
            // "---" comes first and stays selected unless the stored device name is in the list;
            // if it is kept, GetValues stores "---" as the device name.
            DeviceNames.Items.Add("---");
            foreach (string strDeviceName in SensorsAppExt.devices.Keys)
                DeviceNames.Items.Add(strDeviceName);
            DeviceNames.SelectedIndex = 0;
            if (DeviceNames.Items.Contains(sensorsAppSetup.DeviceName))
                DeviceNames.SelectedItem = sensorsAppSetup.DeviceName;
            // The list is disabled once DeviceSelect has set DeviceSelectDisable, so the dialog
            // cannot replace a device chosen in code.
            DeviceNames.IsEnabled = (SensorsAppExt.AppParams & SensorsAppExt.EnumAppParams.DeviceSelectDisable)
                                    != SensorsAppExt.EnumAppParams.DeviceSelectDisable;

            Enum02<SensorsAppSetup.EnumOrientation>.ToComboBox(DeviceOrientationType, sensorsAppSetup.sensorOrientation, strKey => Text.GetText(strKey));

            nudSpeed.ValueInt = sensorsAppSetup.sensorSpeed;

            cbQueueEnable.IsChecked = sensorsAppSetup.queueEnable;
            nudQueueItems.ValueInt = sensorsAppSetup.queueItems;

            Enum02<EnumEverageType>.ToComboBox(EverageType, sensorsAppSetup.everageType, strKey => Text.GetText(strKey));
            nudEverageCount.ValueInt = sensorsAppSetup.everageCount;
        }

        public void GetValues()
        {
            if (sensorsAppSetup == null) return;

            sensorsAppSetup.DeviceName = (string)DeviceNames.SelectedItem;
            sensorsAppSetup.sensorOrientation = Enum02<SensorsAppSetup.EnumOrientation>.FromComboBox(DeviceOrientationType);
            sensorsAppSetup.sensorSpeed = nudSpeed.ValueInt;

            sensorsAppSetup.queueEnable = (bool)cbQueueEnable.IsChecked;
            sensorsAppSetup.queueItems = nudQueueItems.ValueInt;

            sensorsAppSetup.everageType = Enum02<EnumEverageType>.FromComboBox(EverageType);
            sensorsAppSetup.everageCount = nudEverageCount.ValueInt;
        }
    }
}
