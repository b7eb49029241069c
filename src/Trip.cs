/*
 * Models one row of a GTFS trips feed: route, service calendar, trip id, short name and an
 * optional direction, mapped from snake_case JSON names. Equality compares all five fields and
 * hashes the same set. Two trips deserialized from identical rows therefore compare equal and
 * collapse in sets. TripDirection is also used outside this type, both as the saved direction in
 * user settings and as the schedule's trip filter.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.Json.Serialization;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{Id}", Name = "{RouteId} - {Direction.ToString()}")]
    public class Trip : IEquatable<Trip>
    {
        /// <summary>
        /// The Route.Id expected in the Trip [Required]
        /// </summary>
        [JsonPropertyName("route_id")]
        public string RouteId { get; set; }

        /// <summary>
        /// The Service ID from Calendar.ServiceId [Required]
        /// </summary>
        [JsonPropertyName("service_id")]
        public string ServiceId { get; set; }

        /// <summary>
        /// Unique interval identifier [Required]
        /// </summary>
        [JsonPropertyName("trip_id")]
        public string Id { get; set; }

        /// <summary>
        /// User facing trip short name [Optional]
        /// </summary>
        [JsonPropertyName("trip_short_name")]
        public string ShortName { get; set; }

        /// <summary>
        /// Direction of trip [Optional]
        /// </summary>
        [JsonPropertyName("direction_id")]
        public TripDirection? Direction { get; set; }

        /// <summary>
        /// The values are pinned explicitly so that integer codes map to fixed members.
        /// </summary>
        public enum TripBikesAllowed
        {
            Unknown = 0,
            Some = 1,
            None = 2
        }

        /// <summary>
        /// Pinned to 0 and 1 so that a numeric direction_id maps straight onto a member. When
        /// direction_id is absent, Direction stays null.
        /// </summary>
        public enum TripDirection
        {
            Outbound = 0,
            Inbound = 1
        }

        public enum TripWheelchairAccessible
        {
            Unknown = 0,
            Some = 1,
            None = 2
        }

        public bool Equals(Trip other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Direction is a nullable enum. Two trips that both lack a direction compare equal,
            // but null against Outbound does not.
            return RouteId == other.RouteId &&
                   ServiceId == other.ServiceId &&
                   Id == other.Id &&
                   ShortName == other.ShortName &&
                   Direction == other.Direction;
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
            // With the exact type check, an object of another type never equals a Trip through
            // this override, even if it carries the same fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((Trip)obj);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(RouteId);
            hashCode.Add(ServiceId);
            hashCode.Add(Id);
            hashCode.Add(ShortName);
            // Adding the nullable Direction hashes null the same way each time, which matches the
            // Equals rule above.
            hashCode.Add(Direction);
            return hashCode.ToHashCode();
        }

        public static bool operator ==(Trip left, Trip right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Trip left, Trip right)
        {
            return !Equals(left, right);
        }
    }
}
