/*
 * Holds the application's single settings object as a static SetupWrapper and lists the
 * configuration tabs that edit it. The static constructor sets where the XML file lives and loads
 * or creates it before any static member is first used. Save writes that same object back, and
 * every tab built by ConfigTabs is handed it.
 */
using System.IO;
using System.Collections.Generic;
using UniversalStorageV4;
using XUtils.Setup;
using XUtils.DialogsSimple;
using Sensors;

namespace Sensors.Setup
{
    public class SensorsAppSettings
    {
        #region Quick metody pro settings
        static SensorsAppSettings()
        {
            // The file is SensorsAppBaseSetup.xml in a Sensors/AppBase subfolder; the base
            // location and location type come from SensorsConsts.
            Setup = new SetupWrapper<SensorsAppSetup>(true)
            {
                LocationType = SensorsConsts.LocationType,
                InPath = SensorsConsts.LocationDir,
                FilePath = Path.Combine("Sensors", "AppBase"),
                FileName = "SensorsAppBaseSetup",
                FileExtension = "xml"
            };
            Setup.LoadOrCreate();
        }

        public static void Save()
        {
            Setup.Save();
        }

        #region Tabs
        /// <summary>
        /// Builds a new array on each read: four tabs pointing at the DlgSensorsConfig01-04 pages
        /// in the SensorsAppBase assembly. Every tab's dataToFromPage is the same Setup object, so
        /// an edit made on one tab is seen by the others.
        /// </summary>
        public static TabControlItemgInfo[] ConfigTabs
        {
            get
            {
                List<TabControlItemgInfo> list = new List<TabControlItemgInfo>()
                {
                    new TabControlItemgInfo()
                    {
                        tabName = "Zakladni (S)",
                        tabContent = "pack://application:,,,/SensorsAppBase;component/Setup/DlgSensorsConfig01.xaml",
                        mainControlName = "AppConfigBase01",
                        dataToFromPage = Setup,
                    },
                    new TabControlItemgInfo()
                    {
                        tabName = "Tlacitka (S)",
                        tabContent = "pack://application:,,,/SensorsAppBase;component/Setup/DlgSensorsConfig02.xaml",
                        mainControlName = "AppConfigBase02",
                        dataToFromPage = Setup,
                    },
                    new TabControlItemgInfo()
                    {
                        tabName = "Kalibrace (S)",
                        tabContent = "pack://application:,,,/SensorsAppBase;component/Setup/DlgSensorsConfig03.xaml",
                        mainControlName = "AppConfigBase03",
                        dataToFromPage = Setup,
                    },
                    new TabControlItemgInfo()
                    {
                        tabName = "Testovaci (S)",
                        tabContent = "pack://application:,,,/SensorsAppBase;component/Setup/DlgSensorsConfig04.xaml",
                        mainControlName = "AppConfigBase04",
                        dataToFromPage = Setup,
                    }
                };
                return list.ToArray();
            }
        }
        #endregion
        #endregion


        #region Interni data a metody
        /// <summary>
        /// Public and writable; replacing it after tabs are built leaves those tabs holding the old
        /// object.
        /// </summary>
        public static SetupWrapper<SensorsAppSetup> Setup;
        #endregion
    }
}
