/*
 * Drives a sensor device that reports accelerometer, gyroscope and magnetometer triples over a
 * text packet protocol, and sends its readings to a live graph, to an export array and to recorded
 * measures. Init registers nine graph items in the order accel, gyro, mag. GetDataClass creates
 * the "Data0" record that PaketOnReceived fills and that DataToShow and DataToMatlab read back.
 * ConfigChanegd should run before packets arrive, because it sets the axis remap that
 * PaketOnReceived applies to the accel and gyro triples. MeasureAction Start and Stop bracket
 * recording: between them, each parsed section is also appended to static buffers that all
 * instances share.
 */
using System;
using System.Windows;
using UniversalDataV4.ValuesItems;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4;
using UniversalDataV4.Values;
using UniversalDataV4.Measure;
using Sensors.Setup;
using Sensors.Data;
using Commun.AppExt;
using Commun.Protocols.TextTypeA;
using XUtils.Graph;


namespace Sensors.Device
{
    public class SensorsDeviceAGMv1 : Sensors.Device.IDevice
    {
        #region Metody pro příjem dat

        public void Init(Window owner)
        {
            #region Graph items
            // This order fixes the graph item positions: 0-2 are accelerometer, 3-5 gyroscope and
            // 6-8 magnetometer. DataToShow writes to items by these indexes, so reordering them
            // changes which curve each value lands on.
            UtilsSimpleGraph.CreateGraphItems
            (
                new UtilsSimpleGraphItem[]
                {
                    new UtilsSimpleGraphItem()
                    {
                        // Each sensor group shares one ±32000 range from the constants below, and
                        // each item passes its own index to GetColor, so every curve gets a
                        // separate colour slot.
                        Name="Accel.X", PenColor = UtilsSimpleGraph.GetColor(0),
                        ValueMin=ConstValueAccelMin, ValueMax=ConstValueAccelMax,
                    },
                    new UtilsSimpleGraphItem() {
                        Name="Accel.y", PenColor = UtilsSimpleGraph.GetColor(1),
                        ValueMin=ConstValueAccelMin, ValueMax=ConstValueAccelMax,
                    },                    
                    new UtilsSimpleGraphItem()
                    {
                        Name="Accel.z", PenColor = UtilsSimpleGraph.GetColor(2),
                        ValueMin=ConstValueAccelMin, ValueMax=ConstValueAccelMax,
                    },

                    new UtilsSimpleGraphItem()
                    {
                        Name="Gyro.X", PenColor = UtilsSimpleGraph.GetColor(3),
                        ValueMin=ConstValueGyroMin, ValueMax=ConstValueGyroMax,
                    },
                    new UtilsSimpleGraphItem()
                    {
                        Name="Gyro.y", PenColor = UtilsSimpleGraph.GetColor(4),
                        ValueMin=ConstValueGyroMin, ValueMax=ConstValueGyroMax,
                    },
                    new UtilsSimpleGraphItem()
                    {
                        Name="Gyro.z", PenColor = UtilsSimpleGraph.GetColor(5),
                        ValueMin=ConstValueGyroMin, ValueMax=ConstValueGyroMax,
                    },

                    new UtilsSimpleGraphItem()
                    {
                        Name="Mag.X", PenColor = UtilsSimpleGraph.GetColor(6),
                        ValueMin=ConstValueMagMin, ValueMax=ConstValueMagMax,
                    },
                    new UtilsSimpleGraphItem()
                    {
                        Name="Mag.y", PenColor = UtilsSimpleGraph.GetColor(7),
                        ValueMin=ConstValueMagMin, ValueMax=ConstValueMagMax,
                    },
                    new UtilsSimpleGraphItem()
                    {
                        Name="Mag.z", PenColor = UtilsSimpleGraph.GetColor(8),
                        ValueMin=ConstValueMagMin, ValueMax=ConstValueMagMax,
                    },
                }
            );
            #endregion
        }

