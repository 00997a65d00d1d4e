/*
 * Runs the main window of the sensor app as a small state machine over None, Connected, Running
 * and Meassuring. Each button handler calls into SensorsAppExt and then calls SetAppState, which
 * stores the shared static appState, shows it as text and colour, and enables only the buttons
 * valid in that state. The usual order is Connect, Start, measure start, then measure stop, Stop
 * and Disconnect, each step moving one state up or down. On load the window fills the profile list
 * and registers itself with SensorsAppExt and the Commun module. The two storage buttons
 * reinitialise storage with the selected profile before browsing or configuring it.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using XUtils.Graphics;

using UniversalStorageV4.Main;

namespace Sensors.AppBase
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Static, so any code can read it, but in this window it changes only through SetAppState.
        /// </summary>
        public static EnumAppState appState = EnumAppState.None;

        public enum EnumAppState {None, Connected, Running, Meassuring, Library };

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The state is reset before the device name and profiles are loaded, so device buttons
        /// start disabled.
        /// </summary>
        private void WindowOnLoaded(object sender, RoutedEventArgs e)
        {
            // Version or app
            Title = SensorsConsts.appNameStr + " " + SensorsConsts.appVersionStr;

            SetAppState(EnumAppState.None);

            tbDeviceName.Text = Setup.SensorsAppSettings.Setup.Items.DeviceName;

            // Profiles
            foreach (string item in StorageMain.GetAllProfilesNames(UniversalStorageV4.UniversalStorageLocal.setupPathDefault))
            {
                cbProfiles.Items.Add(item);
            }
            cbProfiles.Text = StorageMain.GetLastProfileName(UniversalStorageV4.UniversalStorageLocal.setupPathDefault);
            // If no last profile name is stored, it falls back to the first listed profile.
            if (string.IsNullOrWhiteSpace(cbProfiles.Text))
            {
                cbProfiles.SelectedIndex = 0;
            }

            // Start Sensors app
            AppExt.SensorsAppExt.AppMainWindow = this;
            // Registers this window with the sensor layer, so later device calls can reach it.
            AppExt.SensorsAppExt.SetAppType("App");

            Commun.AppExt.CommunAppExt.Owner = this;
            // Puts the Commun module into its Debug state and makes this window its owner.
            Commun.AppBase.MainWindow.appState = Commun.AppBase.MainWindow.EnumAppState.Debug;
        }

        /// <summary>
        /// For example, Running enables Stop, measure start, Commun and the data buttons, and
        /// disables Start and Disconnect.
        /// </summary>
        private void SetAppState(EnumAppState stateIn)
        {
            appState = stateIn;

            tbAppState.Text = "Application State: " + appState;
            switch (appState)
            {
                case EnumAppState.None:
                    bAppState.Background = SolidColorBrushes.GetByColor(Colors.LightGray);
                    break;

                case EnumAppState.Connected:
                    bAppState.Background = SolidColorBrushes.GetByColor(Colors.LightBlue);
                    break;

                case EnumAppState.Running:
                    bAppState.Background = SolidColorBrushes.GetByColor(Colors.LightSteelBlue);
                    break;

                case EnumAppState.Meassuring:
                    bAppState.Background = SolidColorBrushes.GetByColor(Colors.LightGreen);
                    break;
            }

            bDisConnect.IsEnabled = appState == EnumAppState.Connected;
            // Commun is enabled in Connected and Running and disabled in None and Meassuring.
            bCommun.IsEnabled = appState != EnumAppState.None && appState != EnumAppState.Meassuring;

            bStart.IsEnabled = appState == EnumAppState.Connected;
            bStop.IsEnabled = appState == EnumAppState.Running;

            bShowData.IsEnabled = bShowSet.IsEnabled = appState != EnumAppState.None;

            bMeasureInfo.Background = XUtils.Graphics.Brushes.GetSolidColorBrush(appState != EnumAppState.Meassuring ? Colors.LightGray : Colors.LightGreen);
            tbMeasureInfo.IsEnabled = appState == EnumAppState.Meassuring;
            bMeasureStart.IsEnabled = appState == EnumAppState.Running;
            bMeasureStop.IsEnabled = appState == EnumAppState.Meassuring;

            // Storage browsing and setup are blocked only while measuring.
            bUSSow.IsEnabled = bUSSet.IsEnabled = appState != EnumAppState.Meassuring;
        }

        private void SetOnClick(object sender, RoutedEventArgs e)
        {
            // Handed to Config as the action that reloads the device name into tbDeviceName.
            void act()
            {
                tbDeviceName.Text = Setup.SensorsAppSettings.Setup.Items.DeviceName;
            }

            Sensors.AppExt.SensorsAppExt.Config(act);
        }

        private void ConnectOnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception from this lookup shows a message and returns, so the state stays
                // unchanged.
                Sensors.AppExt.SensorsAppExt.iDevice = Sensors.AppExt.SensorsAppExt.devices[Setup.SensorsAppSettings.Setup.Items.DeviceName];
            }
            catch
            {
                MessageBox.Show("!!! Chyba ve vyberu zarizeni !!!");
                return;
            }

            // Open communication
            if (Sensors.AppExt.SensorsAppExt.DeviceOpen())
            {
                // User Form view modification
                SetAppState(EnumAppState.Connected);
            }
        }

        private void DisConnectOnClick(object sender, RoutedEventArgs e)
        {
            // The state drops to None without checking whether closing succeeded.
            Sensors.AppExt.SensorsAppExt.DeviceClose();
            
            SetAppState(EnumAppState.None);
        }

        private void ShowCommunOnClick(object sender, RoutedEventArgs e)
        {
            Sensors.AppExt.SensorsAppExt.CommunDebug();
        }

        private void StartOnClick(object sender, RoutedEventArgs e)
        {
            // Kicking to start device
            if (Sensors.AppExt.SensorsAppExt.DeviceStart())
            {
                // The state changes only if DeviceStart returns true; otherwise it stays
                // Connected.
                SetAppState(EnumAppState.Running);
            }
        }

        private void StopOnClick(object sender, RoutedEventArgs e)
        {
            Sensors.AppExt.SensorsAppExt.DeviceStop();

            // Stop always returns the state to Connected.
            SetAppState(EnumAppState.Connected);
        }

        private void ShowDataOnClick(object sender, RoutedEventArgs e)
        {
            Sensors.AppExt.SensorsAppExt.ShowData();
        }

        private void ShowSetOnClick(object sender, RoutedEventArgs e)
        {
            Sensors.AppExt.SensorsAppExt.ShowSet();
        }

        private void MeasureStartOnClick(object sender, RoutedEventArgs e)
        {
            Sensors.AppExt.SensorsAppExt.MeasureStart();

            // MeasureStart returns no result, so the state always moves to Meassuring.
            SetAppState(EnumAppState.Meassuring);
        }

        private void MeasureStopOnClick(object sender, RoutedEventArgs e)
        {
            Sensors.AppExt.SensorsAppExt.MeasureStop();

            SetAppState(EnumAppState.Running);
        }

        private void USShowOnClick(object sender, RoutedEventArgs e)
        {
            // Calls Init again on every click so Storage exists before it is used, with the
            // profile chosen in cbProfiles.
            UniversalStorageV4.UniversalStorageLocal.Init(cbProfiles.Text, null);
            UniversalStorageV4.UniversalStorageLocal.Storage.Browse();
        }

        private void USSetOnClick(object sender, RoutedEventArgs e)
        {
            // Same reinitialisation as the browse button, so Configure works on the profile
            // currently chosen.
            UniversalStorageV4.UniversalStorageLocal.Init(cbProfiles.Text, null);
            UniversalStorageV4.UniversalStorageLocal.Storage.Configure();
        }
    }
}
