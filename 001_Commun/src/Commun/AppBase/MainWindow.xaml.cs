/*
 * Hosts a window that sends typed text packets through a Protocol object and shows the traffic log
 * and the packet counters. The parameterless constructor builds its own ProtocolTextTypeAMain over
 * ConnectsBase and starts in Started state, while the owned constructor enters Library state and
 * leaves Protocol to be set through the property. On load the window routes DebugMain output into
 * its own list and counter, restores its saved position and fills the send combo from the default
 * history file. Send history lives in the combo items and is written back to its file before
 * another file is loaded and on closing, but only when new lines were added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using XUtils.DirsAndFiles;
using Commun.AppExt;
using Commun.Connects.Base;
using Commun.Debug;
using Commun.Protocols.Base;
using Commun.Protocols.TextTypeA;
using XUtils.DialogsSimple;
using XUtils.Setup;



namespace Commun.AppBase
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Static, so every MainWindow instance shares one state and the latest SetState call wins.
		/// </summary>
		public static MainWindow.EnumAppState appState = MainWindow.EnumAppState.Started;


		/// <summary>
		/// Window position settings, loaded in WindowOnLoaded and saved in WindowOnClosing.
		/// </summary>
		private SetupWrapper<SetupApp> setupApp = new SetupWrapper<SetupApp>(true) { LocationType = CommunConsts.LocationType, InPath = CommunConsts.LocationDir, FilePath = Path.Combine(CommunConsts.dirMain, CommunConsts.dirApp), FileName = CommunConsts.namefileSetupAppName, FileExtension = "xml" };
		public ProtocolBaseMain Protocol { get; set; }
		/// <summary>
		/// Ticks once a second, so the packet count read on each tick is the rate per second; it
		/// runs only after the speed border is clicked, which flips IsEnabled.
		/// </summary>
		protected DispatcherTimer timerForSpeed = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(1000) };
		/// <summary>
		/// Full path of the history file behind the combo items; null until the first load.
		/// </summary>
		private string fileWithSendHistory = null;
		/// <summary>
		/// Set when a new line joins the history and cleared only after a file is read, so
		/// SendHistoryStore writes only when something was added.
		/// </summary>
		private bool fileWithSendHistoryChanged = false;
		private bool controlShow = true;


		public MainWindow()
		{
			this.InitializeComponent();
			this.Protocol = new ProtocolTextTypeAMain(new ConnectsBase());
			this.SetState(EnumAppState.Started);
			this.Title = CommunConsts.appNameStr + " " + CommunConsts.appVersionStr;
		}

		public MainWindow(Window owner, string ownerName)
		{
			this.InitializeComponent();
			this.Owner = owner;
			this.SetState(EnumAppState.Library);
			this.Title = CommunConsts.appNameStr + " " + CommunConsts.appVersionStr + (!string.IsNullOrWhiteSpace(ownerName) ? " - " + ownerName : string.Empty);
		}

		#region Window events handlers

		private void WindowOnLoaded(object sender, RoutedEventArgs e)
		{
			// DebugMain writes into these controls until WindowOnClosing sets them back to null.
			DebugMain.ListViewOutput = this.lvCommunLog;
			DebugMain.TextBlockOutput = this.tbPaketCount;
			CommunAppExt.DebugOutput = true;
			this.setupApp.LoadOrCreate();
			// Fits the saved position to the primary screen size before it is applied to the
			// window.
			this.setupApp.Items.dlgPosition.TestToScreen((int)SystemParameters.PrimaryScreenWidth, (int)SystemParameters.PrimaryScreenHeight);
			this.setupApp.Items.dlgPosition.SetValues(this);
			// Loads 00Default.txt from the history folder without a dialog; if that file does not
			// exist the combo stays empty, but later saves go to that path.
			this.SendHistoryLoad("00Default");
			this.timerForSpeed.Tick += this.TimerForSpeedOnTick;
		}

		private void TimerForSpeedOnTick(object sender, EventArgs e)
		{
			// The counter is reset after each read, so the shown value is the number of packets
			// counted during the last one-second interval.
			this.tbPaketSpeed.Text = ProtocolBaseMain.paketCount.ToString() + "/s";
			ProtocolBaseMain.paketCount = 0;
		}

		private void ButtonConnectOnClick(object sender, RoutedEventArgs e)
		{
			// The state changes only when Start reports success; on failure Connect stays enabled.
			if (this.Protocol.Start())
				this.SetState(EnumAppState.Connected);
		}
		private void ButtonDisConnectOnClick(object sender, RoutedEventArgs e)
		{
			this.Protocol.Stop();
			this.SetState(EnumAppState.Started);
		}
		private void ButtonSettingsOnClick(object sender, RoutedEventArgs e)
		{
			var dlg = new DlgSimpleTabsUtils();
			dlg.Header = CommunConsts.appNameStr + " " + CommunConsts.appVersionStr + " - Configuration";
			// Runs when the dialog reports a changed configuration and saves the connection type
			// and the settings of every connection kind, not just the active one.
			dlg.OnConfigChanged += () => {
				ConnectsConstants.SetupConnectionTypeWithWrapper.Save();
				Connects.SerialPort.CommunSerialPortMain.SetupSave();
				Connects.USBFTDI.CommunUSBFTDIMain.SetupSave();
				Connects.BlueTooth.CommunBlueToothMain.SetupSave();
				Connects.USBDevice.CommunUSBDeviceMain.SetupSave();
			};
			dlg.Show(ConnectsConstants.ConfigTabs);
		}

		private void ComboBoxSendOnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
				this.ButtonSendOnClick(null, null);
		}
		private void ButtonSendHistoryClearOnClick(object sender, RoutedEventArgs e)
		{
			// Clearing does not set fileWithSendHistoryChanged, so the history file keeps its
			// lines until another line is added.
			this.cbSend.Items.Clear();
		}
		private void ButtonSendHistoryLoadOnClick(object sender, RoutedEventArgs e)
		{
			// Lines added since the last load are written to the current file before another is chosen.
			this.SendHistoryStore();
			this.SendHistoryLoad(null);
		}
		private void ButtonSendOnClick(object sender, RoutedEventArgs e)
		{
			string paketOut = string.Empty;
			paketOut = this.cbSend.Text;
			if (string.IsNullOrWhiteSpace(paketOut))
				return;

			// send first char
			if (Keyboard.Modifiers == ModifierKeys.Shift)
			{
				// With Shift alone held, only the first character goes out raw through SendRowData
				// and the rest stays in the box, e.g. "AB" sends "A" and leaves "B"; if what is
				// left starts with a quote or is blank, the box is cleared instead.
				if (paketOut[0] == '"')
					this.cbSend.Text = string.Empty;
				else
				{
					this.Protocol.SendRowData(paketOut[0].ToString());
					paketOut = paketOut.Substring(1);
					if (paketOut.Length > 0 && paketOut[0] == '"')
						this.cbSend.Text = string.Empty;
					else
						this.cbSend.Text = string.IsNullOrWhiteSpace(paketOut) ? string.Empty : paketOut;
				}
				return;
			}

			// send
			this.Send.IsEnabled = false;
			// The whole line, note included, is kept in history; a line already present is not
			// added twice.
			if (!this.cbSend.Items.Contains(paketOut))
			{
				this.cbSend.Items.Add(paketOut);
				this.fileWithSendHistoryChanged = true;
			}
			// A double quote starts a note that is not sent: for AB12 "reply" the quote is at
			// index 5, the cut leaves "AB12 " and the trim sends "AB12".
			int index = paketOut.IndexOf('"');
			if (index < 0)
				index = paketOut.Length;
			paketOut = paketOut.Substring(0, index);
			paketOut = paketOut.Trim(' ');
			// A line that is only a note sends nothing, but the button is still re-enabled.
			if (string.IsNullOrWhiteSpace(paketOut))
			{
				this.Send.IsEnabled = true;
				return;
			}
			this.Protocol.Send(paketOut);
			this.Send.IsEnabled = true;
		}

		private void BorderPaketCountMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Clicking the counter border toggles debug output; when it is off, the log is cleared
			// and shows a locked marker.
			CommunAppExt.DebugOutput = !CommunAppExt.DebugOutput;
			DebugMain.ListViewOutput.IsEnabled = CommunAppExt.DebugOutput;
			DebugMain.ListViewOutput.Items.Clear();
			if (!CommunAppExt.DebugOutput)
				DebugMain.ListViewOutput.Items.Add("[locked]");
			DebugMain.TextBlockOutput.Text = CommunAppExt.DebugOutput ? "---" : "[locked]";
		}
		private void BorderPaketSpeedMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Toggling IsEnabled starts or stops the timer.
			this.timerForSpeed.IsEnabled = !this.timerForSpeed.IsEnabled;
			this.tbPaketSpeed.Text = this.timerForSpeed.IsEnabled ? "---" : "[locked]";
		}
		private void ButtonCommunLogClearOnClick(object sender, RoutedEventArgs e)
		{
			this.lvCommunLog.Items.Clear();
			// The DebugMain counters are reset together with the list, so the count text starts
			// again from zero.
			DebugMain.ItemsCountRecv = 0;
			DebugMain.ItemsCountSend = 0;
			this.tbPaketCount.Text = "-/-";
		}
		private void ButtonControlShowHideOnClick(object sender, RoutedEventArgs e)
		{
			this.controlShow = !this.controlShow;
			// Hides or shows the top control row, which is 40 units high.
			this.GridMain.RowDefinitions[0].Height = new GridLength(this.controlShow ? 40 : 0);
		}

		#endregion Window events handlers

		#region Functions

		/// <summary>
		/// Enables Connect only in Started and DisConnect only in Connected; sending, counters and
		/// log are enabled in Connected or Library. Library also collapses the top control row and
		/// the fourth column of GridLast.
		/// </summary>
		private void SetState(EnumAppState state)
		{
			appState = state;
			this.Connect.IsEnabled = appState == EnumAppState.Started;
			this.DisConnect.IsEnabled = appState == EnumAppState.Connected;
			bool enabled;
			// The chained assignment sets the combo and HistClears and copies the same flag into
			// enabled for the next lines.
			this.cbSend.IsEnabled = enabled = this.HistClears.IsEnabled = appState == EnumAppState.Connected || appState == EnumAppState.Library;
			this.SendExt.IsEnabled = enabled;
			this.Send.IsEnabled = enabled;
			this.tbPaketCount.IsEnabled = enabled = this.tbPaketSpeed.IsEnabled = appState == EnumAppState.Connected || appState == EnumAppState.Library;
			this.brPaketSpeed.IsEnabled = enabled;
			this.brPaketCount.IsEnabled = enabled;
			enabled = appState == EnumAppState.Connected || appState == EnumAppState.Library;
			this.Control.IsEnabled = enabled;
			this.Clear.IsEnabled = enabled;
			this.lvCommunLog.IsEnabled = enabled;
			if (appState == EnumAppState.Library)
			{
				this.GridMain.RowDefinitions[0].Height = new GridLength(0);
				this.GridLast.ColumnDefinitions[3].Width = new GridLength(0);
			}
		}

		private void SendHistoryLoad(string fileName = null)
		{
			// History files live in a PaketsHistory folder, which is created on first use.
			string dir = Path.Combine(SpecialDirs.GetDirectory(SpecialDirs.EnumLocationType.LocalRootApp), CommunConsts.dirMain, CommunConsts.dirApp, "PaketsHistory");

			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			// With no name the user picks a file; cancelling keeps the current file and its items.
			if (fileName == null)
			{
				System.Windows.Forms.OpenFileDialog o = new System.Windows.Forms.OpenFileDialog();
				o.InitialDirectory = dir;
				o.Title = "Select file with pakets to send";
				o.Multiselect = false;
				if (o.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					this.fileWithSendHistory = o.FileName;
				else
					return;
			}
			else
			{
				// A given name maps to that name plus .txt in the history folder.
				fileWithSendHistory = Path.Combine(dir, fileName + ".txt");
			}
			// A missing file leaves the items and the flag as they are, but the path now points at
			// it, so the next store creates it.
			if (File.Exists(this.fileWithSendHistory))
			{
				string[] lines = File.ReadAllLines(this.fileWithSendHistory);
				this.cbSend.Items.Clear();
				foreach (string item in lines)
					this.cbSend.Items.Add(item);
				this.fileWithSendHistoryChanged = false;
			}
		}
		private void SendHistoryStore()
		{
			// An empty list is never written, so a cleared history leaves the file unchanged;
			// after a clear followed by one new line, the file is replaced by that single line.
			if (this.fileWithSendHistoryChanged && this.cbSend.Items.Count > 0)
			{
				var arr = new List<string>();
				foreach (string item in this.cbSend.Items)
				{
					arr.Add(item);
				}
				File.WriteAllLines(this.fileWithSendHistory, arr.ToArray());
			}
		}

		#endregion Functions

		private void WindowOnClosing(object sender, CancelEventArgs e)
		{
			// Output is switched off and the controls are detached before the window closes, so
			// DebugMain no longer writes into this window's controls.
			CommunAppExt.DebugOutput = false;
			DebugMain.ListViewOutput = null;
			DebugMain.TextBlockOutput = null;
			this.timerForSpeed.Stop();
			this.SendHistoryStore();
			// The current position is copied into the setup before saving, so the next start
			// restores it.
			this.setupApp.Items.dlgPosition.GetValues(this);
			setupApp.Save();
			// Only library mode calls CommunAppExt.ShowDebug, passing null and false.
			if (appState == EnumAppState.Library)
			{
				CommunAppExt.ShowDebug(null, false);
			}
		}

		public enum EnumAppState
		{
			Started,
			Connected,
			Library,
			Debug
		}
	}
}
