/*
 * Holds one service calendar row read from JSON, whose snake_case names match the GTFS calendar
 * fields: a service id, one yes/no flag per weekday, and start and end dates kept as raw strings.
 * Equality and hashing are value-based over all ten properties, and the == and != operators go
 * through the same check, so two separately deserialized rows with identical data compare equal.
 */
using System;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{ServiceId}", Name = "{StartDate} - {EndDate}")]
    public class Calendar : IEquatable<Calendar>
    {
        [JsonPropertyName("service_id")]
        public string ServiceId { get; set; }

        [JsonPropertyName("monday")]
        public CalendarDayAvailable Monday { get; set; }

        [JsonPropertyName("tuesday")]
        public CalendarDayAvailable Tuesday { get; set; }

        [JsonPropertyName("wednesday")]
        public CalendarDayAvailable Wednesday { get; set; }

        [JsonPropertyName("thursday")]
        public CalendarDayAvailable Thursday { get; set; }

        [JsonPropertyName("friday")]
        public CalendarDayAvailable Friday { get; set; }

        [JsonPropertyName("saturday")]
        public CalendarDayAvailable Saturday { get; set; }

        [JsonPropertyName("sunday")]
        public CalendarDayAvailable Sunday { get; set; }
        [JsonPropertyName("start_date")]
        public string StartDate { get; set; }

        [JsonPropertyName("end_date")]
        public string EndDate { get; set; }

        public bool Equals(Calendar other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // String fields compare ordinally as text, so date strings that mean the same day but
            // are written differently count as different.
            return ServiceId == other.ServiceId && Monday == other.Monday && Tuesday == other.Tuesday && Wednesday == other.Wednesday && Thursday == other.Thursday && Friday == other.Friday && Saturday == other.Saturday && Sunday == other.Sunday && StartDate == other.StartDate && EndDate == other.EndDate;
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

            // Requires the exact runtime type, so an instance of a derived class never equals a
            // plain Calendar even with identical fields.
            return obj.GetType() == GetType() && Equals((Calendar)obj);
        }

        public override int GetHashCode()
        {
            // Adds the same ten values that Equals compares, so equal calendars get equal hashes;
            // HashCode is seeded per process, so the result must not be stored.
            HashCode hash = new ();
            hash.Add(ServiceId);
            hash.Add(Monday);
            hash.Add(Tuesday);
            hash.Add(Wednesday);
            hash.Add(Thursday);
            hash.Add(Friday);
            hash.Add(Saturday);
            hash.Add(Sunday);
            hash.Add(StartDate);
            hash.Add(EndDate);
            return hash.ToHashCode();
        }

        public static bool operator ==(Calendar left, Calendar right) => Equals(left, right);
        public static bool operator !=(Calendar left, Calendar right) => !Equals(left, right);

        public enum CalendarDayAvailable
        {
            No = 0,
            Yes = 1
        }
    }
}
