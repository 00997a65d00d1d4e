// Stand-in for the XUtils library (XUtilsGlobalDeskTop): time formatting.
using System;

namespace XUtils.Time
{
    public static class TimeUtil01
    {
        /// <summary>hh:mm:ss, hours counted past 24.</summary>
        public static string TimeToStringHourMinSec(TimeSpan t)
        {
            return ((int)t.TotalHours).ToString("00") + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");
        }

        /// <summary>mm:ss.fff, minutes counted past 60.</summary>
        public static string TimeToStringMinSecMil(TimeSpan t)
        {
            return ((int)t.TotalMinutes).ToString("00") + ":" + t.Seconds.ToString("00") + "." + t.Milliseconds.ToString("000");
        }
    }
}
