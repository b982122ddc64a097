using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace MelreNex.US.WebService
{
    /// <summary>
    /// Sends requests over HttpClient. The company's services also get the platform and version
    /// headers and the device's authorisation.
    /// </summary>
    public class WebServiceRequestManager : IWebServiceRequestManager
    {
        public HttpClient CreateGarrotoHttpClient(Dictionary<string, string> extraHeaders, int timeout, string authInfo, string appVersion)
        {
            var client = CreateGeneralHttpClient(extraHeaders, timeout);
            client.DefaultRequestHeaders.TryAddWithoutValidation(SharedConstants.PlatformHeaderTag, SharedConstants.AndroidPlatformTag);
            client.DefaultRequestHeaders.TryAddWithoutValidation(SharedConstants.VersionNumberHeaderTag, appVersion);
#if DEBUG
            client.DefaultRequestHeaders.TryAddWithoutValidation(SharedConstants.BuildType, SharedConstants.DebugType);
#endif
            if (!string.IsNullOrEmpty(authInfo))
            {
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", authInfo);
            }
            return client;
        }

        public HttpClient CreateGeneralHttpClient(Dictionary<string, string> extraHeaders = null, int timeout = 60000)
        {
            var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(timeout) };
            if (extraHeaders != null)
            {
                foreach (var header in extraHeaders)
                {
                    client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return client;
        }

        public Task<HttpResponseMessage> ExecuteGarrotoAPIRequestAsync(string url, string method, string jsonString, Dictionary<string, string> extraHeaders, int timeout, string authInfo, string appVersion)
        {
            return CompleteResponseAsync(CreateGarrotoHttpClient(extraHeaders, timeout, authInfo, appVersion), method, url, jsonString);
        }

        public Task<HttpResponseMessage> ExecuteGeneralAPIRequestAsync(string url, string method, string jsonString = "", Dictionary<string, string> extraHeaders = null)
        {
            return CompleteResponseAsync(CreateGeneralHttpClient(extraHeaders), method, url, jsonString);
        }

        /// <summary>
        /// A non-empty body goes as JSON. The client is disposed once the response has been read.
        /// </summary>
        public async Task<HttpResponseMessage> CompleteResponseAsync(HttpClient client, string method, string url, string jsonString)
        {
            using (client)
            {
                var request = new HttpRequestMessage(new HttpMethod(method), url);
                if (!string.IsNullOrEmpty(jsonString))
                {
                    request.Content = new StringContent(jsonString, Encoding.UTF8, "application/json");
                }
                return await client.SendAsync(request);
            }
        }
    }
}
