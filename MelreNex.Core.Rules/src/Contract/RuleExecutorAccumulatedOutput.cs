using System;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// Violations and notifications gathered over a run, and the earliest time it reprocessed from.
    /// </summary>
    public class RuleExecutorAccumulatedOutput
    {
        public RuleViolations RuleViolations { get; } = new RuleViolations();
        public RuleNotifications RuleNotifications { get; } = new RuleNotifications();
        public DateTime? ReprocessTriggeredFrom { get; set; }
    }
}
