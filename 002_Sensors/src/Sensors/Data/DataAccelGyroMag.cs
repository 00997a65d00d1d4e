/*
 * Holds one accelerometer, gyroscope and magnetometer sample. The extended class turns that sample
 * into smoothed values, tilt angles and a clamped roll value. The base class keeps raw x, y, z
 * triples with one validity flag per sensor group, resets them to NaN and copies them into another
 * instance. In the extended class, Process runs the steps chosen by the ToProcess flags, and each
 * step reads what the one before it wrote: smoothing fills outA*, Angles reads outA*, and the roll
 * scaling reads Roll. Init must run first so the averagers take the configured type and count.
 */
using System;

namespace Sensors.Data
{
	public class DataAccelGyroMag : DataDeviceBase
	{


		// DATA -------------------------------------------------------------------------------------

		public bool valA = false;
		public bool valG = false;
		public bool valM = false;

		/// <summary>
		/// Raw accelerometer axes; NaN after ResetData until a packet fills them again.
		/// </summary>
		public double Ax = 0;
		public double Ay = 0;
		public double Az = 0;

		public double Gx = 0;
		public double Gy = 0;
		public double Gz = 0;

		public double Mx = 0;
		public double My = 0;
		public double Mz = 0;

		// STANDARD METHODS --------------------------------------------------------------

		public void ResetData()
		{
			// NaN rather than zero marks the components as unset, so a reader that runs before new
			// data arrives sees NaN.
			Mz = My = Mx = Gz = Gy = Gx = Az = Ay = Ax = double.NaN;
			valM = valG = valA = false;
		}

		public override void ResetAll()
		{
			ResetData();
			Valid = false;
		}

		public override void CopyDataAll(DataDeviceBase dataDevice)
		{

			// The cast throws InvalidCastException if the target is not a DataAccelGyroMag. Only
			// the three flags and nine components are copied, so the target's Valid and any
			// extended fields keep their values.
			DataAccelGyroMag dataA = (DataAccelGyroMag)dataDevice;

			dataA.valA = valA;
			dataA.valG = valG;
			dataA.valM = valM;

			dataA.Ax = Ax; dataA.Ay = Ay; dataA.Az = Az;
			dataA.Gx = Gx; dataA.Gy = Gy; dataA.Gz = Gz;
			dataA.Mx = Mx; dataA.My = My; dataA.Mz = Mz;
		}

	}

	public class DataAccelGyroMagExt : DataAccelGyroMag
	{

		/// <summary>
		/// Tested as bit flags in Process. RangeZeroToOne is 3, which has both lower bits set, so
		/// choosing it also runs Everage and Angles before the scaling.
		/// </summary>
		public enum EnumProcess
		{
			None = 0x0000,
			Everage = 0x0001,
			Angles = 0x0002,
			RangeZeroToOne = 0x0003,

		}


		public EnumProcess ToProcess = EnumProcess.None;

		/// <summary>
		/// Built with NoEverage and 10 items, which Init overwrites from the settings; only the
		/// accelerometer axes have averagers.
		/// </summary>
		protected XUtils.Math.Everage everageAx = new XUtils.Math.Everage(XUtils.Math.Everage.EnumEverageType.NoEverage, 10);
		protected XUtils.Math.Everage everageAy = new XUtils.Math.Everage(XUtils.Math.Everage.EnumEverageType.NoEverage, 10);
		protected XUtils.Math.Everage everageAz = new XUtils.Math.Everage(XUtils.Math.Everage.EnumEverageType.NoEverage, 10);

		// extended DATA -------------------------------------------------------------------------------------

		public double outAx = 0; public  double outAy = 0; public double outAz = 0;
		public double outMx = 0; public double outMy = 0; public double outMz = 0;


		public double normAx = 0; public double normAy = 0; public double normAz = 0;
		public double normGx = 0; public double normGy = 0; public double normGz = 0;
		public double normMx = 0; public double normMy = 0; public double normMz = 0;

