/*
 * Declares the return codes, option values and P/Invoke bindings for the native FTD2XX.dll driver
 * library. The enum values are the raw numbers the native functions take or return, so they must
 * not be renumbered. Each function after the first two takes a device handle as a 32-bit uint
 * obtained from FTOpen or FTOpenEx. Every function returns an FTStatus, and results come back
 * through out parameters or caller-supplied buffers.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Commun.Connects.Base;

namespace Commun.Connects.USBFTDI
{
	public class FTDIConstants
	{
		/// <summary>
		/// OK is zero; any other value names why the call failed.
		/// </summary>
		public enum FTStatus : uint
		{							// Return Codes
			OK = 0,
			InvalidHandle = 1,
			DeviceNotFound = 2,
			DeviceNotOpened = 3,
			IOError = 4,
			InsufficientResources = 5,
			InvalidParameter = 6,
			InvalidBaudRate = 7,
			DeviceNotOpenedForErase = 8,
			DeviceNotOpenedForWrite = 9,
			FailedToWriteDevice = 10,
			EEPromRreadFailed = 11,
			EEPropWriteFailed = 12,
			EEPromEraseFailed = 13,
			EEPromNotPresent = 14,
			EEPromNotProgrammed = 15,
			InvalidArgs = 16,
			NotSupported = 17,
			OtherError = 18,
		}
		/// <summary>
		/// Chooses how FTOpenEx reads its data bytes: as a serial number, a description or a
		/// location.
		/// </summary>
		public enum FTOpenBy : uint
		{
			SerialNumber = 1,
			Description = 2,
			Location = 4
		}

		/// <summary>
		/// High-bit flags passed to FTListDevices in dwFlags.
		/// </summary>
		public enum FTListFlags : uint
		{
			NumberOnly = 0x80000000,
			ByIndex = 0x40000000,
			All = 0x20000000
		}

		public enum FTDataBits : byte
		{
			Bits_8 = 8,
			Bits_7 = 7,
			Bits_6 = 6,
			Bits_5 = 5,
		}

		/// <summary>
		/// These values are native codes, not counts: 0 means one stop bit, 1 one and a half, and 2
		/// two.
		/// </summary>
		public enum FTStopBits : byte
		{
			Bits_1 = 0,
			Bits_1_5 = 1,
			Bits_2 = 2
		}

		public enum FTParity : byte
		{
			None = 0,
			Odd = 1,
			Even = 2,
			Mark = 3,
			Space = 4
		}

		/// <summary>
		/// Flags can be combined; RX | TX, which is 3, purges both queues.
		/// </summary>
		public enum FTPurgeMask : int
		{
			None = 0x0,
			RX = 0x1,
			TX = 0x2
		}


		#region externals
		/// <summary>
		/// The library is loaded on the first call into it; if the DLL cannot be found, the call
		/// throws DllNotFoundException.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_ListDevices")]
		public static extern FTStatus FTListDevices(
			ref uint pvArg1, //out
			IntPtr pvArg2,
			FTListFlags dwFlags
			);

		/// <summary>
		/// Binds to the same FT_ListDevices entry point, here with a device index and a byte buffer
		/// that receives the string chosen by lngFlags.
		/// </summary>
		[DllImport("FTD2XX.DLL", EntryPoint = "FT_ListDevices")]
		public static extern FTStatus FT_GetDeviceString(
			UInt32 lngDeviceIndex,
			[MarshalAs(UnmanagedType.LPArray)] byte[] name,
			int lngFlags
			);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_Open")]
		public static extern FTStatus FTOpen(int iDevice, out uint ftHandle);

		/// <summary>
		/// data is passed as a pointer to the first byte of the array and is read according to
		/// openBy.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_OpenEx")]
		public static extern FTStatus FTOpenEx(
			[MarshalAs(UnmanagedType.LPArray)] byte[] data,
			FTOpenBy openBy, out uint ftHandle);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_Close")]
		public static extern FTStatus FTClose(uint ftHandle);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_ResetDevice")]
		public static extern FTStatus FTResetDevice(uint ftHandle);

		/// <summary>
		/// lpdwBytesWritten reports how many of dwBytesToWrite the driver accepted.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_Write")]
		public static extern FTStatus FTWrite(
			uint ftHandle,
			[MarshalAs(UnmanagedType.LPArray)] byte[] data,
			uint dwBytesToWrite,
			out uint lpdwBytesWritten);

		/// <summary>
		/// This overload needs an unmanaged buffer of at least dwBytesToRead bytes from the caller;
		/// FTRead2 below marshals a managed array instead.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_Read")]
		public static extern FTStatus FTRead(
			uint ftHandle, IntPtr lpBuffer,
			uint dwBytesToRead,
			out uint lpdwBytesReturned);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_Read")]
		public static extern FTStatus FTRead2(uint ftHandle,
			[MarshalAs(UnmanagedType.LPArray)] byte[] data,
			uint dwBytesToRead,
			out uint lpdwBytesReturned);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_Purge")]
		public static extern FTStatus FTPurge(uint ftHandle, FTPurgeMask dwMask);

		/// <summary>
		/// Reports the number of bytes waiting in the receive queue.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_GetQueueStatus")]
		public static extern FTStatus FTGetQueueStatus(uint ftHandle,
			out uint lpdwAmountInRxQueue);


		[DllImport("FTD2XX.dll", EntryPoint = "FT_GetStatus")]
		public static extern FTStatus FTGetStatus(
			uint ftHandle,
			out uint lpdwAmountInRxQueue,
			out uint lpdwAmountInTxQueue,
			out uint lpdwEventStatus);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_GetLatencyTimer")]
		public static extern FTStatus FTGetLatencyTimer(
			uint ftHandle,
			out byte pucTimer);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_SetLatencyTimer")]
		public static extern FTStatus FTSetLatencyTimer(uint ftHandle, byte pucTimer);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_SetUSBParameters")]
		public static extern FTStatus FTSetUSBParameters(
			uint ftHandle,
			uint dwInTransferSize,
			uint dwOutTransferSize);

		/// <summary>
		/// The rate is passed as a plain number of bits per second.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_SetBaudRate")]
		public static extern FTStatus FTSetBaudRate(uint ftHandle, uint dwBaudRate);


		[DllImport("FTD2XX.dll", EntryPoint = "FT_SetBitMode")]
		public static extern FTStatus FTSetBitMode(uint ftHandle,
			byte mask, byte mode);


		[DllImport("FTD2XX.dll", EntryPoint = "FT_SetFlowControl")]
		public static extern FTStatus FTSetFlowControl(
			uint ftHandle,
			ushort usFlowControl,
			byte uxon,
			byte uxoff);

		/// <summary>
		/// Takes the FTDataBits, FTStopBits and FTParity values cast to byte.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_SetDataCharacteristics")]
		public static extern FTStatus FTSetDataCharacteristics(
			uint ftHandle,
			byte uWordLength,
			byte uStopBits, byte uParity);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_SetRts")]
		public static extern FTStatus FTSetRts(uint ftHandle);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_ClrRts")]
		public static extern FTStatus FTClrRts(uint ftHandle);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_SetDtr")]
		public static extern FTStatus FTSetDtr(uint ftHandle);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_ClrDtr")]
		public static extern FTStatus FTClrDtr(uint ftHandle);


		[DllImport("FTD2XX.dll", EntryPoint = "FT_EE_UASize")]
		public static extern FTStatus FTEEUASize(uint ftHandle,
			out uint lpdwSize);

		/// <summary>
		/// Like FTRead, this reads into an unmanaged buffer allocated by the caller.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_EE_UARead")]
		public static extern FTStatus FTEEUARead(uint ftHandle,
			IntPtr pucData,
			uint dwDataLen,
			out uint lpdwBytesRead);

		[DllImport("FTD2XX.dll", EntryPoint = "FT_EE_UAWrite")]
		public static extern FTStatus FTEEUAWrite(uint ftHandle,
			IntPtr pucData,
			uint dwDataLen);

		/// <summary>
		/// The out value is the COM port number.
		/// </summary>
		[DllImport("FTD2XX.dll", EntryPoint = "FT_GetComPortNumber")]
		public static extern FTStatus FTGetComPortNumber(
			uint ftHandle,
			out int lpdwComPortNumber);
		#endregion
	}
}
