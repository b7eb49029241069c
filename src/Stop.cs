/*
 * Holds one GTFS stop row read from JSON, including coordinates, fare zone, parent station and
 * accessibility, with value equality and hashing over all fourteen properties and null-safe == and
 * != operators that use the same check.
 */
using System;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace MetraCommuter.Shared
{
    [DebuggerDisplay("{Id}", Name = "{Name}")]
    public class Stop : IEquatable<Stop>
    {
        [JsonPropertyName("stop_id")]
        public string Id { get; set; }

        [JsonPropertyName("stop_code")]
        public string Code { get; set; }

        [JsonPropertyName("stop_name")]
        public string Name { get; set; }

        [JsonPropertyName("stop_desc")]
        public string Description { get; set; }

        /// <summary>
        /// decimal keeps the coordinate exactly as written; its equality ignores trailing zeros, so
        /// 41.88 and 41.880 compare equal and hash alike.
        /// </summary>
        [JsonPropertyName("stop_lat")]
        public decimal Latitude { get; set; }

        [JsonPropertyName("stop_lon")]
        public decimal Longitude { get; set; }

        [JsonPropertyName("zone_id")]
        public int ZoneId { get; set; }

        [JsonPropertyName("stop_url")]
        public Uri Url { get; set; }

        /// <summary>
        /// Nullable so that an absent location_type stays null, which Equals treats as different
        /// from an explicit StopOrPlatform (0).
        /// </summary>
        [JsonPropertyName("location_type")]
        public StopLocationType? LocationType { get; set; }

        [JsonPropertyName("parent_station")]
        public string ParentStation { get; set; }

        [JsonPropertyName("stop_timezone")]
        public string Timezone { get; set; }
        
        [JsonPropertyName("wheelchair_boarding")]
        public StopWheelchairBoarding? WheelchairBoarding { get; set; }

        [JsonPropertyName("level_id")]
        public string LevelId { get; set; }

        [JsonPropertyName("platform_code")]
        public string PlatformCode { get; set; }

        public bool Equals(Stop other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Every property must match; Url goes through the static Equals, so two null Urls
            // match, and string fields compare ordinally and case-sensitively.
            return Id == other.Id && Code == other.Code && Name == other.Name && Description == other.Description && Latitude == other.Latitude && Longitude == other.Longitude && ZoneId == other.ZoneId && Equals(Url, other.Url) && LocationType == other.LocationType && ParentStation == other.ParentStation && Timezone == other.Timezone && WheelchairBoarding == other.WheelchairBoarding && LevelId == other.LevelId && PlatformCode == other.PlatformCode;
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

            return obj.GetType() == GetType() && Equals((Stop)obj);
        }

        public override int GetHashCode()
        {
            // Adds the same fourteen values that Equals compares, so equal stops share a hash, and
            // null members add as zero; HashCode is seeded per process, so stored hashes do not
            // match across runs.
            HashCode hash = new ();
            hash.Add(Id);
            hash.Add(Code);
            hash.Add(Name);
            hash.Add(Description);
            hash.Add(Latitude);
            hash.Add(Longitude);
            hash.Add(ZoneId);
            hash.Add(Url);
            hash.Add(LocationType);
            hash.Add(ParentStation);
            hash.Add(Timezone);
            hash.Add(WheelchairBoarding);
            hash.Add(LevelId);
            hash.Add(PlatformCode);
            return hash.ToHashCode();
        }

        /// <summary>
        /// object.Equals checks for the same reference and for null first, so two null stops are
        /// equal and null never equals a stop.
        /// </summary>
        public static bool operator ==(Stop left, Stop right) => Equals(left, right);
        public static bool operator !=(Stop left, Stop right) => !Equals(left, right);

        public enum StopLocationType
        {
            StopOrPlatform = 0,
            Station = 1,
            EntranceOrExit = 2,
            GenericNode = 3,
            BoardingArea = 4
        }

        /// <summary>
        /// Values are the GTFS wheelchair_boarding codes; None (2) means boarding is not possible,
        /// which differs from a missing value that stays null.
        /// </summary>
        public enum StopWheelchairBoarding
        {
            Unknown = 0,
            Some = 1,
            None = 2
        }
    }
}
