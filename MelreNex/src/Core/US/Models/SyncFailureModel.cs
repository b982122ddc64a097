/*
 * Describes one sync failure read from JSON, with each property mapped to the camelCase key shown
 * on it.
 */
using Newtonsoft.Json;

namespace MelreNex.Core.US.Models
{
    public class SyncFailureModel
    {
        [JsonProperty("errorCode")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// The JSON key gid fills Id.
        /// </summary>
        [JsonProperty("gid")]
        public string Id { get; set; }

        [JsonProperty("debugMessage")]
        public string DebugMessage { get; set; }

        [JsonProperty("stackTrace")]
        public string StackTrace { get; set; }
    }
}
