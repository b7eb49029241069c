/*
 * Formats a GTFS hh:mm:ss time as a 12-hour clock string for display.
 */
using System;
using System.Text.RegularExpressions;

namespace MetraCommuter.Shared
{
    public static class Extensions
    {
        public static string ToScheduleString(this string time)
        {
            GroupCollection match = Regex.Match(time, @"([0-2]\d):([0-5]\d):([0-5]\d)").Groups;
            int hour = int.Parse(match[1].Value);
            // Service times past midnight, such as 25:10:00, wrap to 1:10 and print as 01:10 AM.
            if (hour > 23)
                hour -= 24;
            return DateTime.Parse($"{hour}:{match[2]}").ToString("hh:mm tt");
        }
    }
}
