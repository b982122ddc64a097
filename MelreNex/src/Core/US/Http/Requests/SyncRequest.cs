/*
 * Bundles logbook periods, entries, violations and ruleset user events into one JSON sync body.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using MelreNex.Core.US.Interpreter;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;


namespace MelreNex.Core.US.Http.Requests
{
   public class SyncRequest : BaseRequest
    {
        [JsonProperty("periods")]
        public List<LogbookPeriod> Periods { get; set; }
        [JsonProperty("entries")]
        public List<LogbookEntry> Entries { get; set; }
        [JsonProperty("violations")]
        public List<LogbookViolation> Violations { get; set; }
        /// <summary>
        /// The C# name RulesetUserEvents is sent under the key "ruleSetEvents".
        /// </summary>
        [JsonProperty("ruleSetEvents")]
        public List<LogbookRulesetUserEvent> RulesetUserEvents { get; set; }

        /// <summary>
        /// Every list starts empty, so callers can add items without null checks, and an unfilled
        /// request serializes empty arrays rather than nulls.
        /// </summary>
        public SyncRequest()
        {
            Entries = new List<LogbookEntry>();

            Periods = new List<LogbookPeriod>();

            Violations = new List<LogbookViolation>();

            RulesetUserEvents = new List<LogbookRulesetUserEvent>();
        }
    }
}