        public DataFromDevice GetDataClass()
        {
            DataFromDevice dataFromDevice = new DataFromDevice();
            dataFromDevice.DeviceName = "AccelGyroMag";
            // PaketOnReceived, DataToShow and DataToMatlab look up this entry by the key "Data0"
            // without checking for it, so they expect a DataFromDevice made here.
            dataFromDevice.dataAccelGyroMag["Data0"] =
                new DataAccelGyroMag();
            return dataFromDevice;
        }


        /// <summary>
        /// Rebuilds the axis remap from the saved orientation: indexX/Y/Z choose which raw slot
        /// becomes each output axis, and minusX/Y/Z negate that axis.
        /// </summary>
        public void ConfigChanegd()
        {
            // The reset comes first, so any orientation without its own assignments below leaves
            // the identity mapping. This includes every Zdown, Xup, Xdown, Yup and Ydown case.
            indexX = 0; indexY = 1; indexZ = 2; minusX = minusY = minusZ = false;
            switch(Setup.SensorsAppSettings.Setup.Items.sensorOrientation)
            {
                #region Normal
                case SensorsAppSetup.EnumOrientation.XfrontYleftZup:
                    break;
                // Example: raw (10, 20, 30) becomes Ax = -20, Ay = 10, Az = 30.
                case SensorsAppSetup.EnumOrientation.XleftYbackZup:
                    indexX = 1; indexY = 0;
                    minusX = true; minusY = false; minusZ = false;
                    break;
                // Raw (10, 20, 30) becomes (-10, -20, 30): both horizontal axes are negated and
                // none are swapped.
                case SensorsAppSetup.EnumOrientation.XbackYrightZup:
                    indexX = 0; indexY = 1;
                    minusX = true; minusY = true; minusZ = false;
                    break;
                // Raw (10, 20, 30) becomes (20, -10, 30).
                case SensorsAppSetup.EnumOrientation.XrightYfrontZup:
                    indexX = 1; indexY = 0;
                    minusX = false; minusY = true; minusZ = false;
                    break;
                #endregion
                case SensorsAppSetup.EnumOrientation.XfrontYrightZdown:
                    break;
                case SensorsAppSetup.EnumOrientation.XleftYfrontZdown:
                    break;
                case SensorsAppSetup.EnumOrientation.XbackYleftZdown:
                    break;
                case SensorsAppSetup.EnumOrientation.XrightYbackZdown:
                    break;
                case SensorsAppSetup.EnumOrientation.XupYfrontZleft:
                    break;
                case SensorsAppSetup.EnumOrientation.XupYleftZback:
                    break;
                case SensorsAppSetup.EnumOrientation.XupYbackZright:
                    break;
                case SensorsAppSetup.EnumOrientation.XupYrightZfront:
                    break;
                case SensorsAppSetup.EnumOrientation.XdownYfrontZright:
                    break;
                case SensorsAppSetup.EnumOrientation.XdownYleftZfront:
                    break;
                case SensorsAppSetup.EnumOrientation.XdownYbackZleft:
                    break;
                case SensorsAppSetup.EnumOrientation.XdownYrightZback:
                    break;
                case SensorsAppSetup.EnumOrientation.XfrontYupZright:
                    break;
                case SensorsAppSetup.EnumOrientation.XleftYupZfront:
                    break;
                case SensorsAppSetup.EnumOrientation.XbackYupZleft:
                    break;
                case SensorsAppSetup.EnumOrientation.XrightYupZback:
                    break;
                case SensorsAppSetup.EnumOrientation.XfrontYdownZleft:
                    break;
                case SensorsAppSetup.EnumOrientation.XleftYdownZback:
                    break;
                case SensorsAppSetup.EnumOrientation.XbackYdownZright:
                    break;
                case SensorsAppSetup.EnumOrientation.XrightYdownZfront:
                    break;
            }
        }
        
