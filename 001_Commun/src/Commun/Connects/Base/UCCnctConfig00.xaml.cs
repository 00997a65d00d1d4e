/*
 * Edits the connection settings for one of four transports: serial port, FTDI USB, Bluetooth or
 * generic USB device. ClassesToDlg takes the shared setup object, and SetValues fills the type
 * selector. A change of selection stores the chosen type in that setup, shows only the matching
 * tab and loads that transport's saved parameters into it. GetValues writes back only the selected
 * transport's fields to its static parameters and saves them. The COM list and the FTDI and
 * Bluetooth find buttons help fill the fields.
 */
using System;


using System.Windows;
using System.Windows.Controls;

using Commun.Connects.SerialPort;
using Commun.Connects.USBFTDI;
using Commun.Connects.BlueTooth;
using XUtils.DialogsSimple;
using XUtils.Enum;
using static Commun.Connects.Base.ConnectsConstants;
using XUtils.Setup;
using Commun.AppExt;
using System.IO.Ports;
using Commun.Connects.USBDevice;
using LibUsbDotNet.Main;


namespace Commun.Connects.Base
{
	public partial class UCCommunConfig00 : UserControl, ITabControlItemgInfoUserControl
	{
		/// <summary>
		/// Shared setup object handed in by ClassesToDlg. SetValues, GetValues, ParametryToDialog
		/// and the selection handler read it without a null check, so ClassesToDlg must run first
		/// with a valid wrapper.
		/// </summary>
		SetupConnectionType setup = null;
		bool nic = false;

		public UCCommunConfig00()
		{
			InitializeComponent();
		}

		void UserControlLoaded(object sender, RoutedEventArgs e)
		{
			ByVIDPID.IsChecked = true;
			// The base-app button is usable only while the main window is in the Library state.
			btCommunAppBase.IsEnabled = AppBase.MainWindow.appState == AppBase.MainWindow.EnumAppState.Library;

		}

		public void ClassesToDlg(object[] objs)
		{
			try
			{
				// Only the first element is used. A null or empty array, or an element of another
				// type, throws here and is caught, leaving setup null.
				setup = ((SetupWrapper<SetupConnectionType>)objs[0]).Items;
			}
			catch
			{
				setup = null;
			}
		}

		public void SetValues()
		{
			nic = true;
            // Fills the type selector with the stored type selected, passing Text.GetText as the
            // label delegate.
            Enum02<ConnectsConstants.ConnectType>.ToComboBox(ConnectType, setup.connectType, delegate (string strKey) { return Text.GetText(strKey); });
		}

		public void GetValues()
		{
			// Only the transport currently chosen is written and saved. The other transports keep
			// their stored parameters.
			switch (setup.connectType)
			{
				case ConnectsConstants.ConnectType.COM:
					// Text holds the picked item or the name typed into the editable box.
					Connects.SerialPort.CommunSerialPortMain.SetupConnectParams.name = COMPort.Text;
					Connects.SerialPort.CommunSerialPortMain.SetupConnectParams.baudRate = Enum02<SerialBaudRate>.FromComboBox(COMPortSpeed);
					CommunSerialPortMain.SetupSave();
					break;
				case ConnectsConstants.ConnectType.USBFTDI:
					CommunUSBFTDIMain.SetupConnectParams.description = USBFTDIDesc.Text;
					CommunUSBFTDIMain.SetupConnectParams.ident = USBFTDIIdent.Text;
					CommunUSBFTDIMain.SetupConnectParams.baudRate = Enum02<SerialBaudRate>.FromComboBox(USBFTDISpeed);
					CommunUSBFTDIMain.SetupSave();
					break;
				case ConnectsConstants.ConnectType.BlueTooth:
					CommunBlueToothMain.SetupConnectParams.name = BlueToothName.Text;
					CommunBlueToothMain.SetupConnectParams.address = BlueToothAddr.Text;
					CommunBlueToothMain.SetupSave();
					break;
				case ConnectsConstants.ConnectType.USBDevice:
					CommunUSBDeviceMain.SetupConnectParams.vid = tbVID.Text;
					CommunUSBDeviceMain.SetupConnectParams.pid = tbPID.Text;
					CommunUSBDeviceMain.SetupConnectParams.endpointSend = Enum02<WriteEndpointID>.FromComboBox(cbEndpSend);
					CommunUSBDeviceMain.SetupConnectParams.endpointReceive = Enum02<ReadEndpointID>.FromComboBox(cbEndpRecv);
					CommunUSBDeviceMain.SetupSave();
					break;
			}
		}

