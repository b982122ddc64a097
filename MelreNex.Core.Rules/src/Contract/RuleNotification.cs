/*
 * Defines a notice about a rule and the list that holds such notices. The list matches notices on
 * the rule set name and the rule name together, both when removing and when replacing.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// A notice for the driver about a rule, e.g. a limit coming up in TimeTillEvent.
    /// </summary>
    public class RuleNotification
    {
        /// <summary>
        /// Every value is given here. The window ids and AdditionalInformation are get-only, so
        /// they can only be set at construction, while the type, the two names and TimeTillEvent
        /// can change later.
        /// </summary>
        public RuleNotification(RuleNotificationTypeEnum type, RuleCanonicalName ruleCanonicalName, RuleSetCanonicalName ruleSetCanonicalName, Guid drivingWindowId, Guid dutyPeriodWindowId, TimeSpan timeTillEvent, string additionalInformation)
        {
            Type = type;
            RuleCanonicalName = ruleCanonicalName;
            RuleSetCanonicalName = ruleSetCanonicalName;
            DrivingWindowId = drivingWindowId;
            DutyPeriodWindowId = dutyPeriodWindowId;
            TimeTillEvent = timeTillEvent;
            AdditionalInformation = additionalInformation;
        }

        public RuleNotificationTypeEnum Type { get; set; }
        public RuleCanonicalName RuleCanonicalName { get; set; }
        public RuleSetCanonicalName RuleSetCanonicalName { get; set; }
        public Guid DrivingWindowId { get; }
        public Guid DutyPeriodWindowId { get; }
        public TimeSpan TimeTillEvent { get; set; }
        public string AdditionalInformation { get; }
    }

    /// <summary>
    /// The current notices, at most one kept per rule of a rule set by AddOrReplace.
    /// </summary>
    public class RuleNotifications : List<RuleNotification>
    {
        /// <summary>
        /// Removes every notice that matches both names, whether there are none or several. A
        /// notice for the same rule under another rule set is kept.
        /// </summary>
        public void RemoveByRule(RuleSetCanonicalName ruleSetCanonicalName, RuleCanonicalName ruleCanonicalName)
        {
            RemoveAll(n => n.RuleSetCanonicalName == ruleSetCanonicalName && n.RuleCanonicalName == ruleCanonicalName);
        }

        public void AddOrReplace(RuleNotification ruleNotification)
        {
            // Removing first means a pair never gains a second notice through this method. The new
            // notice goes to the end of the list, so list order follows when each notice was last
            // replaced.
            RemoveByRule(ruleNotification.RuleSetCanonicalName, ruleNotification.RuleCanonicalName);
            Add(ruleNotification);
        }
    }
}
