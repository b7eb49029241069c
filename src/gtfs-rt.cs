#nullable enable
namespace MetraCommuter.Shared
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Part of the JSON model of a GTFS-realtime feed. Properties missing from the JSON keep their
    /// default value. The nullable context does not stop unannotated reference properties, such as
    /// these lists, from being null.
    /// </summary>
    [DebuggerDisplay("{Description}")]
    public class Alert
    {
        /// <summary>
        /// Time when the alert should be shown to the user. If missing, the alert will be shown as long as it
        /// appears in the feed. If multiple ranges are given, the alert will be shown during all of them.
        /// </summary>
        [JsonPropertyName("active_period")]
        public List<TimeRange> ActivePeriod { get; set; }

        /// <summary>
        /// Entities whose users we should notify of this alert.
        /// </summary>
        [JsonPropertyName("informed_entity")]
        public List<EntitySelector> InformedEntity { get; set; }

        /// <summary>
        /// Cause of this alert.
        /// </summary>
        [JsonPropertyName("cause")]
        public AlertCause? Cause { get; set; }

        /// <summary>
        /// What is the effect of this problem on the affected entity.
        /// </summary>
        [JsonPropertyName("effect")]
        public AlertEffect? Effect { get; set; }

        /// <summary>
        /// The URL which provides additional information about the alert.
        /// </summary>
        [JsonPropertyName("url")]
        public TranslatedString Url { get; set; }

        /// <summary>
        /// Alert header. Contains a short summary of the alert text as plain-text.
        /// </summary>
        [JsonPropertyName("header_text")]
        public TranslatedString Header { get; set; }

        /// <summary>
        /// Full description for the alert as plain-text. The information in the description should add to the
        /// information of the header.
        /// </summary>
        [JsonPropertyName("description_text")]
        public TranslatedString Description { get; set; }

        /// <summary>
        /// Without a string enum converter, the feed must send a number, which maps to the member
        /// with that value. The values are the GTFS-realtime codes, which start at one. Cause is
        /// nullable, so a missing cause stays null.
        /// </summary>
        public enum AlertCause
        {
            UnknownCause = 1,
            OtherCause = 2,
            TechnicalProblem = 3,
            Strike = 4,
            Demonstration = 5,
            Accident = 6,
            Holiday = 7,
            Weather = 8,
            Maintenance = 9,
            Construction = 10,
            PoliceActivity = 11,
            MedicalEmergency = 12,
        }

        /// <summary>
        /// The values are the GTFS-realtime codes, which start at one. Effect is nullable so that
        /// a missing effect stays null.
        /// </summary>
        public enum AlertEffect
        {
            NoService = 1,
            ReducedService = 2,
            SignificantDelays = 3,
            Detour = 4,
            AdditionalService = 5,
            ModifiedService = 6,
            OtherEffect = 7,
            UnknownEffect = 8,
            StopMoved = 9,
        }
    }

    /// <summary>
    /// A selector for an entity in a GTFS feed.
    /// </summary>
    public class EntitySelector
    {
        /// <summary>
        /// The values of the fields should correspond to the appropriate fields in the GTFS feed.
        /// At least one specifier must be given. If several are given, then the matching has to apply to all the
        /// given specifiers. Used by realtime and Service Alert feeds.
        /// </summary>
        [JsonPropertyName("agency_id")]
        public string AgencyId { get; set; }

        [JsonPropertyName("route_id")]
        public string RouteId { get; set; }

        /// <summary>
        /// Kept as a plain int? rather than Route.RouteRouteType, so any route type number is
        /// accepted and a missing one stays null.
        /// </summary>
        [JsonPropertyName("route_type")]
        public int? RouteType { get; set; }

        [JsonPropertyName("trip")]
        public TripDescriptor Trip { get; set; }

        [JsonPropertyName("stop_id")]
        public string StopId { get; set; }
    }

    /// <summary>
    /// A definition (or update) of an entity in the transit feed.
    /// </summary>
    [DebuggerDisplay("{Id}")]
    public class FeedEntity
    {
        /// <summary>
        /// The ids are used only to provide incrementality support. The id should be unique within a FeedMessage.
        /// Consequent FeedMessages may contain FeedEntities with the same id. In case of a DIFFERENTIAL update the new
        /// FeedEntity with some id will replace the old FeedEntity with the same id (or delete it - see is_deleted
        /// below). The actual GTFS entities (e.g. stations, routes, trips) referenced by the feed must be specified
        /// explicitly one by one.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// Whether this entity is to be deleted. Relevant only for incremental fetches.
        /// </summary>
        [JsonPropertyName("is_deleted")]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Each payload is null when its key is absent from the entity, so callers check all three.
        /// IsDeleted has no "?", so a missing is_deleted reads as false.
        /// </summary>
        [JsonPropertyName("trip_update")]
        public TripUpdate TripUpdate { get; set; }

        [JsonPropertyName("vehicle")]
        public VehiclePosition VehiclePosition { get; set; }

        [JsonPropertyName("alert")]
        public Alert Alert { get; set; }
    }

    /// <summary>
    /// A position.
    /// </summary>
    [DebuggerDisplay("({Latitude}, {Longitude})")]
    public class Position
    {
        /// <summary>
        /// Degrees North, in the WGS-84 coordinate system.
        /// </summary>
        [JsonPropertyName("latitude")]
        public decimal Latitude { get; set; }

        /// <summary>
        /// Degrees East, in the WGS-84 coordinate system.
        /// </summary>
        [JsonPropertyName("longitude")]
        public decimal Longitude { get; set; }

        /// <summary>
        /// Bearing, in degrees, clockwise from True North, i.e., 0 is North and 90 is East. This can be the compass
        /// bearing, or the direction towards the next stop or intermediate location.
        /// </summary>
        [JsonPropertyName("bearing")]
        public decimal? Bearing { get; set; }

        /// <summary>
        /// Odometer value, in meters.
        /// </summary>
        [JsonPropertyName("odometer")]
        public double? Odometer { get; set; }

        /// <summary>
        /// Momentary speed measured by the vehicle, in meters per second.
        /// </summary>
        [JsonPropertyName("speed")]
        public decimal? Speed { get; set; }
    }

    /// <summary>
    /// Delay and Uncertainty are nullable, so null means not given. For Delay, 0 means on time; for
    /// Uncertainty, 0 means a certain prediction. Neither must be confused with a missing value.
    /// Time is an object split into low and high parts, not a plain number.
    /// </summary>
    public class StopTimeEvent
    {
        /// <summary>
        /// Delay (in seconds) can be positive (meaning that the vehicle is late) or negative (meaning that the vehicle
        /// is ahead of schedule). Delay of 0 means that the vehicle is exactly on time. Delay information in
        /// StopTimeUpdates take precedent of trip-level delay information, such that trip-level delay is only
        /// propagated until the next stop along the trip with a StopTimeUpdate delay value specified.
        ///
        /// Feed providers are strongly encouraged to provide a single delay value for each StopTimeUpdate. The use of
        /// the 'time' field is preferred over 'delay'. At least one of those fields must be provided.
        /// </summary>
        [JsonPropertyName("delay")]
        public int? Delay { get; set; }

        /// <summary>
        /// Event as absolute time.
        /// In Unix time (i.e., number of seconds since January 1st 1970 00:00:00 UTC).
        /// Feed providers are strongly encouraged to provide a time value for every StopTimeUpdate.
        /// </summary>
        [JsonPropertyName("time")]
        public TimeRangeDateTime Time { get; set; }

        /// <summary>
        /// If uncertainty is omitted, it is interpreted as unknown.
        /// If the prediction is unknown or too uncertain, the delay (or time) field should be empty. In such case, the
        /// uncertainty field is ignored.
        /// To specify a certain prediction, the uncertainty field should be set to 0.
        /// The default for this field is unknown.
        /// </summary>
        [JsonPropertyName("uncertainty")]
        public int? Uncertainty { get; set; }
    }

    /// <summary>
    /// Realtime update of arrival and/or departure events for a given stop on a trip. Updates can be supplied for both
    /// past and future events. The producer is allowed, although not required, to drop past events.
    ///
    /// The update is linked to a specific stop either through stop_sequence or stop_id, so one of the fields below
    /// must necessarily be set. See the documentation in TripDescriptor for more information.
    ///
    /// At least one of `StopSequence` and `StopId` is valid, and one of 'Arrival' and 'Departure' is valid.
    /// </summary>
    public class StopTimeUpdate
    {
        /// <summary>
        /// Must be the same as in stop_times.txt in the corresponding GTFS feed.
        /// </summary>
        [JsonPropertyName("stop_sequence")]
        public int? StopSequence { get; set; }

        /// <summary>
        /// Must be the same as in stops.txt in the corresponding GTFS feed.
        /// </summary>
        [JsonPropertyName("stop_id")]
        public string StopId { get; set; }

        /// <summary>
        /// Either Arrival or Departure may be null, so callers check both.
        /// </summary>
        [JsonPropertyName("arrival")]
        public StopTimeEvent Arrival { get; set; }

        [JsonPropertyName("departure")]
        public StopTimeEvent Departure { get; set; }

        /// <summary>
        /// Not nullable, so a missing schedule_relationship reads as Scheduled (0).
        /// </summary>
        [JsonPropertyName("schedule_relationship")]
        public StopTimeScheduleRelationship ScheduleRelationship { get; set; }

        /// <summary>
        /// Skipped marks a stop the vehicle will not serve. NoData means there is no realtime
        /// prediction for the stop.
        /// </summary>
        public enum StopTimeScheduleRelationship
        {
            Scheduled = 0,
            Skipped = 1,
            NoData = 2,
        }
    }

    /// <summary>
    /// A time range to show the alert.
    /// </summary>
    [DebuggerDisplay("{Start} - {End}")]
    public class TimeRange
    {
        /// <summary>
        /// Start time, in Unix time (i.e., number of seconds since January 1st 1970 00:00:00 UTC).
        /// If missing, the range starts at minus infinity.
        /// </summary>
        [JsonPropertyName("start")]
        public TimeRangeDateTime Start { get; set; }

        /// <summary>
        /// End time, in Unix time (i.e., number of seconds since January 1st 1970 00:00:00 UTC).
        /// If missing, the range ends at plus infinity.
        /// </summary>
        [JsonPropertyName("end")]
        public TimeRangeDateTime End { get; set; }
    }

    /// <summary>
    /// date and time
    /// </summary>
    [DebuggerDisplay("{Low}")]
    public class TimeRangeDateTime
    {
        /// <summary>
        /// The value is held as separate low and high parts plus a signedness flag rather than as
        /// one number. Low is read from a JSON string and High from a JSON number. With default
        /// options, sending either as the other JSON type makes deserialization throw. The debugger
        /// shows Low only.
        /// </summary>
        [JsonPropertyName("low")]
        public string Low { get; set; }

        [JsonPropertyName("high")]
        public int High { get; set; }

        [JsonPropertyName("unsigned")]
        public bool Unsigned { get; set; }
    }

    /// <summary>
    /// An internationalized message containing per-language versions of a snippet of text or a URL.
    /// One of the strings from a message will be picked up. The resolution proceeds as follows:
    /// 1. If the UI language matches the language code of a translation,
    ///    the first matching translation is picked.
    /// 2. If a default UI language (e.g., English) matches the language code of a translation,
    ///    the first matching translation is picked.
    /// 3. If some translation has an unspecified language code, that translation is picked.
    /// </summary>
    [DebuggerDisplay("{Translation[0].Text}")]
    public class TranslatedString
    {
        /// <summary>
        /// The debugger view shows only the first translation's text. List order matters, because
        /// the resolution rule above picks the first match.
        /// </summary>
        [JsonPropertyName("translation")]
        public List<Translation> Translation { get; set; }
    }

    /// <summary>
    /// A translated string of text.
    /// </summary>
    [DebuggerDisplay("{Language}", Name = "{Text}")]
    public class Translation
    {
        /// <summary>
        /// A UTF-8 string containing the message.
        /// </summary>
        [JsonPropertyName("text")]
        public string Text { get; set; }

        /// <summary>
        /// BCP-47 language code. Can be omitted if the language is unknown or if no i18n is done at all for the feed.
        ///
        /// At most one translation is allowed to have an unspecified language tag.
        /// </summary>
        [JsonPropertyName("language")]
        public string Language { get; set; }
    }

    /// <summary>
    /// The trip descriptor
    ///
    /// A descriptor that identifies an instance of a GTFS trip, or all instances of a trip along a route.
    /// - To specify a single trip instance, the trip_id (and if necessary, start_time) is set. If route_id is also set,
    ///   then it should be same as one that the given trip corresponds to.
    /// - To specify all the trips along a given route, only the route_id should be set. Note that if the trip_id is not
    ///   set, then route_id, direction_id, start_time, and start_date must all be set.
    /// </summary>
    [DebuggerDisplay("{TripId} {RouteId}", Name = "{StartDate} {StartTime}")]
    public class TripDescriptor
    {
        /// <summary>
        /// The trip_id from the GTFS feed that this selector refers to.
        /// For non frequency-based trips, this field is enough to uniquely identify the trip.
        /// For frequency-based trip, start_time and start_date might also be necessary.
        /// </summary>
        [JsonPropertyName("trip_id")]
        public string TripId { get; set; }

        /// <summary>
        /// The route_id from the GTFS that this selector refers to.
        /// </summary>
        [JsonPropertyName("route_id")]
        public string RouteId { get; set; }

        /// <summary>
        /// The direction_id from the GTFS feed trips.txt file, indicating the direction of travel for trips this
        /// selector refers to.
        /// This field is still experimental, and subject to change. It may be formally adopted in the future.
        /// </summary>
        [JsonPropertyName("direction_id")]
        public string DirectionId { get; set; }

        /// <summary>
        /// The initially scheduled start time of this trip instance.
        /// When the trip_id corresponds to a non-frequency-based trip, this field should either be omitted or be equal
        /// to the value in the GTFS feed. When the trip_id correponds to a frequency-based trip, the start_time must be
        /// specified for trip updates and vehicle positions. If the trip corresponds to exact_times=1 GTFS record, then
        /// start_time must be some multiple (including zero) of headway_secs later than frequencies.txt start_time for
        /// the corresponding time period. If the trip corresponds to exact_times=0, then its start_time may be arbitrary,
        /// and is initially expected to be the first departure of the trip. Once established, the first departure time of
        /// this frequency-based trip should be considered immutable, even if the first departure time changes-- that
        /// timing change should be reported in schedule_relationship field. Format and semantics of the field is same as
        /// that of GTFS/frequencies.txt/start_time, e.g., 11:15:35 or 25:15:35.
        /// </summary>
        [JsonPropertyName("start_time")]
        public string StartTime { get; set; }

        /// <summary>
        /// The scheduled start date of this trip instance.
        /// Must be provided to disambiguate trips that are so late as to collide with a scheduled trip on a next day.
        /// For example, for a train that departs 8:00 and 20:00 every day, and is 12 hours late, there would be two
        /// distinct trips on the same time.
        /// This field can be provided but is not mandatory for schedules in which such collisions are impossible - for
        /// example, a service running on hourly schedule where a vehicle that is one hour late is not considered to be
        /// related to schedule (but also considered not prone to any collisions).
        /// Note that start_time is the time in the beginning of the trip.
        /// The format for this field is YYYYMMDD with no separators.
        /// </summary>
        [JsonPropertyName("start_date")]
        public string StartDate { get; set; }

        /// <summary>
        /// Not nullable, so a missing schedule_relationship reads as Scheduled (0).
        /// </summary>
        [JsonPropertyName("schedule_relationship")]
        public TripScheduleRelationship ScheduleRelationship { get; set; }

        public enum TripScheduleRelationship
        {
            Scheduled = 0,
            Added = 1,
            Unscheduled = 2,
            Canceled = 3,
        }
    }

    /// <summary>
    /// Realtime update of the progress of a vehicle along a trip.
    /// Depending on the value of ScheduleRelationship, a TripUpdate can specify:
    /// - A trip that proceeds along the schedule.
    /// - A trip that proceeds along a route but has no fixed schedule.
    /// - A trip that have been added or removed with regard to schedule.
    ///
    /// The updates can be for future, predicted arrival/departure events, or for past events that already occurred.
    /// Normally, updates should get more precise and more certain (see uncertainty below) as the events gets closer to
    /// current time.
    /// Even if that is not possible, the information for past events should be precise and certain.
    /// In particular, if an update points to time in the past but its update's uncertainty is not 0, the client should
    /// conclude that the update is a (wrong) prediction and that the trip has not completed yet.
    ///
    /// Note that the update can describe a trip that is already completed.
    /// To this end, it is enough to provide an update for the last stop of the trip.
    /// If the time of that is in the past, the client will conclude from that that the whole trip is in the past (it is
    /// possible, although inconsequential, to also provide updates for preceding stops).
    /// This option is most relevant for a trip that has completed ahead of schedule, but according to the schedule, the
    /// trip is still proceeding at the current time.
    /// Removing the updates for this trip could make the client assume that the trip is still proceeding.
    /// Note that the feed provider is allowed, but not required, to purge past updates - this is one case where this
    /// would be practically useful.
    /// </summary>
    /// <remarks>
    /// Requires `Trip`
    /// </remarks>
    [DebuggerDisplay("{Trip}", Name = "{Trip} - {Vehicle} - {Delay}")]
    public class TripUpdate
    {
        /// <summary>
        /// The Trip that this message applies to. There can be at most one TripUpdate entity for each actual trip
        /// instance.
        /// If there is none, that means there is no prediction information available.
        /// It does *not* mean that the trip is progressing according to schedule.
        /// </summary>
        [JsonPropertyName("trip")]
        public TripDescriptor Trip { get; set; }

        /// <summary>
        /// Additional information on the vehicle that is serving this trip.
        /// </summary>
        [JsonPropertyName("vehicle")]
        public VehicleDescriptor Vehicle { get; set; }

        /// <summary>
        /// Updates to StopTimes for the trip (both future, i.e., predictions, and in some cases, past ones, i.e.,
        /// those that already happened).
        /// The updates must be sorted by stop_sequence, and apply for all the following stops of the trip up to the
        /// next specified one.
        ///
        /// Example 1:
        /// For a trip with 20 stops, a TripUpdate with two StopTimeUpdates for the following stop_sequences
        /// 10 (no delay and uncertainty),
        /// 15 (delay of 5 minutes),
        /// and 18 (delay of 10 minutes), means that:
        /// - The current display shows the 10th stop as initially scheduled;
        /// - Stops 11-14 will have a scheduled delay of 0;
        /// - Stops 15-17 will have a scheduled delay of 5 minutes;
        /// - Stops 18-20 will have a scheduled delay of 10 minutes.
        ///
        /// Example 2:
        /// For a trip with 20 stops, a TripUpdate with three StopTimeUpdates for the following stop_sequences
        /// 2 (delay of 15 minutes),
        /// 3 (delay of 10 minutes and 30 seconds of uncertainty),
        ///
        /// The current display shows:
        /// - Stop #1 as initially scheduled;
        /// - Stops 2-3 with 15 minutes of delay;
        /// - Stop 4 with a non-constant delay - it's uncertain whether the trip is still 15 minutes late or just
        ///   10:30 minutes late.
        /// </summary>
        [JsonPropertyName("stop_time_update")]
        public List<StopTimeUpdate> StopTimeUpdate { get; set; }

        /// <summary>
        /// Moment at which the vehicle's real-time progress was measured. In POSIX time (i.e., the number of seconds
        /// since January 1st 1970 00:00:00 UTC).
        /// </summary>
        [JsonPropertyName("timestamp")]
        public TimeRangeDateTime Timestamp { get; set; }

        /// <summary>
        /// Trip-level delay. It is nullable so a missing value stays null rather than 0, which
        /// would read as on time. Stop-level delays in StopTimeEvent take precedence over it.
        /// </summary>
        [JsonPropertyName("delay")]
        public int? Delay { get; set; }
    }

    /// <summary>
    /// Identification information for the vehicle performing the trip.
    /// </summary>
    [DebuggerDisplay("{LicensePlate}", Name = "{Id}")]
    public class VehicleDescriptor
    {
        /// <summary>
        /// Internal system identification of the vehicle.
        /// Should be unique per vehicle, and can be used for tracking the vehicle as it proceeds through the system.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// User visible label, i.e. something that must be shown to the passenger to help identify the correct vehicle.
        /// </summary>
        [JsonPropertyName("label")]
        public string Label { get; set; }

        /// <summary>
        /// The license plate of the vehicle.
        /// </summary>
        [JsonPropertyName("license_plate")]
        public string LicensePlate { get; set; }
    }

    /// <summary>
    /// Realtime positioning information for a given vehicle.
    /// </summary>
    public class VehiclePosition
    {
        /// <summary>
        /// The Trip that this vehicle is serving.
        /// Can be empty or partial if the vehicle can not be identified with a given trip instance.
        /// </summary>
        [JsonPropertyName("trip")]
        public TripDescriptor Trip { get; set; }

        /// <summary>
        /// Additional information on the vehicle that is serving this trip.
        /// </summary>
        [JsonPropertyName("vehicle")]
        public VehicleDescriptor Vehicle { get; set; }

        /// <summary>
        /// Current position of this vehicle.
        /// </summary>
        [JsonPropertyName("position")]
        public Position Position { get; set; }

        /// <summary>
        /// The stop sequence index of the current stop.
        /// The meaning of current_stop_sequence (i.e., the stop that it refers to) is determined by
        /// current_status.
        /// If current_status is missing IN_TRANSIT_TO is assumed.
        /// </summary>
        [JsonPropertyName("current_stop_sequence")]
        public int? CurrentStopSequence { get; set; }

        /// <summary>
        /// Identifies the current stop. The value must be the same as in stops.txt in the corresponding GTFS feed.
        /// </summary>
        [JsonPropertyName("stop_id")]
        public string StopId { get; set; }

        /// <summary>
        /// The exact status of the vehicle with respect to the current stop.
        /// Ignored if current_stop_sequence is missing.
        /// </summary>
        [JsonPropertyName("current_status")]
        public VehiclePositionVehicleStopStatus? CurrentStatus { get; set; }

        /// <summary>
        /// Moment at which the vehicle's position was measured.
        /// In POSIX time (i.e., number of seconds since January 1st 1970 00:00:00 UTC).
        /// </summary>
        [JsonPropertyName("timestamp")]
        public TimeRangeDateTime Timestamp { get; set; }

        /// <summary>
        /// Congestion level that is affecting this vehicle.
        /// </summary>
        [JsonPropertyName("congestion_level")]
        public VehiclePositionCongestionLevel? CongestionLevel { get; set; }

        /// <summary>
        /// The degree of passenger occupancy for the vehicle.
        /// </summary>
        [JsonPropertyName("occupancy_status")]
        public VehiclePositionOccupancyStatus? OccupancyStatus { get; set; }

        /// <summary>
        /// The property is nullable, so a missing congestion_level stays null, which is distinct
        /// from UnknownCongestionLevel.
        /// </summary>
        public enum VehiclePositionCongestionLevel
        {
            UnknownCongestionLevel = 0,
            RunningSmoothly = 1,
            StopAndGo = 2,
            Congestion = 3,
            SevereCongestion = 4,
        }

        /// <summary>
        /// Empty is the zero member. The property is nullable so that a missing occupancy_status
        /// reads as null, not Empty.
        /// </summary>
        public enum VehiclePositionOccupancyStatus
        {
            Empty = 0,
            ManySeatsAvailable = 1,
            FewSeatsAvailable = 2,
            StandingRoomOnly = 3,
            CrushedStandingRoomOnly = 4,
            Full = 5,
            NotAcceptingPassengers = 6,
            NoDataAvailable = 7,
            NotBoardable = 8,
        }

        /// <summary>
        /// A missing current_status stays null here. Callers apply the InTransitTo default
        /// described above themselves.
        /// </summary>
        public enum VehiclePositionVehicleStopStatus
        {
            IncomingAt = 0,
            StoppedAt = 1,
            InTransitTo = 2,
        }
    }
}
