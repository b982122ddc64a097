/*
 * Sync response carrying periods, entries and violations, with no ruleset-event list unlike
 * SyncRequest. A list stays null when its key is absent from the JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MelreNex.Core.US.Http.Responses;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Http.Responses
{
    public class SyncResponse : BaseSyncResponse
    {
        [JsonProperty("periods")]
        public List<LogbookPeriod> Periods { get; set; }

        [JsonProperty("entries")]
        public List<LogbookEntry> Entries { get; set; }
        [JsonProperty("violations")]
        public List<LogbookViolation> Violations { get; set; }
    }
}
