/*
 * Hands back the stops feed as the reader deserializes it, unfiltered; each call goes to the
 * reader again rather than keeping a copy here.
 */
using MetraCommuter.Shared.Reader;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.DAL
{
    /// <summary>
    /// Reads the stops feed.
    /// </summary>
    public class Stop
    {
        private readonly IReader _reader;

        public Stop(IReader reader)
        {
            _reader = reader;
        }

        public async Task<List<Shared.Stop>> GetAsync()
        {
            return await _reader.GetInstanceAsync<List<Shared.Stop>>().ConfigureAwait(false);
        }
    }
}
