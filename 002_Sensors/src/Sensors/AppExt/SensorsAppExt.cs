/*
 * Selects one sensor device from a fixed name-to-device table, opens the shared communication
 * layer and routes its received packets to that device. Each accepted "D" packet is parsed into
 * one reused data object and passed to subscribers and the graph. For a MATLAB host it is also
 * copied into pooled objects that GetData turns into a double array. A "B" packet becomes a button
 * event. Calls are expected in the order DeviceInit (or DeviceSelect), DeviceOpen, DeviceStart,
 * optionally MeasureStart and MeasureStop, then DeviceStop and DeviceClose.
 */
using Commun.AppExt;
using Sensors.AppBase;
using Sensors.Data;
using Sensors.Device;
using Sensors.Setup;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using UniversalDataV4.ValuesItems;
using XUtils.DialogsSimple;
using XUtils.Debug;
using XUtils.Graph;
using XUtils.Setup;
using XUtils.Time;

namespace Sensors.AppExt
{
    public class SensorsAppExt
    {
        /// <summary>
        /// Settings are loaded before any member is used, and the timer handler is hooked exactly
        /// once here, so DeviceStart and DeviceStop only start and stop the timer without
        /// re-subscribing.
        /// </summary>
        static SensorsAppExt()
        {
            if (!SensorsAppSettings.Setup.IsLoaded)
                SensorsAppSettings.Setup.LoadOrCreate();
                    
            timer.Tick += TimerOnTick;
        }

        public enum EnumAppType { None, App, Matlab, Test }
        public enum EnumAppParams { None = 0, DeviceSelectDisable = 1 } 

        public static Window Owner { get; set; }
        public static MainWindow AppMainWindow { get; set; }
        static EnumAppType AppType { get; set; }
        public static EnumAppParams AppParams { get; private set; }

        /// <summary>
        /// Empty or whitespace input, or a name Enum.Parse rejects (shown in a message box), leaves
        /// AppType unchanged. The current name is returned either way: "Matlab" gives "Matlab",
        /// while "xyz" gives the previous value, such as "None".
        /// </summary>
        public static string SetAppType(string appTypeStr)
        {
            if (!string.IsNullOrWhiteSpace(appTypeStr))
            {
                try
                {
                    AppType = (EnumAppType)Enum.Parse(typeof(EnumAppType), appTypeStr);
                }
                catch
                {
                    MessageBox.Show("Nespravny typ aplikace !", "!!! CHYBA !!!");
                }
            }
            return AppType.ToString();
        }

        /// <summary>
        /// The dialog shows the sensor tabs and the connection tabs. On a confirmed change, the
        /// sensor setup and every connection type's setup are saved first, and only then is the
        /// optional done callback run. Exceptions while building or showing the dialog end in a
        /// message box.
        /// </summary>
        public static void Config(XUtils.Delegates.DalegatesUniversal.DelegateUniversalVoidToVoid done = null)
        {
            try
            {
                var dlgSimpleTabsUtils01 = new DlgSimpleTabsUtils { Header = "Sensor(s) [V02.01.002] - Configuration" };
                dlgSimpleTabsUtils01.OnConfigChanged += 
                    delegate
                    {
                        SensorsAppSettings.Setup.Save();
                        Commun.Connects.Base.ConnectsConstants.SetupConnectionTypeWithWrapper.Save();
                        Commun.Connects.SerialPort.CommunSerialPortMain.SetupSave();
                        Commun.Connects.USBFTDI.CommunUSBFTDIMain.SetupSave();
                        Commun.Connects.BlueTooth.CommunBlueToothMain.SetupSave();
                        Commun.Connects.USBDevice.CommunUSBDeviceMain.SetupSave();

                        done?.Invoke();
                    };
                dlgSimpleTabsUtils01.Show(new[] {SensorsAppSettings.ConfigTabs, Commun.Connects.Base.ConnectsConstants.ConfigTabs});
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "AppExt - CommunConfig()");
            }
        }

        /// <summary>
        /// Only changes the in-memory setting; it is not saved here and nothing is sent to the
        /// device.
        /// </summary>
        public static void SetSensorSpeed(int speed)
        {
            SensorsAppSettings.Setup.Items.sensorSpeed = speed;
        }

