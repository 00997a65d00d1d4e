/*
 * Drives a device that reports accelerometer, gyroscope, magnetometer and six pressure channels.
 * Init sets up fifteen graph channels, and GetDataClass builds the data object with one "Data0"
 * entry per kind. PaketOnReceived fills that object from each packet, and DataToShow and
 * DataToMatlab then read it. Start sends a fixed command sequence over the shared port.
 * MeasureAction turns recording of the three motion sensors on and off through static fields that
 * every instance shares.
 */
using Sensors.Data;

using Commun.Protocols;
using Commun.Protocols.TextTypeA;
using Commun.AppExt;
using UniversalDataV4.ValuesItems;
using System.Windows;


namespace Sensors.Device
{

	public class SensorsDevicePressure : IDevice
	{

		public void Init(Window owner)
		{

			// The order of graph slots matters: DataToShow writes indices 0–2 for accel, 3–5 for
			// gyro, 6–8 for mag and 9–14 for the pressure channels.
			XUtils.Graph.UtilsSimpleGraph.CreateGraphItems(new XUtils.Graph.UtilsSimpleGraphItem[] {

				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Accel.X", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(0), ValueMin = ConstValueAccelMin, ValueMax = ConstValueAccelMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Accel.y", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(1), ValueMin = ConstValueAccelMin, ValueMax = ConstValueAccelMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Accel.z", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(2), ValueMin = ConstValueAccelMin, ValueMax = ConstValueAccelMax },

				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Gyro.X", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(3), ValueMin = ConstValueGyroMin, ValueMax = ConstValueGyroMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Gyro.y", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(4), ValueMin = ConstValueGyroMin, ValueMax = ConstValueGyroMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Gyro.z", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(5), ValueMin = ConstValueGyroMin, ValueMax = ConstValueGyroMax },

				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Mag.X", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(6), ValueMin = ConstValueMagMin, ValueMax = ConstValueMagMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Mag.y", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(7), ValueMin = ConstValueMagMin, ValueMax = ConstValueMagMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Mag.z", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(8), ValueMin = ConstValueMagMin, ValueMax = ConstValueMagMax },

				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Pressure.1", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(9), ValueMin = ConstValuePressureMin, ValueMax = ConstValuePressureMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Pressure.2", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(10), ValueMin = ConstValuePressureMin, ValueMax = ConstValuePressureMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Pressure.3", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(11), ValueMin = ConstValuePressureMin, ValueMax = ConstValuePressureMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Pressure.4", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(12), ValueMin = ConstValuePressureMin, ValueMax = ConstValuePressureMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Pressure.5", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(13), ValueMin = ConstValuePressureMin, ValueMax = ConstValuePressureMax },
				new XUtils.Graph.UtilsSimpleGraphItem(){ Name = "Pressure.6", PenColor = XUtils.Graph.UtilsSimpleGraph.GetColor(14), ValueMin = ConstValuePressureMin, ValueMax = ConstValuePressureMax },


			  }
			);
        }

        public DataFromDevice GetDataClass()
		{
			// The "Data0" keys must match the lookups in PaketOnReceived, DataToShow and
			// DataToMatlab, which throw KeyNotFoundException otherwise. These are plain data
			// classes rather than the extended ones, so their Process does nothing.
			DataFromDevice dataFromDevice = new DataFromDevice();
			dataFromDevice.DeviceName = "AccelGyroMagPressure";
			dataFromDevice.dataAccelGyroMag["Data0"] = new DataAccelGyroMag();
			dataFromDevice.dataPressure["Data0"] = new DataPressure();
			return dataFromDevice;
		}

		public void ConfigChanegd()
		{
		}

		public void Start()
		{

			// Each command's status is compared with OK, but the branches are empty, so the
			// sequence continues whatever the reply.
			Commun.Protocols.TextTypeA.PaketToReceive paketToReceive = null;


			// disabling sensors
			if (paketToSend.CreateSimplePaket("C", 05).SendAndReceive(CommunAppExt.comPortWork, out paketToReceive, (int)CommunAppExtConsts.EnumRecv.AllParts) == (int)CommunAppExtConsts.EnumSendEndRecvStatus.OK)
			{
			}

			// Fixed pauses separate the commands: 500 ms after the first and 200 ms after each of
			// the next two.
			System.Threading.Thread.Sleep(500);

			// enabling accel
			if (paketToSend.CreateSimplePaket("C", 18, new string[] { "AGMP" }).SendAndReceive(CommunAppExt.comPortWork, out paketToReceive, (int)CommunAppExtConsts.EnumRecv.AllParts) == (int)CommunAppExtConsts.EnumSendEndRecvStatus.OK)
			{
			}


			System.Threading.Thread.Sleep(200);

			// enabling all interrupts sensor data ready
			if (paketToSend.CreateSimplePaket("C", 16, new int[] { 50 }).SendAndReceive(CommunAppExt.comPortWork, out paketToReceive, (int)CommunAppExtConsts.EnumRecv.AllParts) == (int)CommunAppExtConsts.EnumSendEndRecvStatus.OK)
			{
			}

			System.Threading.Thread.Sleep(200);

			// streaming enable
			if (paketToSend.CreateSimplePaket("C", 6).SendAndReceive(CommunAppExt.comPortWork, out paketToReceive, (int)CommunAppExtConsts.EnumRecv.AllParts) == (int)CommunAppExtConsts.EnumSendEndRecvStatus.OK)
			{
			}
		}

