/*
 * Sets up one shared static StorageMain for local use: Init creates it with MinLevel ReadSys and
 * points it at setupPath, or at the SetupUniversalStorage folder beside the executing assembly. It
 * then opens the storage and sets the profile name.
 */
using System.Windows;
using UniversalDataV4.Node;
using UniversalDataV4.InfGroups;
using UniversalDataV4.Constants;
using UniversalDataV4.ValuesInfos;
using UniversalDataV4.Values;
using UniversalXmlV4;
using System.Reflection;
using System.IO;
using UniversalStorageV4.Main;

namespace UniversalStorageV4
{
    public class UniversalStorageLocal
    {
        /// <summary>
        /// cesta setupu Storage na doskovom disku.
        /// </summary>
        public static string setupPathDefault = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SetupUniversalStorage");

        // stores the UniversalStorage pointer
        public static StorageMain Storage = null;

        /// <summary>
        /// Each call replaces Storage with a new instance, and a null profileName is assigned as
        /// is.
        /// </summary>
        public static void Init(string profileName = null,string setupPath = null)
        {      
            // Nastavenie storage
            Storage = new StorageMain() { MinLevel = DataNodeBase.EnumType.ReadSys};  // kvôli rýchlosti treba načítavať  len pri zmene nodu
           
            // A null, empty or whitespace setupPath all fall back to the default folder.
            if (string.IsNullOrWhiteSpace(setupPath) == true)
            {
                setupPath = setupPathDefault;
            }
            
            Storage.TotalPath = setupPath;
            Storage.Open();
            Storage.ProfileName = profileName;
        }
    }
}
