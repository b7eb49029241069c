/*
 * Wraps an injected HttpClient to fetch text or JSON-deserialized objects, writing the request URI
 * and exception to the console before rethrowing any failure.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace MetraCommuter.Shared
{
    public class GTFSClient
    {
        private readonly HttpClient _httpClient;

        public GTFSClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
            // This changes the default headers of the passed-in client itself, so every caller
            // sharing that client sends gzip, and each new GTFSClient built on the same client
            // adds the value again.
            _httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
        }

        public async Task<T> GetInstanceAsync<T>(string requestUri)
        {
            try
            {
                return await _httpClient.GetFromJsonAsync<T>(requestUri).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Console.WriteLine(requestUri);
                Console.WriteLine(e);
                throw;
            }
        }

        public async Task<string> GetAsync(string requestUri)
        {
            try
            {
                return await _httpClient.GetStringAsync(requestUri).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Console.WriteLine(requestUri);
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
