/*
 * Declares HTTP helpers: HttpClient factories and request methods, a Garroto variant that requires
 * auth, version and timeout values, and a general variant with defaults.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace MelreNex.US.WebService
{
   public interface IWebServiceRequestManager
    {
        HttpClient CreateGarrotoHttpClient (Dictionary<string, string> extraHeaders, int timeout, string authInfo, string appVersion);
        /// <summary>
        /// timeout defaults to 60000 here, while the Garroto factory must be given one explicitly.
        /// </summary>
        HttpClient CreateGeneralHttpClient(Dictionary<string, string> extraHeaders = null, int timeout = 60000);
        Task<HttpResponseMessage> ExecuteGarrotoAPIRequestAsync (string url, string method, string jsonString, Dictionary<string, string> extraHeaders, int timeout, string authInfo, string appVersion);
        Task<HttpResponseMessage> ExecuteGeneralAPIRequestAsync(string url, string method, string jsonString = "", Dictionary<string, string> extraHeaders = null);
        Task<HttpResponseMessage> CompleteResponseAsync (HttpClient client, string method, string url, string jsonString);
    }
}
