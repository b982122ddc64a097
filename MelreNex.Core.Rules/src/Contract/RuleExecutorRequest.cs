using System;
using System.Collections.Generic;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// What to evaluate: the duty-status and rule set events up to EndTimeForRequest, and the
    /// rule set configurations they name.
    /// </summary>
    public class RuleExecutorRequest
    {
        public DateTime EndTimeForRequest { get; set; }
        public List<LogbookEntryEvent> OrderedEvents { get; set; } = new List<LogbookEntryEvent>();
        public List<ExecutorRuleSetUserEvent> OrderedRuleSetUserEvents { get; set; } = new List<ExecutorRuleSetUserEvent>();
        public List<RuleSetConfiguration> RuleSetConfigurations { get; set; } = new List<RuleSetConfiguration>();
    }
}