		/// <summary>
		/// Sends only the first command of Start; the recording state is left to MeasureAction.
		/// </summary>
		public void Stop()
		{

			Commun.Protocols.TextTypeA.PaketToReceive paketToReceive = null;

			// disabling sensors
			if (paketToSend.CreateSimplePaket("C", 05).SendAndReceive(CommunAppExt.comPortWork, out paketToReceive, (int)CommunAppExtConsts.EnumRecv.AllParts) == (int)CommunAppExtConsts.EnumSendEndRecvStatus.OK)
			{
			}
		}

		/// <summary>
		/// Reset on each call and set by any group found; it becomes the return value.
		/// </summary>
		private bool dataValid = false;
		public bool PaketOnReceived(Commun.Protocols.TextTypeA.PaketToReceive pakeNameD, DataFromDevice dataFromDevice, uint number)
		{

			dataValid = false;

			// Reuses the caller's object, so a group absent from this packet keeps its earlier
			// values, and only the flags mark what is new.
			DataAccelGyroMag dataAccelGyroMag = dataFromDevice.dataAccelGyroMag["Data0"];
			// The flags are cleared for each packet, so a group absent from it is not marked valid.
			dataAccelGyroMag.Valid = dataAccelGyroMag.valA = dataAccelGyroMag.valG = dataAccelGyroMag.valM = false;
			if (pakeNameD.FindDataName("A"))
			{
				dataValid = dataAccelGyroMag.Valid = dataAccelGyroMag.valA = true;
				// The three consecutive GetDataNumberNext calls fill x, y and z in that order, so
				// reordering them swaps the axes.
				dataAccelGyroMag.Ax = pakeNameD.GetDataNumberNext();
				dataAccelGyroMag.Ay = pakeNameD.GetDataNumberNext();
				dataAccelGyroMag.Az = pakeNameD.GetDataNumberNext();
				if (measureYes)
				{
					// Recorded values are cast to short and tagged with the caller's packet
					// number.
					dataAccel.AddValue(new ItemNumberPoint3DInt32((short)dataAccelGyroMag.Ax, (short)dataAccelGyroMag.Ay, (short)dataAccelGyroMag.Az, number));
				}
			}
			if (pakeNameD.FindDataName("G"))
			{
				dataValid = dataAccelGyroMag.Valid = dataAccelGyroMag.valG = true;
				dataAccelGyroMag.Gx = pakeNameD.GetDataNumberNext();
				dataAccelGyroMag.Gy = pakeNameD.GetDataNumberNext();
				dataAccelGyroMag.Gz = pakeNameD.GetDataNumberNext();
				if (measureYes)
				{
					dataGyro.AddValue(new ItemNumberPoint3DInt32((short)dataAccelGyroMag.Gx, (short)dataAccelGyroMag.Gy, (short)dataAccelGyroMag.Gz, number));
				}
			}
			if (pakeNameD.FindDataName("M"))
			{
				dataValid = dataAccelGyroMag.Valid = dataAccelGyroMag.valM = true;
				dataAccelGyroMag.Mx = pakeNameD.GetDataNumberNext();
				dataAccelGyroMag.My = pakeNameD.GetDataNumberNext();
				dataAccelGyroMag.Mz = pakeNameD.GetDataNumberNext();
				if (measureYes)
				{
					dataMag.AddValue(new ItemNumberPoint3DInt32((short)dataAccelGyroMag.Mx, (short)dataAccelGyroMag.My, (short)dataAccelGyroMag.Mz, number));
				}
			}

			DataPressure dataPressure = dataFromDevice.dataPressure["Data0"];
			// Cleared for each packet, like the motion flags above.
			dataPressure.Valid = dataPressure.valP = false;
			if (pakeNameD.FindDataName("P"))
			{
				dataValid = dataPressure.Valid = dataPressure.valP = true;
				// Six values, one per channel, each cast to byte.
				dataPressure.pressure[0] = (byte)pakeNameD.GetDataNumberNext();
				dataPressure.pressure[1] = (byte)pakeNameD.GetDataNumberNext();
				dataPressure.pressure[2] = (byte)pakeNameD.GetDataNumberNext();
				dataPressure.pressure[3] = (byte)pakeNameD.GetDataNumberNext();
				dataPressure.pressure[4] = (byte)pakeNameD.GetDataNumberNext();
				dataPressure.pressure[5] = (byte)pakeNameD.GetDataNumberNext();
			}


			return dataValid;
		}