        /// <summary>
        /// Runs on the UI thread every 200 ms while the timer runs; the title shows the packet
        /// count even when no measurement is active.
        /// </summary>
        private static void TimerOnTick(object sender, EventArgs e)
        {
            if (AppMainWindow != null)
                AppMainWindow.Title = dataNumber.ToString();

            // A MATLAB host has no main window to show the measure time in.
            if (measureYes == false || AppMainWindow == null) return;

            // The elapsed time since MeasureStart is followed by the packet count in brackets, for
            // example " [1300]" after 1300 accepted packets.
            AppMainWindow.tbMeasureInfo.Text = TimeUtil01.TimeToStringHourMinSec(DateTime.Now - timeMeasureStart) + 
                                      " [" + dataNumber + "]";
        }

        /// <summary>
        /// The device instances are created once and reused on every selection; the keys are also
        /// the names offered in the setup dialog's device list.
        /// </summary>
        public static Dictionary<string, IDevice> devices = new Dictionary<string, IDevice>
        {
            {"AccelGyroMagV1", new SensorsDeviceAGMv1()},
            {"PressureV1", new SensorsDevicePressure()},
        };

        public static IDevice iDevice = null;

        /// <summary>
        /// An unknown name makes the dictionary lookup throw, which ends in a message box and false
        /// while iDevice keeps its previous value. In MATLAB mode the output array gets one slot
        /// more than the device's value count; GetData zeroes that last slot when no sample is
        /// available.
        /// </summary>
        public static bool DeviceSelect(string name)
        {
            try
            {
                iDevice = devices[name];

                if (AppType == EnumAppType.Matlab)
                    dataToMatlab = new double[iDevice.DataToMatlabCount() + 1];

                // A device chosen in code locks the device list in the setup dialog.
                AppParams |= EnumAppParams.DeviceSelectDisable;
                return true;
            }
            catch
            {
                MessageBox.Show("!!! Chyba ve vyberu zarizeni !!!");
                return false;
            }
        }

        /// <summary>
        /// AppType must be set before DeviceSelect so that the MATLAB array gets sized. appParams
        /// is OR-ed in, so flags accumulate across calls and are never cleared here.
        /// </summary>
        public static bool DeviceInit(EnumAppType appType, Window owner, string deviceName, EnumAppParams appParams = EnumAppParams.None)
        {
            AppType = appType;
            Owner = CommunAppExt.Owner = owner;
            if (DeviceSelect(deviceName) == false)
                return false;
            SensorsAppSettings.Setup.Items.DeviceName = deviceName;
            AppParams |= appParams;

            ConfigChanegd();

            return true;
        }

        public static void ConfigChanegd()
        {
            if (iDevice != null)
                iDevice.ConfigChanegd();
        }

        /// <summary>
        /// timeMeasureStart is set by MeasureStart; ts holds the duration measured at the last
        /// MeasureStop.
        /// </summary>
        static DateTime timeMeasureStart = DateTime.Now, time = DateTime.Now;
        static TimeSpan ts = TimeSpan.FromMilliseconds(0);

