/*
 * Lists the FTDI devices found by FTDIHigh and preselects the first one; the default button closes
 * with true, and SelectedItem gives the chosen device info.
 */
using System.Windows;

namespace Commun.Connects.USBFTDI
{
	/// <summary>
	/// Interaction logic for DlgDeviceSelect.xaml
	/// </summary>
	public partial class DlgDeviceSelect : Window
	{
		public DlgDeviceSelect()
		{
			this.InitializeComponent();
		}

		private void WindowOnLoaded(object sender, RoutedEventArgs e)
		{
			FTDIDeviceInfo[] deviceInfos = FTDIHigh.GetDeviceInfos(null, null);
			this.Sensors.ItemsSource = deviceInfos;
			// The label shows how many devices were found.
			this.SensorsCount.Content = this.Sensors.Items != null ? this.Sensors.Items.Count.ToString() : "-";
			if (this.Sensors.Items != null && this.Sensors.Items.Count > 0)
				this.Sensors.SelectedIndex = 0;
		}

		private void ButtonDefaultOnClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		public FTDIDeviceInfo SelectedItem 
			{
			get 
				{
				// Null when nothing is selected, e.g. when no device was found.
				return (FTDIDeviceInfo)this.Sensors.SelectedItem;
				}
			}

	}
}
