namespace CommunAppBase.Properties {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommunAppBase.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 115200.
        /// </summary>
        internal static string COMPortSpeedBaud_115200 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_115200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 19200.
        /// </summary>
        internal static string COMPortSpeedBaud_19200 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_19200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 230400.
        /// </summary>
        internal static string COMPortSpeedBaud_230400 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_230400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 250000.
        /// </summary>
        internal static string COMPortSpeedBaud_250000 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_250000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 38400.
        /// </summary>
        internal static string COMPortSpeedBaud_38400 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_38400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 460800.
        /// </summary>
        internal static string COMPortSpeedBaud_460800 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_460800", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 57600.
        /// </summary>
        internal static string COMPortSpeedBaud_57600 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_57600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 921600.
        /// </summary>
        internal static string COMPortSpeedBaud_921600 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_921600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 9600.
        /// </summary>
        internal static string COMPortSpeedBaud_9600 {
            get {
                return ResourceManager.GetString("COMPortSpeedBaud_9600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à None.
        /// </summary>
        internal static string COMPortSpeedNone {
            get {
                return ResourceManager.GetString("COMPortSpeedNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à BlueTooth.
        /// </summary>
        internal static string ConnectTypeBlueTooth {
            get {
                return ResourceManager.GetString("ConnectTypeBlueTooth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à COM.
        /// </summary>
        internal static string ConnectTypeCOM {
            get {
                return ResourceManager.GetString("ConnectTypeCOM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à USBDevice.
        /// </summary>
        internal static string ConnectTypeUSBDevice {
            get {
                return ResourceManager.GetString("ConnectTypeUSBDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à USBFTDI.
        /// </summary>
        internal static string ConnectTypeUSBFTDI {
            get {
                return ResourceManager.GetString("ConnectTypeUSBFTDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 115200.
        /// </summary>
        internal static string USBFTDISpeedBaud_115200 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_115200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 19200.
        /// </summary>
        internal static string USBFTDISpeedBaud_19200 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_19200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 230400.
        /// </summary>
        internal static string USBFTDISpeedBaud_230400 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_230400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 250000.
        /// </summary>
        internal static string USBFTDISpeedBaud_250000 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_250000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 38400.
        /// </summary>
        internal static string USBFTDISpeedBaud_38400 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_38400", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 460800.
        /// </summary>
        internal static string USBFTDISpeedBaud_460800 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_460800", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 57600.
        /// </summary>
        internal static string USBFTDISpeedBaud_57600 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_57600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 921600.
        /// </summary>
        internal static string USBFTDISpeedBaud_921600 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_921600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 9600.
        /// </summary>
        internal static string USBFTDISpeedBaud_9600 {
            get {
                return ResourceManager.GetString("USBFTDISpeedBaud_9600", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à None.
        /// </summary>
        internal static string USBFTDISpeedNone {
            get {
                return ResourceManager.GetString("USBFTDISpeedNone", resourceCulture);
            }
        }
    }
}
