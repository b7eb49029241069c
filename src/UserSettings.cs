/*
 * Holds one saved search: route, origin and destination stops with their display names, search
 * date and direction. Every field is public and set only by the constructor. Only the route and
 * stop ids carry explicit camelCase JSON names; the names, date and direction have none.
 */
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{RouteId} {FromStopId}->{ToStopId}")]
    public class UserSettings
    {
        [JsonPropertyName("routeId")]
        public string RouteId;

        [JsonPropertyName("fromStopId")]
        public string FromStopId;

        public string FromStopName;

        [JsonPropertyName("toStopId")]
        public string ToStopId;

        public string ToStopName;

        public System.DateTime SearchDate;

        public Trip.TripDirection Direction;

        /// <summary>
        /// Takes values as given, without checks. Validation happens where the settings are used to
        /// build a schedule.
        /// </summary>
        public UserSettings(
            string routeId,
            string fromStopId,
            string fromStopName,
            string toStopId,
            string toStopName,
            System.DateTime searchDate,
            Trip.TripDirection direction)
        {
            RouteId = routeId;
            FromStopId = fromStopId;
            FromStopName = fromStopName;
            ToStopId = toStopId;
            ToStopName = toStopName;
            SearchDate = searchDate;
            Direction = direction;
        }
    }
}
