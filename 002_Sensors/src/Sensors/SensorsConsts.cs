/*
 * Holds the app name and version used for the window title, plus folder and file names for the
 * setup. LocationType and LocationDir are mutable statics that select where that setup is stored.
 */
using static XUtils.DirsAndFiles.SpecialDirs;

namespace Sensors
{
    public class SensorsConsts
    {
        public const string appNameStr = "Sensor(s)";
        public const string appVersionStr = "[V02.01.002]";

        public const string dirMain = "Sensors";
        public const string dirApp = "AppBase";
        public const string nameFileSetup = "SensorsAppBaseSetup";
        public const string LangFileIdent = "SAB";

        /// <summary>
        /// Defaults to the user-profile location and can be changed at run time.
        /// </summary>
        public static EnumLocationType LocationType = EnumLocationType.UserProfile;
        public static string LocationDir = "";

        public enum EnumIterfaces { AccelGyroMag, Pressure }
    }
}
