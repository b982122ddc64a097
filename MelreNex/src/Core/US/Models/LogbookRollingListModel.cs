/*
 * Groups logbook entries, violations and ruleset user events into one JSON object, with each list
 * mapped to the camelCase key set on its property.
 */
using System.Collections.Generic;
using MelreNex.Core.US.Interpreter;
using MelreNex.US.Logbook;
using Newtonsoft.Json;

namespace MelreNex.Core.US.Models
{
    public class LogbookRollingListModel
    {
        /// <summary>
        /// Starts all three lists empty rather than null, so a new instance can be appended to at
        /// once, and a key missing from parsed JSON leaves its empty list in place.
        /// </summary>
        public LogbookRollingListModel()
        {
            Entries = new List<LogbookEntry>();

            Violations = new List<LogbookViolation>();

            RulesetUserEvents = new List<LogbookRulesetUserEvent>();
        }

        [JsonProperty("logbookEntries")]
        public List<LogbookEntry> Entries { get; set; }

        [JsonProperty("logbookViolations")]
        public List<LogbookViolation> Violations { get; set; }

        [JsonProperty("logbookRuleSetEvents")]
        public List<LogbookRulesetUserEvent> RulesetUserEvents { get; set; }
    }
}