		public double Pitch = 0;
		public double Roll = 0;
		public double Heading = 0;

		public double AngleX = 0;
		public double AngleY = 0;
		public double AngleZ = 0;

		/// <summary>
		/// Roll mapped to the -1..1 range around the configured center, or NaN when Roll is
		/// unusable.
		/// </summary>
		public double RollPozNegOne = 0;

		// STANDARD METHODS --------------------------------------------------------------

		public override void Init()
		{
			everageAx.Type = everageAy.Type = everageAz.Type = Setup.SensorsAppSettings.Setup.Items.everageType;
			everageAx.Items = everageAy.Items = everageAz.Items = Setup.SensorsAppSettings.Setup.Items.everageCount;
		}

		public override void Process()
		{
			if ((ToProcess & EnumProcess.Everage) != 0) Everage();
			if ((ToProcess & EnumProcess.Angles) != 0) Angles();
			// This equality test needs both bits of the value 3 set, unlike the two single-bit
			// tests above.
			if ((ToProcess & EnumProcess.RangeZeroToOne) == EnumProcess.RangeZeroToOne) RabgeZeroToOne();
		}

		public void Everage()
		{
			// With NoEverage the raw values pass straight through and the averagers are not fed.
			if (Setup.SensorsAppSettings.Setup.Items.everageType == XUtils.Math.Everage.EnumEverageType.NoEverage)
			{
				outAx = Ax;
				outAy = Ay;
				outAz = Az;
			}
			else
			{
				outAx = everageAx.NextValue(Ax);
				outAy = everageAy.NextValue(Ay);
				outAz = everageAz.NextValue(Az);
			}
		}

		public void Angles()
		{
			// Each axis is divided by the vector length, so the Asin arguments stay within -1..1.
			// A zero vector gives 0/0, which makes all three norms and angles NaN.
			normAx = outAx / System.Math.Sqrt(outAx * outAx + outAy * outAy + outAz * outAz);
			normAy = outAy / System.Math.Sqrt(outAx * outAx + outAy * outAy + outAz * outAz);
			normAz = outAz / System.Math.Sqrt(outAx * outAx + outAy * outAy + outAz * outAz);

			// Asin of a unit-vector component, converted to degrees: outA = (0, 0, 1) gives Pitch
			// 0, Roll 0 and Heading 90.
			AngleX = Pitch = System.Math.Asin(normAx) / System.Math.PI * 180d;
			AngleY = Roll = System.Math.Asin(normAy) / System.Math.PI * 180d;
			AngleZ = Heading = System.Math.Asin(normAz) / System.Math.PI * 180d;
		}

		public void RabgeZeroToOne()
		{
			// A Roll that is NaN or at or beyond ±85 degrees yields NaN instead of a scaled value.
			if (!double.IsNaN(Roll) && Roll > -85 && Roll < 85)
			{
				// Below the center the distance is divided by rangeMin − rangeCenter and clamped
				// at -1; above it, by rangeMax − rangeCenter and clamped at 1. With center 0, min
				// -40 and max 40, roll -20 gives 20 / -40 = -0.5, and roll 60 gives 1.5, clamped
				// to 1.
				double d = Roll - Setup.SensorsAppSettings.Setup.Items.rangeCenter;
				if (d < 0)
				{
					RollPozNegOne = System.Math.Abs(d) / (Setup.SensorsAppSettings.Setup.Items.rangeMin - Setup.SensorsAppSettings.Setup.Items.rangeCenter);
					if (RollPozNegOne < -1) RollPozNegOne = -1;
				}
				else
				{
					RollPozNegOne = System.Math.Abs(d) / (Setup.SensorsAppSettings.Setup.Items.rangeMax - Setup.SensorsAppSettings.Setup.Items.rangeCenter);
					if (RollPozNegOne > 1) RollPozNegOne = 1;
				}
			}
			else
			{
				RollPozNegOne = double.NaN;
			}
		}
	}
}
