using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// A rule of a rule set broken at a time, in a driving window and duty period.
    /// </summary>
    public class RuleViolation
    {
        public RuleViolation(RuleSetCanonicalName ruleSetCanonicalName, RuleCanonicalName ruleCanonicalName, DateTime violationDateTime, Guid drivingWindowId, Guid dutyPeriodWindowId)
        {
            RuleSetCanonicalName = ruleSetCanonicalName;
            RuleCanonicalName = ruleCanonicalName;
            ViolationDateTime = violationDateTime;
            DrivingWindowId = drivingWindowId;
            DutyPeriodWindowId = dutyPeriodWindowId;
        }

        public RuleSetCanonicalName RuleSetCanonicalName { get; }
        public RuleCanonicalName RuleCanonicalName { get; }
        public DateTime ViolationDateTime { get; }
        public Guid DrivingWindowId { get; }
        public Guid DutyPeriodWindowId { get; }
    }

    public class RuleViolations : List<RuleViolation>
    {
        /// <summary>
        /// A rule of a rule set broken at the same time is recorded once.
        /// </summary>
        public void AddIfNotExists(RuleViolation ruleViolation)
        {
            if (!this.Any(v => v.RuleSetCanonicalName == ruleViolation.RuleSetCanonicalName
                && v.RuleCanonicalName == ruleViolation.RuleCanonicalName
                && v.ViolationDateTime == ruleViolation.ViolationDateTime))
            {
                Add(ruleViolation);
            }
        }
    }
}