        static DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };

        private static DataFromDevice dataFromDevice = null;

        /// <summary>
        /// The two queues form a pool. queueSensorsToApp holds samples waiting for GetData and is
        /// also the lock shared by the receive path and GetData. queueSensorsToAppTemp holds spare
        /// objects reused instead of allocating one per packet.
        /// </summary>
        private static Queue<DataFromDevice> queueSensorsToApp = new Queue<DataFromDevice>();
        private static Queue<DataFromDevice> queueSensorsToAppTemp = new Queue<DataFromDevice>();

        static double[] dataToMatlab = new double [10];

        static bool isOpen = false;

        /// <summary>
        /// Returns true at once if already open. Needs a device chosen first, since iDevice.Init
        /// would throw on null, and that exception ends in false. Packet handlers are attached only
        /// after CommunAppExt.Start succeeds, so a failed start leaves none attached.
        /// </summary>
        public static bool DeviceOpen()
        {
            if (isOpen)
                return isOpen;

            try
            {
                iDevice.Init(AppMainWindow);
                iDevice.ConfigChanegd();
                dataFromDevice = iDevice.GetDataClass();

                isOpen = false;
                if (CommunAppExt.Start() == false)
                    return false;

                CommunAppExt.OnReceivePaketNameD += OnReceivePaketNameD;
                CommunAppExt.OnReceivePaketNameB += OnReceivePaketNameB;

                isOpen = true;
            }
            catch (Exception ex)
            {
                isOpen = false;
                DebugUtils01.MessageBox("Sensors.App.SensorsAppExt", "DeviceOpen", ex.ToString());
            }
            return isOpen;
        }

        /// <summary>
        /// Detaching the handlers lets a later DeviceOpen subscribe again without double delivery.
        /// </summary>
        public static void DeviceClose()
        {
            CommunAppExt.Stop();
            CommunAppExt.OnReceivePaketNameD -= OnReceivePaketNameD;
            CommunAppExt.OnReceivePaketNameB -= OnReceivePaketNameB;

            isOpen = false;
        }

        public static void CommunDebug()
        {
            CommunAppExt.ShowDebug("Sensor(s)", true);
        }
        
        static bool measureYes = false;

        /// <summary>
        /// Counts packets the device accepted since DeviceStart or MeasureStart; the device
        /// receives it with each packet and it stamps MATLAB copies.
        /// </summary>
        static uint dataNumber = 0;

        static UniversalDataV4.ValuesItems.DataValueItemsNumberPrimitiveInt32 deviceButtons =
            new UniversalDataV4.ValuesItems.DataValueItemsNumberPrimitiveInt32("Button");

        public static XUtils.Delegates.DalegatesUniversal.DelegateUniversalGenerToVoid<DataFromDevice> OnDataToAppExt = null;

        /// <summary>
        /// Every waiting sample goes back to the spare pool. With the queue disabled, exactly one
        /// object (a spare, or a new one from the device) is put back, because the receive path and
        /// GetData both Peek that single element. dataFromDevice comes from DeviceOpen, which must
        /// have run first.
        /// </summary>
        public static bool DeviceStart()
        {
            while (queueSensorsToApp.Count > 0)
                queueSensorsToAppTemp.Enqueue(queueSensorsToApp.Dequeue());

            if (SensorsAppSettings.Setup.Items.queueEnable == false)
                {
                    if (queueSensorsToAppTemp.Count > 0)
                        queueSensorsToApp.Enqueue(queueSensorsToAppTemp.Dequeue());
                    else
                        queueSensorsToApp.Enqueue(iDevice.GetDataClass());
                }

            try
            {
                dataFromDevice.ResetDataAll();

                dataNumber = 0;
                deviceButtons.Values.Clear();

                Commun.Debug.DebugMain.PrintItemApp("Task - Start");

                iDevice.Start();
                timer.Start();

                return true;
            }
            catch (Exception ex)
            {
                DebugUtils01.MessageBox("Sensors.App.SensorsAppExt", "DeviceStart", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// The timer stops first so that no display update runs after the device stops.
        /// </summary>
        public static void DeviceStop()
        {
            timer.Stop();
            iDevice.Stop();

            Commun.Debug.DebugMain.PrintItemApp("Task - Stop");
        }

        public static void ShowData()
        {
            UtilsSimpleGraph.DataGraphInit(Owner != null ? Owner : AppMainWindow);
        }

        public static void ShowSet()
        {
            UtilsSimpleGraph.ShowSettings(Owner != null ? Owner : AppMainWindow);
        }

        /// <summary>
        /// The counter is reset after the device's start action, so the result's packet count
        /// covers only this measurement.
        /// </summary>
        public static void MeasureStart()
        {
            timeMeasureStart = DateTime.Now;

            iDevice.MeasureAction(Device.EnumMeasureAction.Start, null);

            dataNumber = 0;
            measureYes = true;
        }

        /// <summary>
        /// The device fills a new measure record, which is marked finished and saved through local
        /// storage before the summary of requested and actual rate is shown.
        /// </summary>
        public static void MeasureStop()
        {
            measureYes = false;

            ts = DateTime.Now - timeMeasureStart;

            UniversalStorageV4.UniversalStorageLocal.Init();

            var measureData = new UniversalDataV4.Measure.MeasureData("IMU-MPU6050");
            measureData.Start();

            iDevice.MeasureAction(Device.EnumMeasureAction.Stop, measureData);

            measureData.Finished = true;

            UniversalStorageV4.UniversalStorageLocal.Storage.SaveWithProgressDevice(measureData.Device, "Uložení dat");

            StringBuilder sb = new StringBuilder();
            sb.Append("Device: Typ = ").Append("IMU-MPU6050").Append("\n");
            sb.Append("Rychlost nastavena = ").Append(SensorsAppSettings.Setup.Items.sensorSpeed).Append(" vzorku/sec\n");
            sb.Append("Prenesenych paketu = ").Append(dataNumber).Append("\n");
            sb.Append("Cas trvani = ").Append(TimeUtil01.TimeToStringMinSecMil(ts)).Append("\n");
            // Actual rate is packets over seconds: 6000 packets in 60 s gives "100.00".
            sb.Append("Rychlost skutecna = ").Append((dataNumber / ts.TotalSeconds).ToString("F2")).Append(" vzorku/sec\n");
            sb.Append("(Pocet vzorku je presny pouze pri dlouhem mereni)");

            MessageBox.Show(sb.ToString(), "Vysledky");
        }

        /// <summary>
        /// When the device rejects a packet, nothing is forwarded and dataNumber stays unchanged.
        /// Otherwise subscribers always get the shared object, and the graph updates only while it
        /// is visible and the device asks to show this sample.
        /// </summary>
        private static void OnReceivePaketNameD(Commun.Protocols.TextTypeA.PaketToReceive pakeNameD)
        {
            if (iDevice.PaketOnReceived(pakeNameD, dataFromDevice, dataNumber) == false)
                return;

            OnDataToAppExt?.Invoke(dataFromDevice);

            if (UtilsSimpleGraph.dlgDataShowVisible)
                if (iDevice.DataToShow(dataFromDevice))
                    UtilsSimpleGraph.DataGraphValues();

            if (AppType == EnumAppType.Matlab)
            {
                lock (queueSensorsToApp)
                {
                    // With the queue disabled, the single queued object is overwritten on every
                    // packet, so GetData sees only the latest sample.
                    if (SensorsAppSettings.Setup.Items.queueEnable == false)
                        dataFromDeviceApp = queueSensorsToApp.Peek();

                    else
                    {
                        // Samples are moved out, oldest first, until fewer than queueItems remain,
                        // keeping the queue at most queueItems long. With queueItems = 5 and 5
                        // waiting, one is moved to the spare pool, then the new one brings it back
                        // to 5.
                        while (queueSensorsToApp.Count >= SensorsAppSettings.Setup.Items.queueItems)
                            queueSensorsToAppTemp.Enqueue(queueSensorsToApp.Dequeue());

                        if (queueSensorsToAppTemp.Count == 0)
                            dataFromDeviceApp = iDevice.GetDataClass();
                        else
                            dataFromDeviceApp = queueSensorsToAppTemp.Dequeue();

                        queueSensorsToApp.Enqueue(dataFromDeviceApp);
                    }

                    // The copy is cleared before filling, and it is stamped with the index before
                    // the increment below, so the first sample after a reset carries 0.
                    dataFromDeviceApp.ResetDataAll();
                    dataFromDevice.CopyDataAll(dataFromDeviceApp);

                    dataFromDeviceApp.Item = dataNumber;
                }
            }
            dataNumber++;
        }

        static DataFromDevice dataFromDeviceApp = null;

        static ButtonsUni buttonsUniOut = new ButtonsUni();

        public static XUtils.Delegates.DalegatesUniversal.DelegateUniversalGenerToVoid<ButtonsUni> OnButtonToAppExt = null;

        /// <summary>
        /// The same ButtonsUni object is reset and reused for every packet. A "T" value of
        /// int.MaxValue is treated as unusable and raises no event.
        /// </summary>
        private static void OnReceivePaketNameB(Commun.Protocols.TextTypeA.PaketToReceive pakeNameB)
        {
            buttonsUniOut.ResetAll();

            var button = buttonsUniOut.GetButtonByIdent(ButtonsUni.EnumButton.One);
            button.time = pakeNameB.GetDataNumberByName("T");

            if (button.time == int.MaxValue)
                return;

            button.valid = true;
           
            OnButtonToAppExt?.Invoke(buttonsUniOut);
        }

        /// <summary>
        /// With the queue disabled, this reads the latest sample without removing it. With the
        /// queue enabled, it takes the oldest sample and returns it to the spare pool. When nothing
        /// is waiting, only the last slot is zeroed and the other slots keep their previous values.
        /// The same array instance is returned on every call.
        /// </summary>
        public static object GetData()
        {
            lock (queueSensorsToApp)
            {
                dataFromDeviceApp = null;

                if (SensorsAppSettings.Setup.Items.queueEnable == false)
                {
                    dataFromDeviceApp = queueSensorsToApp.Peek();
                }
                else
                {
                    if (queueSensorsToApp.Count > 0)
                    {
                        dataFromDeviceApp = queueSensorsToApp.Dequeue();
                        queueSensorsToAppTemp.Enqueue(dataFromDeviceApp);
                    }
                }

                if (dataFromDeviceApp != null)
                {
                    iDevice.DataToMatlab(dataFromDeviceApp, dataToMatlab);
                }
                else dataToMatlab[dataToMatlab.Length - 1] = 0;
            }

            return dataToMatlab;
        }
    }
}
