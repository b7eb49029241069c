/*
 * Describes one train trip between a departure and an arrival stop, holding the times as strings,
 * and works out the train number, the duration and whether the times still lie ahead of the
 * current clock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{TrainNumber} {DepartureTime} - {ArrivalTime}")]
    public class Schedule
    {
        public string RouteId { get; set; }
        public string RouteName { get; set; }
        public string TripId { get; set; }
        public Trip.TripDirection Direction { get; set; }
        /// <summary>
        /// Takes the text between the first and second underscore in TripId, then its first run of
        /// digits, so A_B42C_D gives 42; with no underscore this throws, and with no digits it
        /// gives an empty string.
        /// </summary>
        public string TrainNumber => Regex.Match(TripId.Split('_')[1], @"\d+").Value;
        public int CrowdingValue { get; set; }
        public string CrowdingImage { get; set; }
        public string DepartureTime { get; set; }
        public string DepartureTimeUpdated { get; set; }
        public string ArrivalTime { get; set; }
        public string ArrivalTimeUpdated { get; set; }
        public uint StopCount { get; set; }
        public bool DepartureCenterBoarding { get; set; }
        public bool DepartureSouthBoarding { get; set; }
        public bool ArrivalCenterBoarding { get; set; }
        public bool ArrivalSouthBoarding { get; set; }
        public List<Stop> RouteStops { get; set; }

        private const string TimePattern = @"([0-2]\d):([0-5]\d):([0-5]\d)";

        public int DurationInMinutes()
        {
            return TimeDifferenceInMinutes(DepartureTime, ArrivalTime);
        }

        public bool IsFutureDeparture()
        {
            return IsFutureTime(DepartureTime);
        }

        public bool IsFutureArrival()
        {
            return IsFutureTime(ArrivalTime);
        }

        private bool IsFutureTime(string time)
        {
            string now = DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            // Only hours and minutes count, so a time earlier in the current minute still reads as
            // future; the clock never passes 23, so any time of 24:xx or later is always future.
            return TimeDifferenceInMinutes(now, time) >= 0;
        }

        private static int TimeDifferenceInMinutes(string time1, string time2)
        {
            GroupCollection match1 = Regex.Match(time1, TimePattern).Groups;
            int time1H = int.Parse(match1[1].Value);
            int time1m = int.Parse(match1[2].Value);
            GroupCollection match2 = Regex.Match(time2, TimePattern).Groups;
            int time2H = int.Parse(match2[1].Value);
            int time2m = int.Parse(match2[2].Value);
            int timeH = time2H - time1H;
            // Seconds are ignored and hours are not wrapped: 07:15:30 to 08:05:00 gives 60 − 10 =
            // 50, and 23:50:00 to 24:10:00 gives 20.
            return time2m - time1m + (timeH * 60);
        }
    }
}
