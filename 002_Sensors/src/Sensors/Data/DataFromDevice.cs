/*
 * Groups one device's data: sensor data sets keyed by name, a packet counter, a name and button
 * state. DataFromDevice passes Init, reset and copy on to every entry, and DataDeviceBase supplies
 * the empty virtual hooks that the data classes override. Copying matches entries by key, so the
 * source and target must hold the same keys.
 */
using System.Collections.Generic;

namespace Sensors.Data
{

	public class DataFromDevice
	{

		public DeviceInfo deviceInfo = new DeviceInfo();
		public Dictionary<string, DataAccelGyroMag> dataAccelGyroMag = new Dictionary<string, DataAccelGyroMag>();

		public string DeviceName { get; set; }
		public uint Item { get; set; }

		public Dictionary<string, DataPressure> dataPressure = new Dictionary<string, DataPressure>();

		public void Init()
		{
			foreach (DataAccelGyroMag data in dataAccelGyroMag.Values) data.Init();

			foreach (DataPressure data in dataPressure.Values) data.Init();
		}

		public void ResetDataAll()
		{


			Item = 0;

			foreach (DataAccelGyroMag data in dataAccelGyroMag.Values) data.ResetAll();

			foreach (DataPressure data in dataPressure.Values) data.ResetAll();
		}

		/// <summary>
		/// Only Item and the keyed entries are copied, not DeviceName or deviceInfo. A key missing
		/// from the target throws KeyNotFoundException.
		/// </summary>
		public virtual void CopyDataAll(DataFromDevice dataFromDevice)
		{

			dataFromDevice.Item = Item;


			foreach (string key in dataAccelGyroMag.Keys)
			{
				dataAccelGyroMag[key].CopyDataAll(dataFromDevice.dataAccelGyroMag[key]);
			}


			foreach (string key in dataPressure.Keys)
			{
				dataPressure[key].CopyDataAll(dataFromDevice.dataPressure[key]);
			}
		}


	}

	public class DeviceInfo
	{
	}



	public class DataDeviceBase
	{

		public bool Valid = false;

		public virtual void Init()
		{

		}

		public virtual void Process()
		{

		}

		public virtual void ResetAll()
		{
		}

		public virtual void CopyDataAll(DataDeviceBase dataDevice)
		{
		}

	}

	public class ButtonsUni
	{

		/// <summary>
		/// Each value is a single bit, so several buttons can be combined in one mask.
		/// </summary>
		public enum EnumButton
		{
			None = 0,
			One = 1,
			Two = 2,
			Three = 4,
			Four = 8,
			Five = 16,
			Six = 32,
			Seven = 64,
			Eight = 128,

		}

		public Dictionary<EnumButton, ButtonUni> butons = new Dictionary<EnumButton, ButtonUni>();


		/// <summary>
		/// Entries stay in the dictionary; only their state is cleared.
		/// </summary>
		public void ResetAll()
		{
			foreach (ButtonUni button in butons.Values)
			{
				button.valid = false;
				button.time = 0;
			}
		}

		/// <summary>
		/// Creates and stores a button on first request, so each identifier maps to one shared
		/// instance.
		/// </summary>
		public ButtonUni GetButtonByIdent(EnumButton ident)
		{
			if(!butons.ContainsKey(ident))
			{
				butons[ident] = new ButtonUni() { ident = ident };
			}
			return butons[ident];

		}
	}

	public class ButtonUni
	{

		public ButtonsUni.EnumButton ident = ButtonsUni.EnumButton.None;
		public bool valid = false;
		public int time = 00;

	}

}
