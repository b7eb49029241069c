using MetraCommuter.Shared.Reader;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.DAL
{
    /// <summary>
    /// Reads the realtime trip updates, a JSON array of feed entities.
    /// </summary>
    public class TripUpdate
    {
        private readonly IReader _reader;

        public TripUpdate(IReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// The entities whose trip update is for the route.
        /// </summary>
        public async Task<IEnumerable<FeedEntity>> GetByRoute(string routeId)
        {
            List<FeedEntity> feedEntities = await _reader.GetInstanceAsync<List<FeedEntity>>().ConfigureAwait(false);
            return feedEntities.Where(feedEntity => feedEntity.TripUpdate?.Trip?.RouteId == routeId);
        }
    }
}
