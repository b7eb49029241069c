/*
 * Runs WebHelper.GetSchedule end to end over the feed files the test handler serves. The tests
 * check trip selection by route and date, calendar exceptions, stop counts, boarding flags,
 * crowding by day type, realtime updates, and the searches that give nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace MetraCommuter.Shared.Tests
{
    public class WebHelperTests
    {
        private readonly WebHelper _webHelper = new WebHelper(StubFeedHandler.NewClient());

        /// <summary>
        /// Builds an inbound search with empty stop names, so only the route, the stop ids and the
        /// date can steer the result.
        /// </summary>
        private Task<List<Schedule>> Search(string routeId, string fromStopId, string toStopId, string date)
        {
            UserSettings userSettings = new UserSettings(routeId, fromStopId, "", toStopId, "", DateTime.Parse(date), Trip.TripDirection.Inbound);
            return _webHelper.GetSchedule(userSettings);
        }

        [Fact]
        public async Task WeekdaySearchGivesTheTrainsInDepartureOrder()
        {
            List<Schedule> schedule = await Search("UP-NW", "ARLINGTNHT", "OTC", "2026-12-14");

            Assert.Equal(new[] { "602", "620", "632" }, schedule.Select(train => train.TrainNumber));
            Assert.All(schedule, train => Assert.Equal("Union Pacific Northwest", train.RouteName));
            Schedule train620 = schedule[1];
            Assert.Equal(("07:08:00", "07:50:00"), (train620.DepartureTime, train620.ArrivalTime));
            // StopCount counts the stops between the two chosen ones, so 0 means none lie between
            // them.
            Assert.Equal(new uint[] { 0, 2, 2 }, schedule.Select(train => train.StopCount));
            Assert.Equal((true, false, false, true), (train620.DepartureCenterBoarding, train620.DepartureSouthBoarding, train620.ArrivalCenterBoarding, train620.ArrivalSouthBoarding));
            // RouteStops carries stop names filled from the stops feed, and this test expects them
            // in alphabetical order.
            Assert.Equal(new[] { "Arlington Heights", "Chicago OTC", "Clybourn", "Jefferson Park", "Palatine" }, train620.RouteStops.Select(stop => stop.Name));
        }

        [Fact]
        public async Task CalendarDatesRemoveAndAddServices()
        {
            List<Schedule> schedule = await Search("UP-NW", "ARLINGTNHT", "OTC", "2026-12-25");

            // Only train 2010 remains. On this day the calendar date exceptions remove the
            // services the other trains run under and add the one that 2010 runs under.
            Assert.Equal(new[] { "2010" }, schedule.Select(train => train.TrainNumber));
        }

        [Fact]
        public async Task SearchOnAnotherRouteReadsThatRoutesStopTimes()
        {
            List<Schedule> schedule = await Search("MD-W", "ELGIN", "CUS", "2026-12-14");

            // This search finds its train only because the stop times are read from the searched
            // route's own feed.
            Schedule train = Assert.Single(schedule);
            Assert.Equal(("2204", "Milwaukee District West", "06:30:00", "07:45:00"), (train.TrainNumber, train.RouteName, train.DepartureTime, train.ArrivalTime));
        }

        [Fact]
        public async Task IncompleteOrSameStopSearchGivesNoTrains()
        {
            // A null search, a search whose two stops are the same, and one missing its
            // destination each give an empty list, not an exception.
            Assert.Empty(await _webHelper.GetSchedule(null));
            Assert.Empty(await Search("UP-NW", "ARLINGTNHT", "ARLINGTNHT", "2026-12-14"));
            Assert.Empty(await Search("UP-NW", "ARLINGTNHT", "", "2026-12-14"));
        }

        /// <summary>
        /// The date picks the crowding day type: the first two dates fall on a Monday, the third on
        /// a Saturday and the fourth on a Sunday. A value of 0 pairs with an empty image.
        /// </summary>
        [Theory]
        [InlineData("2026-12-14", "620", 85, "images/people_3.png")]
        [InlineData("2026-12-14", "602", 0, "")]
        [InlineData("2026-12-19", "1012", 55, "images/people_2.png")]
        [InlineData("2026-12-20", "1212", 110, "images/people_4.png")]
        public async Task CrowdingFollowsTheDayType(string date, string trainNumber, int value, string image)
        {
            List<Schedule> schedule = await Search("UP-NW", "ARLINGTNHT", "OTC", date);

            Schedule train = schedule.Single(schedule => schedule.TrainNumber == trainNumber);
            Assert.Equal((value, image), (train.CrowdingValue, train.CrowdingImage));
        }

        [Fact]
        public async Task RealtimeUpdatesGiveTheLateTrainsTimes()
        {
            // Realtime times keep their colons where the culture writes times with another separator.
            CultureInfo.CurrentCulture = ScheduleTests.DottedTimeCulture();
            List<Schedule> schedule = await Search("UP-NW", "ARLINGTNHT", "OTC", "2026-12-14");

            // Train 632 has realtime events at both chosen stops, so both updated times are
            // filled.
            Schedule late = schedule.Single(train => train.TrainNumber == "632");
            Assert.Equal(("12:20:00", "13:02:00"), (late.DepartureTimeUpdated, late.ArrivalTimeUpdated));
            Schedule onTime = schedule.Single(train => train.TrainNumber == "620");
            // A train without updates gets null, not a copy of its scheduled time, and null is the
            // case Program's Time helper tests for.
            Assert.Equal((null, null), (onTime.DepartureTimeUpdated, onTime.ArrivalTimeUpdated));
            // Train 602 skips the departure stop and has only a departure event at the arrival stop.
            Schedule partial = schedule.Single(train => train.TrainNumber == "602");
            Assert.Equal((null, null), (partial.DepartureTimeUpdated, partial.ArrivalTimeUpdated));
        }
    }
}