		void ParametryToDialog()
		{
			switch (setup.connectType)
			{
				case ConnectsConstants.ConnectType.COM:
					// The port list is rebuilt first so the stored name can match one of the
					// current items.
					COMPortsAvailable();
					COMPort.Text = CommunSerialPortMain.SetupConnectParams.name;
					Enum02<SerialBaudRate>.ToComboBox(COMPortSpeed, CommunSerialPortMain.SetupConnectParams.baudRate, delegate (string strKey) { return Text.GetText(strKey); });
					break;
				case ConnectsConstants.ConnectType.USBFTDI:
					USBFTDIDesc.Text = CommunUSBFTDIMain.SetupConnectParams.description;
					USBFTDIIdent.Text = CommunUSBFTDIMain.SetupConnectParams.ident;
					Enum02<SerialBaudRate>.ToComboBox(USBFTDISpeed, CommunUSBFTDIMain.SetupConnectParams.baudRate, delegate (string strKey) { return Text.GetText(strKey); });
					break;
				case ConnectsConstants.ConnectType.BlueTooth:
					BlueToothName.Text = CommunBlueToothMain.SetupConnectParams.name;
					BlueToothAddr.Text = CommunBlueToothMain.SetupConnectParams.address;
					break;
				case ConnectsConstants.ConnectType.USBDevice:
					tbVID.Text = CommunUSBDeviceMain.SetupConnectParams.vid;
					tbPID.Text = CommunUSBDeviceMain.SetupConnectParams.pid;
					Enum02<WriteEndpointID>.ToComboBox(cbEndpSend, CommunUSBDeviceMain.SetupConnectParams.endpointSend, null);
					Enum02<ReadEndpointID>.ToComboBox(cbEndpRecv, CommunUSBDeviceMain.SetupConnectParams.endpointReceive, null);
					break;
			}
		}

		void ConnectTypeOnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The choice is written straight into the shared setup, so setup.connectType already
			// holds it before GetValues runs. A type outside the four cases below leaves every tab
			// hidden.
			setup.connectType = Enum02<ConnectsConstants.ConnectType>.FromComboBox(ConnectType);
			// Set all hidden
			tiSerialPort.Visibility = tiUSBFTDI.Visibility = tiBlueTooth.Visibility = tiUSBDevice.Visibility = Visibility.Hidden;

			// Show selected
			if (setup.connectType == ConnectsConstants.ConnectType.COM)
			{
				tiSerialPort.Visibility = Visibility.Visible;
				tiSerialPort.Focus();
			}
			if (setup.connectType == ConnectsConstants.ConnectType.USBFTDI)
			{
				tiUSBFTDI.Visibility = Visibility.Visible;
				tiUSBFTDI.Focus();
			}
			if (setup.connectType == ConnectsConstants.ConnectType.BlueTooth)
			{
				tiBlueTooth.Visibility = Visibility.Visible;
				tiBlueTooth.Focus();
			}
			if (setup.connectType == ConnectsConstants.ConnectType.USBDevice)
			{
				tiUSBDevice.Visibility = Visibility.Visible;
				tiUSBDevice.Focus();
			}

			UpdateLayout();
			// Show parameters
			ParametryToDialog();
		}

		void COMPortOnDropDownOpened(object sender, EventArgs e)
		{
			// Rebuilt on every drop-down so the list shows the ports the system reports at that
			// moment.
			COMPortsAvailable();
		}
		void COMPortsAvailable()
		{
			COMPort.Items.Clear();
			// "---" is always the first entry, ahead of the reported port names. With no ports it
			// is the only item.
			COMPort.Items.Add("---");
			var portsInUse = System.IO.Ports.SerialPort.GetPortNames();
			foreach (string port in portsInUse)
				COMPort.Items.Add(port);
		}

        void USBFTDIFindOnClick(object sender, RoutedEventArgs e)
        {
            DlgDeviceSelect dlg = new DlgDeviceSelect();
            dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            // A cancelled dialog or a null selection leaves both fields unchanged. Otherwise the
            // device description and serial number are copied into them.
            if (dlg.ShowDialog() != true) return;
            FTDIDeviceInfo fi = dlg.SelectedItem;
            if (fi != null)
            {
                USBFTDIDesc.Text = fi.Description;
                USBFTDIIdent.Text = fi.SerialNumber;
            }
        }

        async void BlueToothFindOnClick(object sender, RoutedEventArgs e)
		{
            // As an async void handler, the discovery is awaited without blocking the UI thread. A
            // null result keeps the current name and address.
            BTDevice btDevice = await BlueToothVDiscoveryV01.DiscoverDevices();
            if (btDevice == null) return;
            BlueToothName.Text = btDevice.Name;
            BlueToothAddr.Text = btDevice.GetAddresStr();
        }

        #region ignore

        void ButtonShowDebugOnClick(object sender, RoutedEventArgs e)
        {
            CommunAppExt.ShowDebug(null, true);
        }

        #endregion


    }
}