		public bool DataToShow(DataFromDevice dataFromDevice)
		{

			DataAccelGyroMag dagn = dataFromDevice.dataAccelGyroMag["Data0"];

			// Graph slots of groups missing from this packet are not written, so they keep their
			// last value.
			if (dagn.Valid)
			{
				if (dagn.valA)
				{
					XUtils.Graph.UtilsSimpleGraph.items[0].value = dagn.Ax;
					XUtils.Graph.UtilsSimpleGraph.items[1].value = dagn.Ay;
					XUtils.Graph.UtilsSimpleGraph.items[2].value = dagn.Az;
				}
				if (dagn.valG)
				{
					XUtils.Graph.UtilsSimpleGraph.items[3].value = dagn.Gx;
					XUtils.Graph.UtilsSimpleGraph.items[4].value = dagn.Gy;
					XUtils.Graph.UtilsSimpleGraph.items[5].value = dagn.Gz;
				}
				if (dagn.valM)
				{
					XUtils.Graph.UtilsSimpleGraph.items[6].value = dagn.Mx;
					XUtils.Graph.UtilsSimpleGraph.items[7].value = dagn.My;
					XUtils.Graph.UtilsSimpleGraph.items[8].value = dagn.Mz;
				}

			}
			



			DataPressure dataP = dataFromDevice.dataPressure["Data0"];

			if (dataP.Valid)
			{
				if (dataP.valP)
				{
					// Pressure channel i goes to graph slot i + 9, after the nine motion slots.
					for (int i = 0; i < dataP.pressure.Length; i++)
					{
						XUtils.Graph.UtilsSimpleGraph.items[i + 9].value = dataP.pressure[i];
					}
				}
			}
			


			// Returns true whether or not anything was written.
			return true;

		}

		public int DataToMatlabCount()
		{
			// Reports six entries.
			return 6;
		}
		
		/// <summary>
		/// The six pressure channels, then the packet number in the slot after them.
		/// </summary>
		public bool DataToMatlab(DataFromDevice dataFromDevice, double[] dataOut)
		{
			// dataOut must hold at least pressure.Length + 1 elements, here seven, or the last
			// write throws IndexOutOfRangeException.
			DataPressure dataP = dataFromDevice.dataPressure["Data0"];
			for (int i = 0; i < dataP.pressure.Length; i++)
			{
				dataOut[i] = dataP.pressure[i];
			}
			dataOut[dataP.pressure.Length] = dataFromDevice.Item;
			return true;
		}


		public void MeasureAction(EnumMeasureAction action, UniversalDataV4.Measure.MeasureData measure)
		{
			switch (action)
			{
				case EnumMeasureAction.Start:
					// Fresh containers for each recording, so samples from an earlier run are not
					// carried into this one.
					dataAccel = new DataValueItemsNumberPoint3DInt32("Accel");
					dataGyro  = new DataValueItemsNumberPoint3DInt32("Gyro");
					dataMag   = new DataValueItemsNumberPoint3DInt32("Mag");
					measureYes = true;
					break;

				case EnumMeasureAction.Stop:
					// Stops recording, then adds set "Set1" with list "ValuesAGM" holding the
					// three containers; pressure values are not recorded.
					measureYes = false;
					var dataList = measure.AddSet("Set1").Items.Add("ValuesAGM");
					dataList.Items.Add(dataAccel);
					dataList.Items.Add(dataGyro);
					dataList.Items.Add(dataMag);
					break;
			}
		}


		/// <summary>
		/// Static, so all instances share one sender, and likewise the recording containers and
		/// flag below.
		/// </summary>
		private static PaketToSend paketToSend = new PaketToSend();

		private static DataValueItemsNumberPoint3DInt32 dataAccel = new DataValueItemsNumberPoint3DInt32("Accel");
		private static DataValueItemsNumberPoint3DInt32 dataGyro  = new DataValueItemsNumberPoint3DInt32("Gyro");
		private static DataValueItemsNumberPoint3DInt32 dataMag   = new DataValueItemsNumberPoint3DInt32("Mag");



		/// <summary>
		/// Set between the measure's Start and Stop, while the samples are recorded.
		/// </summary>
		private static bool measureYes = false;


		/// <summary>
		/// Graph axis limits passed to the items built in Init.
		/// </summary>
		private const int ConstValueAccelMin = -32000;
		private const int ConstValueAccelMax = +32000;

		private const int ConstValueGyroMin = -32000;
		private const int ConstValueGyroMax = +32000;

		private const int ConstValueMagMin = -32000;
		private const int ConstValueMagMax = +32000;

		/// <summary>
		/// Limits for the six pressure graph channels.
		/// </summary>
		private const int ConstValuePressureMin = -255;
		private const int ConstValuePressureMax = +255;


	}

}