        /// <summary>
        /// Sends four commands in a fixed order, with pauses of 500, 200 and 200 ms between them,
        /// and waits for a reply to each. Each reply status is compared, but no branch acts on the
        /// result, so every command is sent whatever the device answers.
        /// </summary>
        public void Start()
        {
            //Nastaveni parametru
            PaketToReceive paketReceived = null;
            // This first command is the same one that Stop sends.
            if (CommunAppExt.SendAndReceive(
                paketToSend.CreateSimplePaket("C", 5) ,
                ref paketReceived,
                CommunAppExtConsts.EnumRecv.ReceiveWait)
                == CommunAppExtConsts.EnumSendEndRecvStatus.EndRecvOk)
            { }
            System.Threading.Thread.Sleep(500);
            if (CommunAppExt.SendAndReceive(
                paketToSend.CreateSimplePaket("C", 18 ,new string[] {"AG"} ),
                ref paketReceived,
                CommunAppExtConsts.EnumRecv.ReceiveWait)
                == CommunAppExtConsts.EnumSendEndRecvStatus.EndRecvOk)
            { }
            System.Threading.Thread.Sleep(200);
            // The speed is read from the setup at this point, so a changed sensorSpeed takes
            // effect only on the next Start.
            if (CommunAppExt.SendAndReceive(
                paketToSend.CreateSimplePaket("C", 16 ,   
                    new int[] { Setup.SensorsAppSettings.Setup.Items.sensorSpeed }),
                ref paketReceived,
                CommunAppExtConsts.EnumRecv.ReceiveWait)
                == CommunAppExtConsts.EnumSendEndRecvStatus.EndRecvOk)
            { }
            System.Threading.Thread.Sleep(200);
            if (CommunAppExt.SendAndReceive(
                paketToSend.CreateSimplePaket("C", 6),
                ref paketReceived,
                CommunAppExtConsts.EnumRecv.ReceiveWait)
                == CommunAppExtConsts.EnumSendEndRecvStatus.EndRecvOk)
            { }
        }
        /// <summary>
        /// Sends the same command that opens Start and waits for the reply; no branch acts on the
        /// reply status.
        /// </summary>
        public void Stop()
        {
            PaketToReceive paketReceived = null;
            if (CommunAppExt.SendAndReceive(
                paketToSend.CreateSimplePaket("C", 5),
                ref paketReceived,
                CommunAppExtConsts.EnumRecv.ReceiveWait)
                == CommunAppExtConsts.EnumSendEndRecvStatus.EndRecvOk)
            { }
        }

