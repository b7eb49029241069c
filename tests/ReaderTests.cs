/*
 * Checks the readers against the feed files the test handler serves: WebStatic turns a named feed
 * into objects, WebRaw returns its body as text, and a name without a file ends in an exception.
 */
using MetraCommuter.Shared.Reader;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace MetraCommuter.Shared.Tests
{
    public class ReaderTests
    {
        private readonly GTFSClient _gtfsClient = StubFeedHandler.NewClient();

        [Fact]
        public async Task ReadersFetchFeedsByName()
        {
            List<Route> routes = await new WebStatic(_gtfsClient, "routes").GetInstanceAsync<List<Route>>();
            string crowding = await new WebRaw(_gtfsClient, "crowding").GetAsync();

            Assert.Equal(new[] { "UP-NW", "MD-W" }, routes.ConvertAll(route => route.Id));
            Assert.StartsWith("UP-NW,2,620,100", crowding);
        }

        [Fact]
        public async Task RealtimeFeedReadsTheTimestampAndAlertCodes()
        {
            List<FeedEntity> feedEntities = await new WebStatic(_gtfsClient, "tripUpdates").GetInstanceAsync<List<FeedEntity>>();

            // The realtime timestamp's Low field is read as the text the feed holds, not converted
            // to a number.
            Assert.Equal("2026-12-14T12:21:30.000Z", feedEntities[0].TripUpdate.Timestamp.Low);
            Assert.Equal(Alert.AlertCause.Weather, feedEntities[3].Alert.Cause);
            Assert.Equal(Alert.AlertEffect.NoService, feedEntities[3].Alert.Effect);
        }

        [Fact]
        public async Task MissingFeedThrows()
        {
            // The handler answers 404 for a name with no file, which the reader surfaces as
            // HttpRequestException.
            await Assert.ThrowsAsync<HttpRequestException>(() => new WebStatic(_gtfsClient, "missing").GetInstanceAsync<List<Route>>());
        }
    }
}
