using System;
using System.Text.RegularExpressions;

namespace MetraCommuter.Shared
{
    public static class Extensions
    {
        /// <summary>
        /// Turns a GTFS "HH:mm:ss" time into a 12-hour string and drops the seconds. Hours past 23
        /// are folded back by 24, so "25:10:00" becomes "01:10 AM". Input with no such time throws
        /// a FormatException from int.Parse.
        /// </summary>
        public static string ToScheduleString(this string str)
        {
            GroupCollection match = Regex.Match(str, @"([0-2]\d):([0-5]\d):([0-5]\d)").Groups;
            int time = int.Parse(match[1].Value);
            if (time > 23)
                time -= 24;
            // Parsing and formatting use the current culture, so the AM/PM designator follows it.
            DateTime formatted = DateTime.Parse($"{time}:{match[2]}");
            return formatted.ToString("hh:mm tt");
        }
    }
}
