using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Sensors;
using Sensors.Data;
using Sensors.Setup;
using Xunit;

namespace Tests
{
    public class SensorsTests
    {
        // The settings file goes to a temp folder; set before SensorsAppSettings is first touched.
        static SensorsAppSetup Settings()
        {
            // SensorsAppSettings.Setup is reached through the class, so every test shares this one
            // object. Each test that processes data sets everageType itself for that reason.
            SensorsConsts.LocationDir = Path.Combine(Path.GetTempPath(), "SensorsTests");
            return SensorsAppSettings.Setup.Items;
        }

        static DataFromDevice FullData()
        {
            var d = new DataFromDevice { Item = 7 };
            d.dataAccelGyroMag["Data0"] = new DataAccelGyroMag { Ax = 1, Gy = 2, Mz = 3, valA = true, valG = true, valM = true, Valid = true };
            d.dataPressure["Data0"] = new DataPressure { valP = true, Valid = true };
            // A marker byte that the reset has to zero and the copy has to carry over.
            d.dataPressure["Data0"].pressure[5] = 200;
            return d;
        }

        [Fact]
        public void ResetMarksEverythingUnknown()
        {
            var d = FullData();
            d.ResetDataAll();
            var agm = d.dataAccelGyroMag["Data0"];
            Assert.Equal(0u, d.Item);
            Assert.True(double.IsNaN(agm.Ax) && double.IsNaN(agm.Gy) && double.IsNaN(agm.Mz));
            Assert.False(agm.valA || agm.valG || agm.valM || agm.Valid);
            Assert.False(d.dataPressure["Data0"].valP || d.dataPressure["Data0"].Valid || d.dataPressure["Data0"].pressure[5] != 0);
        }

        [Fact]
        public void CopyTakesValuesFlagsAndItemButNotValid()
        {
            var src = FullData();
            var dst = FullData();
            dst.ResetDataAll();
            dst.dataPressure["Data0"].pressure[5] = 0;
            dst.dataPressure["Data0"].valP = dst.dataPressure["Data0"].Valid = false;
            // The target's own array is kept so the test can show that the copy writes into it
            // rather than swapping in the source array.
            byte[] dstPressure = dst.dataPressure["Data0"].pressure;

            src.CopyDataAll(dst);
            var agm = dst.dataAccelGyroMag["Data0"];
            Assert.Equal(7u, dst.Item);
            Assert.Equal(new[] { 1d, 2d, 3d }, new[] { agm.Ax, agm.Gy, agm.Mz });
            Assert.True(agm.valA && agm.valG && agm.valM);
            // Valid is the one flag the copy leaves alone. The target keeps the false it got from
            // the reset.
            Assert.False(agm.Valid);
            Assert.Same(dstPressure, dst.dataPressure["Data0"].pressure);
            Assert.Equal(200, dstPressure[5]);
            Assert.True(dst.dataPressure["Data0"].valP);
            Assert.False(dst.dataPressure["Data0"].Valid);
        }

        [Fact]
        public void AveragingFollowsTheSettings()
        {
            var s = Settings();
            s.everageType = XUtils.Math.Everage.EnumEverageType.SimpleAvarageWin;
            // With a window of 2, the inputs 10, 20, 40 end as (20 + 40) / 2 = 30.
            s.everageCount = 2;
            var agm = new DataAccelGyroMagExt { ToProcess = DataAccelGyroMagExt.EnumProcess.Everage };
            agm.Init();
            foreach (double ax in new[] { 10d, 20d, 40d })
            {
                agm.Ax = ax;
                agm.Process();
            }
            Assert.Equal(30, agm.outAx);

            var p = new DataPressureExt { ToProcess = DataPressureExt.EnumProcess.Everage };
            p.Init();
            // Pressure is in bytes: (100 + 201) / 2 = 150.5, which comes out as 150.
            p.pressure[0] = 100;
            p.Process();
            p.pressure[0] = 201;
            p.Process();
            Assert.Equal(150, p.pressureOut[0]);

            // The setting is read on each Process, so switching to NoEverage passes the last raw
            // Ax, 40, straight through.
            s.everageType = XUtils.Math.Everage.EnumEverageType.NoEverage;
            agm.Process();
            Assert.Equal(40, agm.outAx);
        }

        [Fact]
        public void AnglesFromTheAveragedAccel()
        {
            Settings().everageType = XUtils.Math.Everage.EnumEverageType.NoEverage;
            // Angles come from the averaged outputs, so Everage must be in ToProcess even when the
            // setting is NoEverage.
            var agm = new DataAccelGyroMagExt { Az = 1000, ToProcess = DataAccelGyroMagExt.EnumProcess.Everage | DataAccelGyroMagExt.EnumProcess.Angles };
            agm.Process();
            Assert.Equal(90, agm.Heading, 6);
            Assert.Equal(0, agm.Pitch, 6);
        }

        [Fact]
        public void RangeMappingOnlyWithAveragingAndAngles()
        {
            Settings().everageType = XUtils.Math.Everage.EnumEverageType.NoEverage;
            // Without Angles in ToProcess, Roll = 30 is not mapped and RollPozNegOne stays 0.
            var agm = new DataAccelGyroMagExt { Roll = 30, ToProcess = DataAccelGyroMagExt.EnumProcess.Everage };
            agm.Process();
            Assert.Equal(0, agm.RollPozNegOne);
        }

        [Fact]
        public void OrientationsHaveTextsAndAreStoredByName()
        {
            // The setup combo box shows Text.GetText(combo name + member) for every combined orientation.
            foreach (string name in Enum.GetNames(typeof(SensorsAppSetup.EnumOrientation)))
                if (!name.StartsWith("_"))
                    Assert.Equal(name.Replace("Y", "-Y").Replace("Z", "-Z"), Text.GetText("DeviceOrientationType" + name));

            var setup = new SensorsAppSetup { sensorOrientation = SensorsAppSetup.EnumOrientation.XleftYbackZup };
            var xml = new StringWriter();
            new XmlSerializer(typeof(SensorsAppSetup)).Serialize(xml, setup);
            // Stored files hold the enum member's name under the element Orientation. Renaming
            // either one changes what older files read back.
            Assert.Contains("<Orientation>XleftYbackZup</Orientation>", xml.ToString());
            var back = (SensorsAppSetup)new XmlSerializer(typeof(SensorsAppSetup)).Deserialize(new StringReader(xml.ToString()));
            Assert.Equal(SensorsAppSetup.EnumOrientation.XleftYbackZup, back.sensorOrientation);
        }
    }
}
