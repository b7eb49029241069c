/*
 * Builds the location of one feed file from a folder prefix, a feed name and a suffix. It passes
 * that location to the GTFS client, which fetches either the raw text or a deserialized object.
 * The three concrete readers differ only in the suffix they give the shared base: ".txt", none, or
 * ".json", all under "payload/".
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.Reader
{
    public abstract class BaseReader
    {
        internal GTFSClient GTFSClient;

        internal string FeedName;

        internal string PathPrefix;

        internal string PathSuffix;

        internal BaseReader(GTFSClient gtfsClient, string feedName, string pathPrefix, string pathSuffix)
        {
            GTFSClient = gtfsClient;
            FeedName = feedName;
            PathPrefix = pathPrefix;
            PathSuffix = pathSuffix;
        }

        /// <summary>
        /// Virtual so a subclass can point at another location. Both fetch methods call it on every
        /// request.
        /// </summary>
        internal virtual string InputPath()
        {
            // For feed "calendar" with prefix "payload/" and suffix ".json", this gives
            // "payload/calendar.json". No extra separator is added because the prefix already ends
            // in one.
            return Path.Combine(PathPrefix, FeedName + PathSuffix);
        }

        public virtual async Task<T> GetInstanceAsync<T>()
        {
            return await GTFSClient.GetInstanceAsync<T>(InputPath()).ConfigureAwait(false);
        }

        public virtual async Task<string> GetAsync()
        {
            return await GTFSClient.GetAsync(InputPath()).ConfigureAwait(false);
        }
    }

    public class WebRaw : BaseReader, IReader
    {
        public WebRaw(GTFSClient gtfsClient, string feedName) : base(gtfsClient, feedName, "payload/", ".txt")
        {
        }
    }

    public class WebRealtime : BaseReader, IReader
    {
        public WebRealtime(GTFSClient gtfsClient, string feedName) : base(gtfsClient, feedName, "payload/", "")
        {
        }
    }

    public class WebStatic : BaseReader, IReader
    {
        public WebStatic(GTFSClient gtfsClient, string feedName) : base(gtfsClient, feedName, "payload/", ".json")
        {
        }
    }
}
