/*
 * Models one row of a GTFS stop_times feed, bound to its snake_case JSON field names. Nested enums
 * hold the GTFS pickup, drop-off and timepoint codes. Equality is by value over trip id, departure
 * time, stop id and stop sequence. Arrival time is left out of both Equals and the hash, so two
 * rows that differ only in arrival time count as equal. The typed Equals, the object override and
 * both operators all end in the same four-field comparison.
 */
using System;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{TripId} - {StopSequence}", Name = "{StopId} {DepartureTime}")]
    public class StopTime : IEquatable<StopTime>
    {
        /// <summary>
        /// The Trip.Id expected in the StopTime [Required]
        /// </summary>
        [JsonPropertyName("trip_id")]
        public string TripId { get; set; }

        /// <summary>
        /// Arrival time. [Optional]
        /// </summary>
        [JsonPropertyName("arrival_time")]
        public string ArrivalTime { get; set; }

        /// <summary>
        /// Departure time. [Optional]
        /// </summary>
        [JsonPropertyName("departure_time")]
        public string DepartureTime { get; set; }

        /// <summary>
        /// The Stop.Id to match for Stop Time. [Optional]
        /// </summary>
        [JsonPropertyName("stop_id")]
        public string StopId { get; set; }

        /// <summary>
        /// Order of stops within trip [Required]
        /// </summary>
        [JsonPropertyName("stop_sequence")]
        public uint StopSequence { get; set; }

        /// <summary>
        /// Each member's integer is fixed explicitly, so a numeric code always maps to the same
        /// member, and reordering members changes nothing.
        /// </summary>
        public enum StopTimeContinuousDropOffType
        {
            Continuous = 0,
            None = 1,
            PhoneAgency = 2,
            CoordinateDriver = 3
        }

        public enum StopTimeContinuousPickupType
        {
            Continuous = 0,
            None = 1,
            PhoneAgency = 2,
            CoordinateDriver = 3
        }

        public enum StopTimeDropOffType
        {
            Scheduled = 0,
            None = 1,
            PhoneAgency = 2,
            CoordinateDriver = 3
        }

        public enum StopTimePickupType
        {
            Scheduled = 0,
            None = 1,
            PhoneAgency = 2,
            CoordinateDriver = 3
        }

        public enum StopTimeTimepoint
        {
            Approximate = 0,
            Exact = 1
        }

        /// <summary>
        /// Used by Distinct, Intersect and dictionary lookups, along with GetHashCode below.
        /// </summary>
        public bool Equals(StopTime other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // String == is an ordinal comparison, and two null ids compare equal, so rows with no
            // stop id can still match.
            return TripId == other.TripId &&
                   DepartureTime == other.DepartureTime &&
                   StopId == other.StopId &&
                   StopSequence == other.StopSequence;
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
            // An exact type check rather than "is": through this override, a StopTime never equals
            // an instance of a derived type. This keeps Equals symmetric with the derived
            // override.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((StopTime)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same four fields that Equals compares, so equal rows always hash alike.
            // Null strings are accepted.
            var hashCode = new HashCode();
            hashCode.Add(TripId);
            hashCode.Add(DepartureTime);
            hashCode.Add(StopId);
            hashCode.Add(StopSequence);
            return hashCode.ToHashCode();
        }

        public static bool operator ==(StopTime left, StopTime right)
        {
            // The static object.Equals returns true for two nulls and false for one null before it
            // calls the virtual override.
            return Equals(left, right);
        }

        public static bool operator !=(StopTime left, StopTime right)
        {
            return !Equals(left, right);
        }
    }
}
