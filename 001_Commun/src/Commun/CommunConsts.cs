/*
 * Holds application-wide constants (name, version tag, folder names, setup file base names,
 * language file identifier) and a changeable storage location, and looks up localized text by key
 * from the resource table.
 */
using Commun.Protocols.Base;
using System;
using System.IO.Ports;
using System.Text;
using XUtils.DirsAndFiles;
using static System.Environment;

namespace Commun
{
    public class CommunConsts
    {
        public const string appNameStr = "Commun";
        public const string appVersionStr = "[V3.05.001]";

        /// <summary>
        /// Static but not const, unlike its neighbours, so the storage location can be changed at
        /// run time.
        /// </summary>
        public static SpecialDirs.EnumLocationType LocationType = SpecialDirs.EnumLocationType.PortableLocation;

        public static string LocationDir = "";
        public const string dirMain = "Commun";
        public const string dirApp = "AppBase";


        public const string namefileSetupAppName = "SetupApp";
        public const string namefileSetupConTypeName = "SetupConnectionType";
        public const string namefileSetupCOMName = "SetupCOM";
        public const string namefileSetupFTDIName = "SetupFTDI";
        public const string namefileSetupBTName = "SetupBlueTooth";
        public const string namefileSetupUSBName = "SetupUSB";

        public const string LangFileIdent = "CAB";
    }

    public class Text
    {
        public static string GetText(string strKey)
        {
            try
            {
                return CommunAppBase.Properties.Resources.ResourceManager.GetString(strKey);
            }
            catch
            {
                // Only a thrown exception reaches this line, and it returns the key in brackets,
                // so "Title" gives "[Title]".
                return "[" + strKey + "]";
            }
        }
    }
}
