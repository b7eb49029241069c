/*
 * Extends a stop-time row with two integer boarding values read from center_boarding and
 * south_boarding. It widens equality and hashing to cover them on top of the base's four fields.
 * Callers read either value as set when it is nonzero.
 */
using System;
using System.Text.Json.Serialization;

namespace MetraCommuter.Shared
{
    public class StopTimeMetra : StopTime, IEquatable<StopTimeMetra>
    {
        [JsonPropertyName("center_boarding")]
        public int CenterBoarding { get; set; }

        [JsonPropertyName("south_boarding")]
        public int SouthBoarding { get; set; }

        public bool Equals(StopTimeMetra other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // base.Equals(other) binds to the typed StopTime overload. The base's four fields are
            // compared first, then both boarding values.
            return base.Equals(other) && CenterBoarding == other.CenterBoarding && SouthBoarding == other.SouthBoarding;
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
            // The exact type check keeps a StopTimeMetra from equalling a plain StopTime that has
            // the same base fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((StopTimeMetra)obj);
        }

        public override int GetHashCode()
        {
            // Folds the base hash together with both boarding values, so objects that are equal
            // here also hash alike.
            return HashCode.Combine(base.GetHashCode(), CenterBoarding, SouthBoarding);
        }

        public static bool operator ==(StopTimeMetra left, StopTimeMetra right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(StopTimeMetra left, StopTimeMetra right)
        {
            return !Equals(left, right);
        }
    }
}
