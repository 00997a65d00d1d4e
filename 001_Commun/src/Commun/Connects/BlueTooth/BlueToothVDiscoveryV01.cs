/*
 * Runs a modal Bluetooth device picker. It starts an inquiry on the local radio and shows a grid
 * dialog whose column header animates with dots while the search runs. When the inquiry completes,
 * it fills the grid with the found devices grouped by pairing state. The double-clicked device is
 * returned through a TaskCompletionSource. The one-second DispatcherTimer, the seconds counter,
 * the shared column and the completion source are static, so every call resets and reuses them.
 */
using System;
using System.Collections.Generic;
using InTheHand.Net.Bluetooth;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Threading.Tasks;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using System.Windows.Threading;
using System.Windows.Media;
using XUtils.DialogsSimple;

namespace Commun.Connects.BlueTooth
{
    public class BlueToothVDiscoveryV01
    {
        private const string HeaderText = "[Zařízení v dosahu] ";
        private const string HeaderText2 = "...";
        /// <summary>
        /// Counts timer ticks since the picker opened; each DiscoverDevicesTask call resets it to
        /// 0.
        /// </summary>
        private static int seconds = 0;
        private static DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// A single column reused across dialogs: its header doubles as the status line, and its
        /// width switches from Auto to Star once devices are found.
        /// </summary>
        private static DataGridTextColumn columnName = new DataGridTextColumn() { Header = HeaderText, Width = new DataGridLength(200, DataGridLengthUnitType.Auto), Binding = new System.Windows.Data.Binding("Name") };
        /// <summary>
        /// Completed once per picker run: with the chosen device on double-click, or with null when
        /// the dialog is closed without a choice or an exception occurs.
        /// </summary>
        static TaskCompletionSource<BTDevice> task = null;
                
        static BlueToothVDiscoveryV01()
        {
            timer.Interval =  TimeSpan.FromSeconds(1);
            timer.Tick += new EventHandler(TimerOnTick);
        }

        /// <summary>
        /// Animates the header with 0 to 3 dots, because seconds % 4 sets the substring length.
        /// Tick 5 shows one dot and tick 7 shows all three.
        /// </summary>
        private static void TimerOnTick(object sender, EventArgs e)
        {
            seconds++;

            columnName.Header = HeaderText + " Hledají se " + HeaderText2.Substring(0, (seconds % 4));
        }


        /// <summary>
        /// Awaits the task from DiscoverDevicesTask, which is already finished when that method
        /// returns because the dialog is modal.
        /// </summary>
        public static async Task<BTDevice> DiscoverDevices()
        {
            return await DiscoverDevicesTask();
        }


        //---------


