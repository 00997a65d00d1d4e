/*
 * Holds six one-byte pressure channels and, in the extended class, an optional smoothed copy of
 * them. The base class resets and copies the raw channels with their flag. The extended class
 * builds one averager per channel in Init, and Process writes the averaged result to pressureOut
 * when ToProcess asks for it.
 */
namespace Sensors.Data
{

	public class DataPressure : DataDeviceBase
	{

		/// <summary>
		/// Fixes the length of pressure, pressureOut and the averager array.
		/// </summary>
		protected const int PressureChannles = 6;

		// DATA -------------------------------------------------------------------------------------

		public bool valP = false;

		public byte[] pressure = new byte[PressureChannles];

		// base class STANDARD METHODS --------------------------------------------------------------

		public override void ResetAll()
		{
			System.Array.Clear(pressure, 0, pressure.Length);
			valP = false;
			Valid = false;
		}

		public override void CopyDataAll(DataDeviceBase dataDevice)
		{

			DataPressure dataPressure = (DataPressure)dataDevice;

			dataPressure.valP = valP;
			// Copies into the target's existing array; the target's Valid flag is left as it was.
			System.Array.Copy(pressure, dataPressure.pressure, pressure.Length);
		}
	}

	public class DataPressureExt : DataPressure
	{
		public enum EnumProcess
		{
			None = 0x0000,
			Everage = 0x0001
		}
		public EnumProcess ToProcess = EnumProcess.None;

		/// <summary>
		/// Stays null until Init, so Init must run before any averaging call while the setting is
		/// not NoEverage.
		/// </summary>
		protected XUtils.Math.Everage[] everages = null;

		// extended DATA -------------------------------------------------------------------------------------

		public byte[] pressureOut = new byte[PressureChannles];




		// base class STANDARD METHODS --------------------------------------------------------------

		public override void Init()
		{
			everages = new XUtils.Math.Everage[PressureChannles];
			for (int i = 0; i < PressureChannles; i++)
			{
				everages[i] = new XUtils.Math.Everage(Setup.SensorsAppSettings.Setup.Items.everageType, Setup.SensorsAppSettings.Setup.Items.everageCount);
			}
		}

		public override void Process()
		{
			if ((ToProcess & EnumProcess.Everage) != 0) Everage();
		}

		public void Everage()
		{
			if (Setup.SensorsAppSettings.Setup.Items.everageType == XUtils.Math.Everage.EnumEverageType.NoEverage)
			{
				for (int i = 0; i < PressureChannles; i++)
				{
					pressureOut[i] = pressure[i];
				}
			}
			else
			{
				for (int i = 0; i < PressureChannles; i++)
				{
					// Each channel's averaged value is cast back to byte for the output.
					pressureOut[i] = (byte)everages[i].NextValue(pressure[i]);
				}

			}
		}
	}




}
