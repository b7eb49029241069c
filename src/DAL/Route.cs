/*
 * Hands back the routes feed as the reader deserializes it, a list of route records with no
 * filtering; each call asks the reader again.
 */
using MetraCommuter.Shared.Reader;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.DAL
{
    /// <summary>
    /// Reads the routes feed.
    /// </summary>
    public class Route
    {
        private readonly IReader _reader;

        public Route(IReader reader)
        {
            _reader = reader;
        }

        public async Task<List<Shared.Route>> GetAsync()
        {
            return await _reader.GetInstanceAsync<List<Shared.Route>>().ConfigureAwait(false);
        }
    }
}
