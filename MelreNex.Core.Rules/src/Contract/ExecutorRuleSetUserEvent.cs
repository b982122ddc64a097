/*
 * Carries a driver's rule set selection or deselection in the logbook event stream, and copies
 * itself so that changing a copy's parameter list leaves the original's untouched.
 */
using System;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// The driver selects or deselects a rule set at a time, with the parameter values chosen.
    /// </summary>
    public class ExecutorRuleSetUserEvent : ILogbookEvent
    {
        public string Id { get; set; }
        public DateTime EventTimeStamp { get; set; }
        public LogbookEventTypeEnum EventType => LogbookEventTypeEnum.RuleSetUser;
        public bool SyntheticEventBecauseOriginalWasRolledOutOfDutyPeriod { get; set; }
        public LogbookRuleSetUserEventTypeEnum RuleSetUserEventType { get; set; }
        public RuleSetCanonicalName RuleSetCanonicalName { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new event has no parameters rather than null. It can still
        /// be set to null, and DeepCopy then carries null over.
        /// </summary>
        public LogbookRuleSetUserSelectedParameters UserSelectedParameters { get; set; } = new LogbookRuleSetUserSelectedParameters();

        public ILogbookEvent DeepCopy()
        {
            // MemberwiseClone copies each property as it stands, so the parameter list would be
            // shared between the two events; the next line swaps in a copied list.
            var copy = (ExecutorRuleSetUserEvent)MemberwiseClone();
            copy.UserSelectedParameters = UserSelectedParameters?.DeepCopy();
            return copy;
        }
    }
}
