/*
 * Checks the time helpers on Schedule: the 12-hour display, the trip length, and whether a
 * departure is still ahead, including under a culture whose time separator is a dot.
 */
using System.Globalization;
using Xunit;

namespace MetraCommuter.Shared.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void TripTimesShowAsTwelveHourTimesWithDurationAndDeparture()
        {
            // Hours of 24 and over wrap on display: 24:05:30 shows as 12:05 AM and 25:30:00 as
            // 01:30 AM.
            Schedule schedule = new Schedule { DepartureTime = "24:05:30", ArrivalTime = "25:30:00" };

            Assert.Equal("12:05 AM", schedule.DepartureTime.ToScheduleString());
            Assert.Equal("01:30 AM", schedule.ArrivalTime.ToScheduleString());
            Assert.Equal("01:05 PM", "13:05:00".ToScheduleString());
            // The two times are 84.5 minutes apart, and the duration comes out as 85.
            Assert.Equal(85, schedule.DurationInMinutes());
            Assert.True(schedule.IsFutureDeparture());
        }

        [Fact]
        public void DepartureCheckWorksWhereTheTimeSeparatorIsNotAColon()
        {
            // The culture is restored in finally, so later tests on this thread keep the original
            // separator.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = DottedTimeCulture();
            try
            {
                Assert.True(new Schedule { DepartureTime = "24:00:00" }.IsFutureDeparture());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// A culture that writes times as "13.05.00".
        /// </summary>
        internal static CultureInfo DottedTimeCulture()
        {
            CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.DateTimeFormat.TimeSeparator = ".";
            return culture;
        }
    }
}
