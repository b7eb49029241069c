using MetraCommuter.Shared.Reader;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.DAL
{
    /// <summary>
    /// Reads the trips feed.
    /// </summary>
    public class Trip
    {
        private readonly IReader _reader;

        public Trip(IReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// The trips of the route in the direction whose service is one of the given ids.
        /// </summary>
        public async Task<IEnumerable<Shared.Trip>> GetByServiceRoute(List<string> serviceIds, string routeId, Shared.Trip.TripDirection direction)
        {
            List<Shared.Trip> trips = await _reader.GetInstanceAsync<List<Shared.Trip>>().ConfigureAwait(false);
            return trips.Where(trip => trip.RouteId == routeId && trip.Direction == direction && serviceIds.Contains(trip.ServiceId));
        }
    }
}
