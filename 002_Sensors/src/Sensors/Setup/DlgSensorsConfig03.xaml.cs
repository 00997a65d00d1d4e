/*
 * Setup tab for the range minimum, center and maximum, the external unit calibration flag and the
 * 3D range. ClassesToDlg takes the setup wrapper, SetValues fills the controls, and GetValues
 * writes them back.
 */
using System.Windows.Controls;
using XUtils.DialogsSimple;

namespace Sensors.Setup
{
    public partial class DlgSensorsConfig03: UserControl, ITabControlItemgInfoUserControl
    {
        public DlgSensorsConfig03()
        {
            InitializeComponent();
        }
        
        private void UserControlLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        SensorsAppSetup sensorsAppSetup = null;

        /// <summary>
        /// The setup object stays null if objs[0] is not a SetupWrapper&lt;SensorsAppSetup&gt;.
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
            nudRangeMin.ValueInt = sensorsAppSetup.rangeMin;
            nudRangeCenter.ValueInt = sensorsAppSetup.rangeCenter;
            nudRangeMax.ValueInt = sensorsAppSetup.rangeMax;

            cbExtUbitCalibEnable.IsChecked = sensorsAppSetup.extUnitCalibEnable;
            nudRange3D.ValueInt = sensorsAppSetup.range3D;
        }

        /// <summary>
        /// Values are copied as entered; this tab does not check that min, center and max are in
        /// order.
        /// </summary>
        public void GetValues()
        {
            sensorsAppSetup.rangeMin = nudRangeMin.ValueInt;
            sensorsAppSetup.rangeCenter = nudRangeCenter.ValueInt;
            sensorsAppSetup.rangeMax = nudRangeMax.ValueInt;

            sensorsAppSetup.extUnitCalibEnable = (bool)cbExtUbitCalibEnable.IsChecked;
            sensorsAppSetup.range3D = nudRange3D.ValueInt;
        }
    }
}
