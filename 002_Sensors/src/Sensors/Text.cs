/*
 * Looks up a localised string by key in the app resources, returning the key in brackets if the
 * lookup throws.
 */
using System.Text;

namespace Sensors
{
    public class Text
    {
        public static string GetText(string strKey)
        {
            try
            {
                return SensorsAppBase.Properties.Resources.ResourceManager.GetString(strKey);
            }
            catch
            {
                // ResourceManager.GetString returns null for a missing key without throwing, so
                // this fallback covers thrown errors only.
                return "[" + strKey + "]";
            }
        }
    }
}