        /// <summary>
        /// Parses one received packet into the shared "Data0" record. It returns true if the packet
        /// held at least one of the A, G or M sections, and the sections can appear in any
        /// combination.
        /// </summary>
        public bool PaketOnReceived(PaketToReceive pakeNameD,
            DataFromDevice dataFromDevice, uint number)
        {
            dataValid = false;
            var dataNow = dataFromDevice.
                dataAccelGyroMag["Data0"];
            // The flags are cleared first so that sections missing from this packet are marked
            // absent. Their old numbers stay in the record, but DataToShow skips them.
            dataNow.valA = dataNow.valG = dataNow.valM
                = dataNow.Valid = false;
            if (pakeNameD.FindDataName("A"))
            {
                dataValid = dataNow.valA = dataNow.Valid = true;

                // Raw values go through valuesTemp so the remap can take any slot for any axis;
                // the three reads fill slots 0, 1 and 2 in order.
                valuesTemp[0] = pakeNameD.GetDataNumberNext();
                valuesTemp[1] = pakeNameD.GetDataNumberNext();
                valuesTemp[2] = pakeNameD.GetDataNumberNext();
                dataNow.Ax = valuesTemp[indexX];
                if (minusX) dataNow.Ax *= -1;
                dataNow.Ay = valuesTemp[indexY];
                if (minusY) dataNow.Ay *= -1;
                dataNow.Az = valuesTemp[indexZ];
                if (minusZ) dataNow.Az *= -1;
                // Recorded points are truncated toward zero to 16-bit integers and tagged with the
                // caller's number. For example, 123.9 is stored as 123.
                if (measureYes)
                dataAccel.AddValue(
                    new ItemNumberPoint3DInt32((Int32) (Int16) dataNow.Ax,
                    (Int32) (Int16) dataNow.Ay,
                    (Int32) (Int16) dataNow.Az, number));
            }
            if (pakeNameD.FindDataName("G"))
            {
                dataValid = dataNow.valG = dataNow.Valid = true;
                valuesTemp[0] = pakeNameD.GetDataNumberNext();
                valuesTemp[1] = pakeNameD.GetDataNumberNext();
                valuesTemp[2] = pakeNameD.GetDataNumberNext();
                // Uses the same remap and sign flags as the accelerometer.
                dataNow.Gx = valuesTemp[indexX];
                if (minusX) dataNow.Gx *= -1;
                dataNow.Gy = valuesTemp[indexY];
                if (minusY) dataNow.Gy *= -1;
                dataNow.Gz = valuesTemp[indexZ];
                if (minusZ) dataNow.Gz *= -1;
                if (measureYes)
                dataGyro.AddValue(
                    new ItemNumberPoint3DInt32((Int32) (Int16) dataNow.Gx,
                    (Int32) (Int16) dataNow.Gy,
                    (Int32) (Int16) dataNow.Gz, number));
            }
            if (pakeNameD.FindDataName("M"))
            {
                dataValid = dataNow.valM = dataNow.Valid = true;
                // Magnetometer values are stored in raw order, with no remap or sign change from
                // the orientation.
                dataNow.Mx = pakeNameD.GetDataNumberNext();
                dataNow.My = pakeNameD.GetDataNumberNext();
                dataNow.Mz = pakeNameD.GetDataNumberNext();
                if (measureYes)
                dataMag.AddValue(
                    new ItemNumberPoint3DInt32((Int32) (Int16) dataNow.Mx,
                    (Int32) (Int16) dataNow.My,
                    (Int32) (Int16) dataNow.Mz, number));
            }
            // This is false only when none of the three sections was found.
            return dataValid;
        }

        /// <summary>
        /// Copies only the sections flagged present into graph items at fixed indexes. It returns
        /// true even when the record holds nothing valid.
        /// </summary>
        public bool DataToShow(DataFromDevice dataFromDevice)
        {
            DataAccelGyroMag dataNow = dataFromDevice
                .dataAccelGyroMag["Data0"];
            if (dataNow.Valid)
            {
                if (dataNow.valA)
                {
                    UtilsSimpleGraph.items[0].value = dataNow.Ax;
                    UtilsSimpleGraph.items[1].value = dataNow.Ay;
                    UtilsSimpleGraph.items[2].value = dataNow.Az;
                }
                if (dataNow.valG)
                {
                    UtilsSimpleGraph.items[3].value = dataNow.Gx;
                    UtilsSimpleGraph.items[4].value = dataNow.Gy;
                    UtilsSimpleGraph.items[5].value = dataNow.Gz;
                }
                if (dataNow.valM)
                {
                    // Offset 6 selects the magnetometer items, which Init creates last.
                    UtilsSimpleGraph.items[0+6].value = dataNow.Mx;
                    UtilsSimpleGraph.items[1+6].value = dataNow.My;
                    UtilsSimpleGraph.items[2+6].value = dataNow.Mz;
                }
            }
            return true;
        }

