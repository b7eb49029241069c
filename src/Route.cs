/*
 * Holds one GTFS route row read from JSON, with value equality over a subset of its fields.
 */
using System;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{Id}", Name = "{LongName}")]
    public class Route : IEquatable<Route>
    {
        [JsonPropertyName("route_id")]
        public string Id { get; set; }

        [JsonPropertyName("agency_id")]
        public string AgencyId { get; set; }

        [JsonPropertyName("route_short_name")]
        public string ShortName { get; set; }

        [JsonPropertyName("route_long_name")]
        public string LongName { get; set; }

        [JsonPropertyName("route_desc")]
        public string Description { get; set; }

        [JsonPropertyName("route_type")]
        public RouteRouteType RouteType { get; set; }
        
        [JsonPropertyName("route_url")]
        public Uri Url { get; set; }

        [JsonPropertyName("route_sort_order")]
        public uint SortOrder { get; set; }

        /// <summary>
        /// Nullable so that a missing field stays null instead of taking the default value of the
        /// enum type nested in StopTime.
        /// </summary>
        [JsonPropertyName("continuous_pickup")]
        public StopTime.StopTimeContinuousPickupType? ContinuousPickup { get; set; }

        [JsonPropertyName("continuous_drop_off")]
        public StopTime.StopTimeContinuousDropOffType? ContinuousDropOff { get; set; }

        public bool Equals(Route other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Only Id, AgencyId, ShortName, LongName, RouteType and Url take part, so routes that
            // differ only in Description, SortOrder or the continuous pickup and drop-off settings
            // compare equal; the static Equals lets either Url be null.
            return Id == other.Id && AgencyId == other.AgencyId && ShortName == other.ShortName && LongName == other.LongName && RouteType == other.RouteType && Equals(Url, other.Url);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact runtime type match means a derived Route instance never equals a base one.
            return obj.GetType() == GetType() && Equals((Route)obj);
        }

        public override int GetHashCode()
        {
            // Combines exactly the six fields that Equals checks, so equal routes hash alike;
            // changing one without the other breaks dictionary and set lookups.
            return HashCode.Combine(Id, AgencyId, ShortName, LongName, RouteType, Url);
        }

        public static bool operator ==(Route left, Route right) => Equals(left, right);
        public static bool operator !=(Route left, Route right) => !Equals(left, right);

        /// <summary>
        /// Numbers follow the GTFS route_type codes; 8 to 10 have no member.
        /// </summary>
        public enum RouteRouteType
        {
            TramOrStreetcarOrLightRail = 0,
            Subway = 1,
            Rail = 2,
            Bus = 3,
            Ferry = 4,
            CableTram = 5,
            AerialLiftOrSuspendedCableCar = 6,
            Funicular = 7,
            Trolleybus = 11,
            Monorail = 12
        }
    }
}
