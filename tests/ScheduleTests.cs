using Xunit;

namespace MetraCommuter.Shared.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void TripTimesShowAsTwelveHourTimesWithDurationAndDeparture()
        {
            Schedule schedule = new Schedule { DepartureTime = "24:05:30", ArrivalTime = "25:30:00" };

            Assert.Equal("12:05 AM", schedule.DepartureTime.ToScheduleString());
            Assert.Equal("01:30 AM", schedule.ArrivalTime.ToScheduleString());
            Assert.Equal("01:05 PM", "13:05:00".ToScheduleString());
            Assert.Equal(85, schedule.DurationInMinutes());
            Assert.True(schedule.IsFutureDeparture());
        }
    }
}