        public int DataToMatlabCount()
        {
            // Three axes each for the accelerometer, gyroscope and magnetometer.
            return 3 + 3 + 3;
        }
        /// <summary>
        /// Writes the record into indexes 0-8 in graph order and puts dataFromDevice.Item at index
        /// 9, so dataOut needs at least ten elements. Values come from the last parse whether or
        /// not their section was present.
        /// </summary>
        public bool DataToMatlab(DataFromDevice dataFromDevice,
            Double[] dataOut)
        {
            DataAccelGyroMag dataNow = dataFromDevice.dataAccelGyroMag
                ["Data0"];
            dataOut[0] = dataNow.Ax;
            dataOut[1] = dataNow.Ay;
            dataOut[2] = dataNow.Az;

            dataOut[3] = dataNow.Gx;
            dataOut[4] = dataNow.Gy;
            dataOut[5] = dataNow.Gz;

            dataOut[6] = dataNow.Mx;
            dataOut[7] = dataNow.My;
            dataOut[8] = dataNow.Mz;

            dataOut[9] = dataFromDevice.Item;

            return true;
        }
        public void MeasureAction(EnumMeasureAction action,
            MeasureData measure)
            {
            // Only Start and Stop are handled; any other action falls through with no effect.
            switch (action)
            {


            case EnumMeasureAction.Start: 

            // The buffers are static, so all instances share them. A new start takes new lists,
            // because the earlier ones belong to the measure saved at the last stop.
            dataAccel = new DataValueItemsNumberPoint3DInt32("Accel");
            dataGyro = new DataValueItemsNumberPoint3DInt32("Gyro");
            dataMag = new DataValueItemsNumberPoint3DInt32("Mag");
            measureYes = true;
        
                break;


            case EnumMeasureAction.Stop: 

            // Recording stops before the buffers are handed to the measure. The same list objects
            // are added; the next Start leaves them to it and records into new ones.
            measureYes = false;
            // Each Stop adds a set named "Set1" to the measure, holding one list "ValuesAGM" with
            // the three buffers in accel, gyro, mag order.
            DataValueInfoSet dataSet = measure.AddSet("Set1");
            var dataList = dataSet.Items.Add("ValuesAGM");
            dataList.Items.Add(dataAccel);
            dataList.Items.Add(dataGyro);
            dataList.Items.Add(dataMag);


                break;
                }
        }
        #endregion
        #region Interni data a metody
        /// <summary>
        /// Axis remap written by ConfigChanegd and read on every packet; the defaults are the
        /// identity mapping.
        /// </summary>
        int indexX = 0, indexY = 1, indexZ = 2;
        bool minusX = false, minusY = false, minusZ = false;
        /// <summary>
        /// Scratch space for one raw triple, reused by the accel and gyro sections.
        /// </summary>
        private double[] valuesTemp = new Double[] { 0, 0, 0 };
        bool dataValid = false;
        #endregion


        #region Konstanty a datove typy
        /// <summary>
        /// Used only as graph scale limits in Init; they do not clip recorded or exported values.
        /// </summary>
        const int ConstValueAccelMin = -32000;
        const int ConstValueAccelMax = 32000;
        const int ConstValueGyroMin = -32000;
        const int ConstValueGyroMax = 32000;
        const int ConstValueMagMin = -32000;
        const int ConstValueMagMax = 32000;
        /// <summary>
        /// A single packet builder shared by all instances and used by Start and Stop.
        /// </summary>
        static Commun.Protocols.TextTypeA.PaketToSend paketToSend =
            new Commun.Protocols.TextTypeA.PaketToSend();

        /// <summary>
        /// These first buffers exist before any Start. Nothing is added to them then, because
        /// measureYes starts false.
        /// </summary>
        static DataValueItemsNumberPoint3DInt32
            dataAccel = new DataValueItemsNumberPoint3DInt32("Accel"),
            dataGyro = new DataValueItemsNumberPoint3DInt32("Gyro"),
            dataMag = new DataValueItemsNumberPoint3DInt32("Mag");
        /// <summary>
        /// Gates appending in PaketOnReceived. It is static, so one Start enables recording for
        /// every instance.
        /// </summary>
        static bool measureYes = false;
        #endregion
    }
}
