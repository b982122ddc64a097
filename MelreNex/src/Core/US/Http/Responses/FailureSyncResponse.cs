/*
 * Sync response that lists, for each kind, the periods, entries, violations and ruleset events
 * reported as failed, as SyncFailureModel items. The lists are not initialized, so a key absent
 * from the JSON leaves its list null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Http.Responses
{
    public class FailureSyncResponse : BaseSyncResponse
    {
        [JsonProperty("failedPeriods")]
        public List<SyncFailureModel> FailedPeriods { get; set; }

        [JsonProperty("failedEntries")]
        public List<SyncFailureModel> FailedEntries { get; set; }

        [JsonProperty("failedViolations")]
        public List<SyncFailureModel> FailedViolations { get; set; }

        [JsonProperty("failedRuleSetEvents")]
        public List<SyncFailureModel> FailedRulesetUserEvents { get; set; }
    }
}
