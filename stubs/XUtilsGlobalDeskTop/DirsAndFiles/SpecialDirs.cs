// Stand-in for the XUtils library (XUtilsGlobalDeskTop): base folders by location kind.
using System;
using System.IO;
using System.Reflection;

namespace XUtils.DirsAndFiles
{
    public class SpecialDirs
    {
        public enum EnumLocationType
        {
            UserProfile,
            PortableLocation,
            LocalRootApp,
            ApplicationLocalSubDir,
        }

        /// <summary>
        /// UserProfile is the user's profile folder, PortableLocation the folder of the program's
        /// libraries (also when a host such as MATLAB loads them),
        /// LocalRootApp the local application data root, ApplicationLocalSubDir a subfolder of it
        /// named after the program.
        /// </summary>
        public static string GetDirectory(EnumLocationType location)
        {
            string localRoot = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            switch (location)
            {
                case EnumLocationType.UserProfile:
                    return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                case EnumLocationType.PortableLocation:
                    return Path.GetDirectoryName(typeof(SpecialDirs).Assembly.Location);
                case EnumLocationType.ApplicationLocalSubDir:
                    Assembly entry = Assembly.GetEntryAssembly();
                    return Path.Combine(localRoot, entry != null ? entry.GetName().Name : AppDomain.CurrentDomain.FriendlyName);
                default:
                    return localRoot;
            }
        }
    }
}
