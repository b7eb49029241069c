/*
 * Holds one exception row of a service calendar that adds or removes a single service id on a
 * given date, with value equality over all three fields.
 */
using System;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{ExceptionType.ToString()}", Name = "{ServiceId} - {Date}")]
    public class CalendarDate : IEquatable<CalendarDate>
    {
        /// <summary>
        /// Format pattern for a four-digit year, a hyphen, a two-digit month, a hyphen and a
        /// two-digit day.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd";

        [JsonPropertyName("service_id")]
        public string ServiceId { get; set; }

        [JsonPropertyName("date")]
        public DateTime Date { get; set; }

        [JsonPropertyName("exception_type")]
        public CalendarDateExceptionType ExceptionType { get; set; }

        public bool Equals(CalendarDate other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // DateTime equality compares ticks only, so two dates at the same instant match even
            // if one is marked UTC and the other local.
            return ServiceId == other.ServiceId && Date.Equals(other.Date) && ExceptionType == other.ExceptionType;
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

            return obj.GetType() == GetType() && Equals((CalendarDate)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ServiceId, Date, ExceptionType);
        }

        public static bool operator ==(CalendarDate left, CalendarDate right) => Equals(left, right);
        public static bool operator !=(CalendarDate left, CalendarDate right) => !Equals(left, right);

        /// <summary>
        /// Values follow the GTFS exception_type codes 1 and 2; a property that is never set holds
        /// 0, which matches neither member.
        /// </summary>
        public enum CalendarDateExceptionType
        {
            Added = 1,
            Removed = 2
        }
    }
}