        public static BluetoothAddress LocalMacAddress(int index = 0)
        {
            // When there is no radio, the PrimaryRadio access throws, and the catch turns that
            // into null, which callers treat as no Bluetooth available.
            try
            {
                BluetoothRadio blueRadio = BluetoothRadio.PrimaryRadio;
                return blueRadio.LocalAddress;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// ShowDialog blocks, so the returned task is already completed when this method returns;
        /// an exception before the dialog closes completes it with a null result.
        /// </summary>
        public static Task<BTDevice> DiscoverDevicesTask()
        {            
            seconds = 0;
            timer.Start();

            task = new TaskCompletionSource<BTDevice>();                        

            try
            {
                DlgSimpleDataGrid DlgSimpleDataGrid1 = new DlgSimpleDataGrid();

                //Vytvori prostor pro prijeti devices
                List<BTDevice> devicesBT = new List<BTDevice>();

                //Spusti hledani devices
                BluetoothEndPoint localEndPoint = new BluetoothEndPoint(LocalMacAddress(0), BluetoothService.SerialPort);
                BluetoothClient localClient = new BluetoothClient(localEndPoint);

                BluetoothComponent bluetoothDiscover = new BluetoothComponent(localClient);
                // Starts an asynchronous inquiry for at most 255 devices; results arrive through
                // the progress and completion events handled below.
                bluetoothDiscover.DiscoverDevicesAsync(255, true, true, true, true, null);

                // Each progress batch is appended to devicesBT; the list is shown only when the
                // inquiry completes.
                bluetoothDiscover.DiscoverDevicesProgress += delegate(object sender, DiscoverDevicesEventArgs e)
                {
                    BluetoothComponent bc = (BluetoothComponent)sender;

                    for (int i = 0; i < e.Devices.Length; i++)
                    {
                        devicesBT.Add(new BTDevice()
                        {
                            bluetoothDeviceInfo = e.Devices[i],
                        });
                    }
                };
                
                // Binds the collected list only if the dialog is still visible, grouping rows by
                // the Paired label, and replaces the searching header with the found count. The
                // timer stops in every case, whether or not the dialog still exists.
                bluetoothDiscover.DiscoverDevicesComplete += delegate(object sender, DiscoverDevicesEventArgs e)
                {
                    //Prideli zarizeni
                    if (DlgSimpleDataGrid1 != null)
                    {
                        if (DlgSimpleDataGrid1.IsVisible == true)
                        {
                            ListCollectionView deviceCollection = new ListCollectionView(devicesBT);
                            deviceCollection.GroupDescriptions.Add(new PropertyGroupDescription("Paired"));
                                                        
                            DlgSimpleDataGrid1.DG.ItemsSource = deviceCollection;

                            columnName.Header = HeaderText + "Nalezeno: " + devicesBT.Count.ToString();
                            if (devicesBT.Count > 0)
                            {
                                columnName.Width = new DataGridLength(200, DataGridLengthUnitType.Star);
                            }


                        }
                    }

                    timer.Stop();
                };

                //-------------

                devicesBT.Clear();

                DlgSimpleDataGrid1.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                DlgSimpleDataGrid1.Width = SystemParameters.PrimaryScreenWidth * 0.7f;
                DlgSimpleDataGrid1.Height = SystemParameters.PrimaryScreenHeight * 0.8f;

                // Group headers bind to the group's Name, which is the Paired text the group was
                // built from.
                GroupStyle groupStyle = new GroupStyle();
                groupStyle.HeaderTemplate = new DataTemplate();
                groupStyle.HeaderTemplate.VisualTree = new FrameworkElementFactory(typeof(TextBlock));
                groupStyle.HeaderTemplate.VisualTree.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding("Name"));
                groupStyle.HeaderTemplate.VisualTree.SetValue(TextBlock.ForegroundProperty, Brushes.Blue);
                groupStyle.HeaderTemplate.VisualTree.SetValue(TextBlock.BackgroundProperty, Brushes.LightGreen);
                DlgSimpleDataGrid1.DG.GroupStyle.Add(groupStyle);

                DlgSimpleDataGrid1.DG.IsReadOnly = true;
                DlgSimpleDataGrid1.DG.AutoGenerateColumns = false;
                columnName.Header = HeaderText + " Hledají se " + HeaderText2;
                columnName.Width = new DataGridLength(200, DataGridLengthUnitType.Auto);
                DlgSimpleDataGrid1.DG.Columns.Add(columnName);

                DlgSimpleDataGrid1.DG.CanUserAddRows = DlgSimpleDataGrid1.DG.CanUserDeleteRows = false;

                
                // With no row selected nothing happens. Otherwise it sets DialogResult to true,
                // which closes the dialog so ShowDialog returns true, and completes the task with
                // a new BTDevice wrapping the selected device info.
                DlgSimpleDataGrid1.DG.MouseDoubleClick += delegate(object sender, MouseButtonEventArgs e)
                {
                    if (DlgSimpleDataGrid1.DG.SelectedItem == null) return;

                    BTDevice bTDevice = DlgSimpleDataGrid1.DG.SelectedItem as BTDevice;
                    DlgSimpleDataGrid1.DialogResult = true;

                    task.SetResult(new BTDevice()
                    {
                        bluetoothDeviceInfo = bTDevice.bluetoothDeviceInfo
                    });
                };

                DlgSimpleDataGrid1.DG.FontSize = 40;
                DlgSimpleDataGrid1.DG.FontWeight = FontWeights.Bold;

                //Zobrazit dialog
                bool? res = DlgSimpleDataGrid1.ShowDialog();                
                // Only a false result completes the task with null here; a true result was already
                // completed by the double-click handler.
                if (res == false)
                {
                    task.SetResult(null);
                }
                
                // Removing the shared column from this grid frees it for the next dialog's grid.
                DlgSimpleDataGrid1.DG.Columns.Clear();
                DlgSimpleDataGrid1.Close();
                DlgSimpleDataGrid1 = null;
                
                bluetoothDiscover.Dispose();
                bluetoothDiscover = null;
            }
            catch(Exception ex)
            {
                // TrySetResult is used because the task may already hold a result if the exception
                // comes after a double-click.
                MessageBox.Show(ex.ToString());
                task.TrySetResult(null);
            }

            return task.Task;
        }        
    }
}
