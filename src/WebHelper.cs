/*
 * Builds a commuter's train schedule between two stops. It draws on several GTFS feeds fetched
 * through one client, plus a crowding feed and realtime trip updates. The constructor wires one
 * reader and one data service per feed. Only the stop-time service depends on the route, because
 * its feed is split by route; GetSchedule rebuilds it whenever the requested route changes and
 * keeps that route for later calls. GetSchedule narrows in steps: active services, route trips,
 * their stop times, then trips serving both stops.
 */
using MetraCommuter.Shared.DAL;
using MetraCommuter.Shared.Reader;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace MetraCommuter.Shared
{
    public class WebHelper
    {
        private readonly GTFSClient _gtfsClient;
        private readonly DAL.Calendar _calendarService;
        private readonly DAL.CrowdingDashboard _crowdingDashboardService;
        private readonly DAL.Route _routeService;
        private readonly DAL.Stop _stopService;
        /// <summary>
        /// Not readonly, because GetSchedule replaces it when the route changes. It always reads
        /// the feed named after _routeId.
        /// </summary>
        private DAL.StopTime _stopTimeService;
        private readonly DAL.Trip _tripService;
        private readonly DAL.TripUpdate _tripUpdateService;
        /// <summary>
        /// The route whose stop-time feed _stopTimeService currently reads. It starts at UP-NW, the
        /// same as the default in saved settings.
        /// </summary>
        private string _routeId = "UP-NW";

        public WebHelper(GTFSClient gtfsClient)
        {
            _gtfsClient = gtfsClient;

            // Crowding comes from a raw ".txt" feed, while every other feed here is read as JSON.
            IReader crowdingDashboardReader = new WebRaw(_gtfsClient, "crowding");
            _crowdingDashboardService = new DAL.CrowdingDashboard(crowdingDashboardReader);

            IReader calendarReader = new WebStatic(_gtfsClient, "calendar");
            IReader calendarDateReader = new WebStatic(_gtfsClient, "calendar_dates");
            IReader routeReader = new WebStatic(gtfsClient, "routes");
            IReader stopReader = new WebStatic(gtfsClient, "stops");
            // Per-route feed name: for UP-NW this resolves to "payload/stop_times_UP-NW.json".
            IReader stopTimeReader = new WebStatic(_gtfsClient, "stop_times_" + _routeId);
            IReader tripReader = new WebStatic(_gtfsClient, "trips");
            IReader tripUpdateReader = new WebStatic(_gtfsClient, "tripUpdates");
            _calendarService = new DAL.Calendar(calendarReader, calendarDateReader);
            _routeService = new DAL.Route(routeReader);
            _stopService = new DAL.Stop(stopReader);
            _stopTimeService = new DAL.StopTime(stopTimeReader);
            _tripService = new DAL.Trip(tripReader);
            _tripUpdateService = new DAL.TripUpdate(tripUpdateReader);
        }

        private async Task<List<Crowding>> GetCrowdingDashboard()
        {
            return await _crowdingDashboardService.GetAsync().ConfigureAwait(false);
        }

        public async Task<List<Schedule>> GetSchedule(UserSettings userSettings)
        {
            // A missing settings object, an unset date, an empty route or stop, or an origin equal
            // to the destination each yields an empty list instead of running the lookups.
            if (userSettings is null ||
                userSettings.SearchDate == DateTime.MinValue ||
                string.IsNullOrEmpty(userSettings.RouteId) ||
                string.IsNullOrEmpty(userSettings.FromStopId) ||
                string.IsNullOrEmpty(userSettings.ToStopId) ||
                userSettings.FromStopId == userSettings.ToStopId)
            {
                return new List<Schedule>();
            }

            // Swaps the stop-time reader so that stop times follow the requested route. The new
            // route is kept afterwards, so consecutive calls for different routes rebuild the
            // service each time.
            if (userSettings.RouteId != _routeId)
            {
                _routeId = userSettings.RouteId;
                IReader stopTimeReader = new WebStatic(_gtfsClient, "stop_times_" + _routeId);
                _stopTimeService = new DAL.StopTime(stopTimeReader);
            }

            IEnumerable<Route> routes = await _routeService.GetAsync().ConfigureAwait(false);
            // First throws if the routes feed has no entry with this route id.
            string routeName = routes.First(route => route.Id == userSettings.RouteId).LongName;

            // Get Calendar Service Ids
            List<Calendar> calendars = (await _calendarService.GetByDate(userSettings.SearchDate).ConfigureAwait(false)).ToList();
            List<string> tripServiceIds = calendars.Select(calendar => calendar.ServiceId).ToList();

            // Get Trip Ids
            List<Trip> trips = (await _tripService.GetByServiceRoute(tripServiceIds, userSettings.RouteId, userSettings.Direction).ConfigureAwait(false)).ToList();
            List<string> tripIds = trips.Select(trip => trip.Id).ToList();

            // Get Trip Stops
            List<StopTimeMetra> tripStopTimes = (await _stopTimeService.GetByTrip(tripIds).ConfigureAwait(false)).ToList();
            // The distinct stop ids across every matching trip. The stops list built next is
            // sorted by name, and the same list is attached to every Schedule.
            IEnumerable<string> tripStopIds = tripStopTimes.Select(stopTimeMetra => stopTimeMetra.StopId).Distinct();
            IEnumerable<Stop> stops = await _stopService.GetAsync().ConfigureAwait(false);
            List<Stop> tripStops = stops.Where(x => tripStopIds.Contains(x.Id)).OrderBy(stop => stop.Name).ToList();

            // Get Trips w/ Departure Station && Arrival Station
            List<StopTimeMetra> departureStopTimes = tripStopTimes.Where(tripStopTime => tripStopTime.StopId == userSettings.FromStopId).ToList();
            List<StopTimeMetra> arrivalStopTimes = tripStopTimes.Where(tripStopTime => tripStopTime.StopId == userSettings.ToStopId).ToList();

            List<Crowding> crowdingDashboard = await GetCrowdingDashboard().ConfigureAwait(false);

            // A trip qualifies only if it has a stop time at both the origin and the destination.
            // Intersect also drops repeated trip ids, so each trip yields one Schedule.
            IEnumerable<string> validTripIds = departureStopTimes.Select(departureStop => departureStop.TripId).Intersect(
                arrivalStopTimes.Select(arrivalStop => arrivalStop.TripId)
            );

            // Realtime entities are reduced to their trip updates once, before the loop.
            // ApplyTripUpdates then matches them per trip.
            List<TripUpdate> routeTripUpdates = (await GetTripUpdates(userSettings.RouteId).ConfigureAwait(false)).Select(feedEntity => feedEntity.TripUpdate).ToList();
            List<Schedule> schedule = new List<Schedule>();
            foreach (string tripId in validTripIds)
            {
                // First cannot fail here, because every id in validTripIds came from both lists.
                StopTimeMetra tripStopTimeDepart = departureStopTimes.First(departureStopTime => departureStopTime.TripId == tripId);
                StopTimeMetra tripStopTimeArrive = arrivalStopTimes.First(arrivalStopTime => arrivalStopTime.TripId == tripId);
                Schedule sched = new Schedule
                {
                    RouteId = userSettings.RouteId,
                    RouteName = routeName,
                    TripId = tripStopTimeDepart.TripId,
                    Direction = userSettings.Direction,
                    DepartureTime = tripStopTimeDepart.DepartureTime,
                    ArrivalTime = tripStopTimeArrive.ArrivalTime,
                    StopCount = GetStopCount(tripStopTimes, tripId, tripStopTimeDepart.StopSequence, tripStopTimeArrive.StopSequence),
                    DepartureCenterBoarding = tripStopTimeDepart.CenterBoarding != 0,
                    DepartureSouthBoarding = tripStopTimeDepart.SouthBoarding != 0,
                    ArrivalCenterBoarding = tripStopTimeArrive.CenterBoarding != 0,
                    ArrivalSouthBoarding = tripStopTimeArrive.SouthBoarding != 0,
                    RouteStops = tripStops
                };
                // Crowding rows are keyed by day type. Sunday and Saturday map to their own types,
                // and every other day maps to Weekdays.
                CalendarType crowdingCalendarType = userSettings.SearchDate.DayOfWeek switch {
                    DayOfWeek.Sunday => CalendarType.Sundays,
                    DayOfWeek.Saturday => CalendarType.Saturdays,
                    _ => CalendarType.Weekdays
                };
                Crowding crowding = crowdingDashboard.FirstOrDefault(crowding => crowding.RouteId == userSettings.RouteId && crowding.TrainNumber == sched.TrainNumber && crowding.CalendarType == crowdingCalendarType);                    
                // A trip with no matching crowding row gets value 0 and an empty image.
                sched.CrowdingValue = crowding?.Value ?? 0;
                sched.CrowdingImage = crowding?.Image ?? string.Empty;
                sched = ApplyTripUpdates(userSettings.FromStopId, userSettings.ToStopId, routeTripUpdates, sched);
                schedule.Add(sched);
            }
            // DepartureTime is a string, so the order is textual. Times in the same zero-padded
            // HH:mm:ss form sort by time, for example "07:05:00" before "17:00:00".
            return schedule.OrderBy(schedule => schedule.DepartureTime).ToList();
        }

        /// <summary>
        /// Mutates and returns the same Schedule. It sets an updated time only where realtime data
        /// differs from the timetable.
        /// </summary>
        private Schedule ApplyTripUpdates(string fromStopId, string toStopId, List<TripUpdate> routeTripUpdates, Schedule schedule)
        {
            // Only the first update for the trip is used. With none, the schedule comes back
            // unchanged.
            TripUpdate tripUpdate = routeTripUpdates.FirstOrDefault(tripUpdate => tripUpdate.Trip.TripId == schedule.TripId);
            if (tripUpdate != null)
            {
                StopTimeUpdate departureStopTimeUpdate = tripUpdate.StopTimeUpdate.FirstOrDefault(stopTimeUpdate => stopTimeUpdate.StopId == fromStopId);
                if (departureStopTimeUpdate?.Departure?.Time != null)
                {
                    // Time.Low is parsed as a date-time string and reformatted to HH:mm:ss for
                    // comparison; DateTime.Parse throws if it is not readable. The updated time is
                    // stored only when the ToScheduleString forms differ, so an on-time train
                    // keeps DepartureTimeUpdated unset.
                    string updatedDepartureTime = DateTime.Parse(departureStopTimeUpdate.Departure.Time?.Low).ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                    if (updatedDepartureTime.ToScheduleString() != schedule.DepartureTime.ToScheduleString())
                    {
                        schedule.DepartureTimeUpdated = updatedDepartureTime;
                    }
                }
                StopTimeUpdate arrivalStopTimeUpdate = tripUpdate.StopTimeUpdate.FirstOrDefault(stopTimeUpdate => stopTimeUpdate.StopId == toStopId);
                if (arrivalStopTimeUpdate?.Arrival?.Time != null)
                {
                    // The same parse-and-compare as for departure, applied to the destination's
                    // arrival.
                    string updatedArrivalTime = DateTime.Parse(arrivalStopTimeUpdate.Arrival.Time?.Low).ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                    if (updatedArrivalTime.ToScheduleString() != schedule.ArrivalTime.ToScheduleString())
                    {
                        schedule.ArrivalTimeUpdated = updatedArrivalTime;
                    }
                }
            }

            return schedule;
        }

        /// <summary>
        /// Counts the intermediate stops between departure and arrival for one trip.
        /// </summary>
        private static uint GetStopCount(IEnumerable<StopTime> stopTimes, string tripId, uint departureStopSequence, uint arrivalStopSequence)
        {
            // Counts the trip's rows whose sequence is after the departure and up to and including
            // the arrival, then subtracts one for the arrival row. Example: departure 3 and
            // arrival 7 with rows 4, 5, 6 and 7 gives 4 - 1 = 3 stops in between.
            return (uint)stopTimes.Count(tripStopTime => tripStopTime.TripId == tripId && tripStopTime.StopSequence > departureStopSequence && tripStopTime.StopSequence <= arrivalStopSequence) - 1;
        }

        private async Task<IEnumerable<FeedEntity>> GetTripUpdates(string routeId)
        {
            // Returns the route's entities from the tripUpdates feed, which is read through the
            // same JSON path as the static feeds.
            return await _tripUpdateService.GetByRoute(routeId).ConfigureAwait(false);
        }
    }
}
