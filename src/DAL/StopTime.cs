using MetraCommuter.Shared.Reader;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.DAL
{
    /// <summary>
    /// Reads one route's stop times feed.
    /// </summary>
    public class StopTime
    {
        private readonly IReader _reader;

        public StopTime(IReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// The stop times of the given trips.
        /// </summary>
        public async Task<IEnumerable<StopTimeMetra>> GetByTrip(List<string> tripIds)
        {
            List<StopTimeMetra> stopTimes = await _reader.GetInstanceAsync<List<StopTimeMetra>>().ConfigureAwait(false);
            return stopTimes.Where(stopTime => tripIds.Contains(stopTime.TripId));
        }
    }
}
