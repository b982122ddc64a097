/*
 * Outcome of one web service call: a new instance reads as not succeeded, with a null error code
 * and an empty message. Every property carries the repository Ignore attribute.
 */
using MelreNex.US.Repository.Attributes;

namespace MelreNex.US.Http
{
    public class WebServiceResultModel : IWebServiceResultModel
    {
        public WebServiceResultModel()
        {
            WebServiceErrorCode = null;
            WebServiceErrorMessage = string.Empty;
        }

        [Ignore]
        public bool Success { get; set; }

        [Ignore]
        public string WebServiceErrorMessage { get; set; }

        [Ignore]
        public int? WebServiceErrorCode { get; set; }

        [Ignore]
        public WebServiceResultStatus WebServiceResultStatus { get; set; }
    }
}
