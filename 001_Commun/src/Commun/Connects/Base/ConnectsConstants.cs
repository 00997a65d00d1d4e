/*
 * Holds the connection setup shared by the connection layer. The static constructor builds one
 * SetupWrapper and loads or creates it once, when the class is first used. Its location and file
 * name come from CommunConsts, and the extension is xml. SetupConnectionType returns the wrapper's
 * Items, and SetupConnectionTypeWithWrapper returns the wrapper itself, which both config tabs
 * receive as their data. The enums list the connection kinds and baud rates, and
 * SetupConnectionType is the xml record that ConnectsBase.Start reads.
 */
using System.IO;

using XUtils.DialogsSimple;
using XUtils.Setup;
using System.Xml.Serialization;

namespace Commun.Connects.Base
{
    public class ConnectsConstants
    {
        //----------
        static SetupWrapper<SetupConnectionType> setupConnectionType;

        static ConnectsConstants()
        {
            setupConnectionType = new SetupWrapper<SetupConnectionType>(true)
                                                        {
                                                            LocationType = CommunConsts.LocationType,
                                                            InPath = CommunConsts.LocationDir,
                                                            FilePath = Path.Combine(CommunConsts.dirMain, CommunConsts.dirApp),
                                                            FileName = CommunConsts.namefileSetupConTypeName,
                                                            FileExtension = "xml"
                                                        };

            setupConnectionType.LoadOrCreate(false);
        }

        public static SetupConnectionType SetupConnectionType
        {
            get
            {
                // No copy is made here, so the caller gets whatever Items returns on each call.
                return (setupConnectionType.Items);
            }
        }

        public static SetupWrapper<SetupConnectionType> SetupConnectionTypeWithWrapper
        {
            get { return setupConnectionType; }
        }
        //----------

        public enum ConnectType
        {
            /// <summary>
            /// XmlSerializer writes these by name, so renaming a member breaks reading existing
            /// setup files, while reordering only changes the numeric values; COM is 0 and also the
            /// field default.
            /// </summary>
            COM,
            USBFTDI,
            BlueTooth,
            USBDevice
        }

        public enum SerialBaudRate : uint
        {
            /// <summary>
            /// None is 0, the enum default, and every other member's value is the rate itself, so
            /// casting Baud_115200 to uint gives 115200.
            /// </summary>
            None        = 0,
            Baud_9600   = 9600,
            Baud_19200  = 19200,
            Baud_38400  = 38400,
            Baud_57600  = 57600,
            Baud_115200 = 115200,
            Baud_230400 = 230400,
            Baud_250000 = 250000,
            Baud_460800 = 460800,
            Baud_921600 = 921600
        }

        //--

        public static TabControlItemgInfo[] ConfigTabs
        {
            get
            {
                // A new array is built on each read, and both tabs get the same wrapper, so the
                // two pages edit one setup record; the pack URIs load the page XAML from the
                // CommunAppBase assembly.
                return new TabControlItemgInfo[]
                {
                    new TabControlItemgInfo()
                    {
                        tabName = "Device (C)",
                        tabContent = @"pack://application:,,,/CommunAppBase;component/Connects/Base/UCCnctConfig00.xaml",
                        mainControlName = "CommunConfig00",
                        dataToFromPage = SetupConnectionTypeWithWrapper
                    },

                    new TabControlItemgInfo()
                    {
                        tabName = "Send parsms (C)",
                        tabContent = @"pack://application:,,,/CommunAppBase;component/Connects/Base/UCCnctConfig01.xaml",
                        mainControlName = "CommunConfig01",
                        dataToFromPage = SetupConnectionTypeWithWrapper
                    },
                };
            }
        }
    }

    public class SetupConnectionType
    {
        /// <summary>
        /// The XmlElement names fix the element names in the file, so changing a name string stops
        /// older files from filling that field; the initializers are the values a newly created
        /// record has.
        /// </summary>
        [XmlElement("ConnectType")]
        public ConnectsConstants.ConnectType connectType = ConnectsConstants.ConnectType.COM;

        //--

        [XmlElement("PaketsSendInterval")]
        public int paketsSendInterval = 1000;

        [XmlElement("PaketsRecvInterval")]
        public int paketsRecvInterval = 1;

        /// <summary>
        /// ByOneThreat is the mode a new record starts with; ConnectsBase.Start copies this value
        /// to the chosen connection.
        /// </summary>
        [XmlElement("PaketRecvType")]
        public Global.ConstsGlobal.EnumReceiveType paketRecvType 
            = Global.ConstsGlobal.EnumReceiveType.ByOneThreat;

    }

    public class SetupConnectParamsBase
    {
        
    }
}
