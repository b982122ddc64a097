using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// An event the engine itself adds to the stream; SystemEventType says which kind.
    /// </summary>
    public abstract class RuleExecutorSystemEvent : IRuleExecutorSystemEvent
    {
        public string Id { get; set; }
        public DateTime EventTimeStamp { get; set; }
        public LogbookEventTypeEnum EventType => LogbookEventTypeEnum.SystemEvent;
        public bool SyntheticEventBecauseOriginalWasRolledOutOfDutyPeriod { get; set; }
        public RuleExecutorSystemEventTypeEnum SystemEventType { get; set; }

        public virtual ILogbookEvent DeepCopy()
        {
            return (ILogbookEvent)MemberwiseClone();
        }
    }

    /// <summary>
    /// A step in a rule set's lifecycle: start monitoring, apply, expire or revert.
    /// </summary>
    public class RuleExecutorRuleSetSystemEvent : RuleExecutorSystemEvent
    {
        public RuleExecutorRuleSetSystemEvent()
        {
            SystemEventType = RuleExecutorSystemEventTypeEnum.RuleSetSystemEvent;
        }

        public DateTime CreatedTimeStamp { get; set; }
        public LogbookRuleSetSystemEventTypeEnum RuleSetEventType { get; set; }
        public RuleSetCanonicalName RuleSetCanonicalName { get; set; }
        public LogbookRuleSetUserSelectedParameters UserSelectedParameters { get; set; }

        public override ILogbookEvent DeepCopy()
        {
            var copy = (RuleExecutorRuleSetSystemEvent)base.DeepCopy();
            copy.UserSelectedParameters = UserSelectedParameters?.DeepCopy();
            return copy;
        }
    }

    /// <summary>
    /// A qualifying rest restarts the driving window at this time.
    /// </summary>
    public class RestartDrivingWindowSystemEvent : RuleExecutorSystemEvent
    {
        public RestartDrivingWindowSystemEvent()
        {
            SystemEventType = RuleExecutorSystemEventTypeEnum.DrivingWindowRestart;
        }

        public RuleCanonicalName RuleCanonicalName { get; set; }
    }

    /// <summary>
    /// The duty period window restarts at this time.
    /// </summary>
    public class RestartDutyPeriodWindowSystemEvent : RuleExecutorSystemEvent
    {
        public RestartDutyPeriodWindowSystemEvent()
        {
            SystemEventType = RuleExecutorSystemEventTypeEnum.DutyPeriodWindowRestart;
        }

        public RuleCanonicalName RuleCanonicalName { get; set; }
    }

    /// <summary>
    /// The system events kept in the executor state between runs.
    /// </summary>
    public class RuleExecutorSystemEvents : List<IRuleExecutorSystemEvent>
    {
        public RuleExecutorSystemEvents()
        {
        }

        public RuleExecutorSystemEvents(IEnumerable<IRuleExecutorSystemEvent> events) : base(events)
        {
        }

        public void RemoveEntriesBefore(DateTime dateTime)
        {
            RemoveAll(e => e.EventTimeStamp < dateTime);
        }

        /// <summary>
        /// Drops the later lifecycle events of one rule set, keeping the event with exceptId.
        /// </summary>
        public void RemoveRuleSetEventsAfter(DateTime dateTime, RuleSetCanonicalName ruleSetCanonicalName, string exceptId)
        {
            RemoveAll(e => e is RuleExecutorRuleSetSystemEvent rse && rse.EventTimeStamp > dateTime
                && rse.RuleSetCanonicalName == ruleSetCanonicalName && rse.Id != exceptId);
        }

        public RuleExecutorSystemEvents DeepCopy()
        {
            return new RuleExecutorSystemEvents(this.Select(e => (IRuleExecutorSystemEvent)e.DeepCopy()));
        }
    }
}
