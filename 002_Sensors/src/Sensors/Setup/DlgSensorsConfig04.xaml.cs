/*
 * Code-behind for the test tab of the settings dialog: on load it enables its show buttons only in
 * the Library app state, and two click handlers pass on to SensorsAppExt. ClassesToDlg takes the
 * setup from the first passed object, while SetValues, GetValues and the other handlers do
 * nothing.
 */
using System.Windows;
using System.Windows.Controls;
using XUtils.DialogsSimple;
using XUtils.Setup;
using Sensors.AppExt;
using Sensors.AppBase;

namespace Sensors.Setup
{
    /// <summary>
    /// Interaction logic for DlgSensorsConfig04.xaml
    /// </summary>
    public partial class DlgSensorsConfig04 : UserControl, ITabControlItemgInfoUserControl
    {
        #region Dialogy

        #region Inicializace
        public DlgSensorsConfig04()
        {
            InitializeComponent();
        }

        private void UserControlOnLoaded(object sender, RoutedEventArgs e)
        {
            // Checked on each Loaded event, so the buttons follow the app state at the time the
            // tab is shown.
            bShowData.IsEnabled = bShowSet.IsEnabled = MainWindow.appState == MainWindow.EnumAppState.Library;
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion


        #region Nastaveni okna
        public void ClassesToDlg(object[] objs)
        {
            try
            {
                // Any failure, such as an empty array, a null entry or a different wrapper type,
                // sets the field to null instead of throwing.
                sensorsAppSetup = ((SetupWrapper<SensorsAppSetup>)objs[0]).Items;
            }
            catch
            {
                sensorsAppSetup = null;
            }
        }
        public void SetValues()
        {
        }

        public void GetValues()
        {
        }
#endregion


        #region Reakce na tlačítka
        private void ShowDataAsTableOnClick(object sender, RoutedEventArgs e)
        {
        }

        private void ShowDataAsGraphOnClick(object sender, RoutedEventArgs e)
        {
            SensorsAppExt.ShowData();
        }

        private void ShowDataSettingsOnClick(object sender, RoutedEventArgs e)
        {
            SensorsAppExt.ShowSet();
        }

        private void ShowGraphMagOnClick(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        #endregion


        #region Interni data a metody
        private SensorsAppSetup sensorsAppSetup = null;
        #endregion
    }
}
