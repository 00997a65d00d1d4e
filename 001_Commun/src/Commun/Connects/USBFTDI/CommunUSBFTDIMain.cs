/*
 * Implements IConnect for an FTDI USB device through FTDILow, using the serial number and baud
 * rate stored in a static XML setup. Start opens the device, purges its queues and sets 8 data
 * bits, 2 stop bits and no parity before applying the baud rate; Stop purges and closes.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using Commun.Connects.Base;
using Commun.Global;
using XUtils.Setup;

namespace Commun.Connects.USBFTDI
{
	public class CommunUSBFTDIMain : IConnect
	{
		private FTDILow usb = new FTDILow();


		public bool ShowDebugInfo { get; set; }
		public ConstsGlobal.EnumReceiveType ReceiveType { get; set; }

		#region Communication

		public bool Start()
		{
			try
			{
				// A failure to open is only reported here; the IsOpen check below decides the
				// result.
				this.usb.OpenDeviceBySerialNumber(SetupConnectParams.ident);
			}
			catch
			{
				MessageBox.Show("USB zarizeni s identem '" + SetupConnectParams.ident + "' se nepodarilo otevrit!", "!!! Chyba zarizeni !!!");
			}
			if (!this.usb.IsOpen)
				return false;

			try
			{
				// Stale queue contents are dropped, then a 100 ms pause comes before the line
				// settings are applied.
				this.usb.PurgeQueuesDevice();
				Thread.Sleep(100);
				this.usb.SerialSetDataCharacteristics(FTDIConstants.FTDataBits.Bits_8, FTDIConstants.FTStopBits.Bits_2, FTDIConstants.FTParity.None);
				this.usb.SerialBaudRate = SetupConnectParams.baudRate;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), "CommunUSBFTDIMain - Start");
				// The device is closed again, so a later Start can open it.
				try { this.usb.CloseDevice(); } catch { }
				return false;
			}
			Thread.Sleep(100);
			return true;
		}
		public void Stop()
		{
			this.usb.PurgeQueuesDevice();
			Thread.Sleep(100);
			this.usb.CloseDevice();
		}

		public bool IsOpen
		{
			get
			{
				return this.usb.IsOpen;
			}
		}
		public void Send(string paketOut)
		{
			// ASCII encoding turns any non-ASCII character into '?'.
			byte[] send = Encoding.ASCII.GetBytes(paketOut);
			this.usb.Write(send);
		}
		public int Receive(ref byte[] buffer, int bufferSize)
		{
			// Returns the number of bytes read into buffer.
			return (int)this.usb.ReadReceived(ref buffer, bufferSize);
		}

		#endregion Communication

		#region Setup

		/// <summary>
		/// Static, so all instances share one setup; it is loaded lazily on the first read of
		/// SetupConnectParams.
		/// </summary>
		private static SetupWrapper<SetupParamsUSBFTDI> setupParams = new SetupWrapper<SetupParamsUSBFTDI>(true) { LocationType = CommunConsts.LocationType, InPath = CommunConsts.LocationDir, FilePath = Path.Combine(CommunConsts.dirMain, CommunConsts.dirApp), FileName = CommunConsts.namefileSetupFTDIName, FileExtension = "xml" };

		public static SetupParamsUSBFTDI SetupConnectParams
		{
			get
			{
				if (!setupParams.IsLoaded)
					setupParams.LoadOrCreate();
				return setupParams.Items;
			}
		}
		public static void SetupSave()
		{
			setupParams.Save();
		}
		#endregion Setup
	}
}
