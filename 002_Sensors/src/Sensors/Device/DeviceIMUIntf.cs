/*
 * Declares what each device type provides: graph setup, its data object, start and stop, decoding
 * packets into that object, display and export of the data, and starting or stopping a recording.
 */
using System.Windows;using Sensors.Data;
using Commun.Protocols.TextTypeA;
using UniversalDataV4.Measure;

namespace Sensors.Device
{
	public enum EnumMeasureAction
	{
		Start,
		Stop,
	}

	public interface IDevice
	{
		void Init(Window owner);
		DataFromDevice GetDataClass();
		void ConfigChanegd();

		void Start();
		void Stop();
		
		bool PaketOnReceived(Commun.Protocols.TextTypeA.PaketToReceive pakeNameD, DataFromDevice dataFromDevice, uint number);
		bool DataToShow(DataFromDevice dataFromDevice);
		int DataToMatlabCount();
		bool DataToMatlab(DataFromDevice dataFromDevice, double[] dataOut);

		void MeasureAction(EnumMeasureAction action, MeasureData measure);
	}
}
