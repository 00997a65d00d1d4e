/*
 * Setup tab for the two button time settings, used in the same order as the other setup tabs:
 * ClassesToDlg takes the setup wrapper, SetValues fills the two numeric fields from it, and
 * GetValues copies them back.
 */
using System.Windows.Controls;
using XUtils.DialogsSimple;

namespace Sensors.Setup
{
    public partial class DlgSensorsConfig02: UserControl, ITabControlItemgInfoUserControl
    {
        public DlgSensorsConfig02()
        {
            InitializeComponent();
        }
        
        private void UserControlLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        SensorsAppSetup sensorsAppSetup = null;

        /// <summary>
        /// A first argument that is not a SetupWrapper&lt;SensorsAppSetup&gt; leaves the field
        /// null.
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
            nudButtonStartTimeTo.ValueInt = sensorsAppSetup.buttonStartTimeTo;
            nudButtonCalibTimeFrom.ValueInt = sensorsAppSetup.buttonCalibTimeFrom;
        }

        public void GetValues()
        {
            sensorsAppSetup.buttonStartTimeTo = nudButtonStartTimeTo.ValueInt;
            sensorsAppSetup.buttonCalibTimeFrom = nudButtonCalibTimeFrom.ValueInt;
        }
    }
}
