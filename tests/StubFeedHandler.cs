using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MetraCommuter.Shared.Tests
{
    /// <summary>
    /// Answers each request from the stubs/payload file at its path, as the web host serves that
    /// folder, and 404 where there is none.
    /// </summary>
    public class StubFeedHandler : HttpMessageHandler
    {
        public static GTFSClient NewClient()
        {
            return new GTFSClient(new HttpClient(new StubFeedHandler()) { BaseAddress = new Uri("http://localhost/") });
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string path = Path.Combine(AppContext.BaseDirectory, request.RequestUri.AbsolutePath.TrimStart('/'));
            HttpResponseMessage response = File.Exists(path)
                ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(File.ReadAllText(path)) }
                : new HttpResponseMessage(HttpStatusCode.NotFound);
            return Task.FromResult(response);
        }
    }
}
