/*
 * Messenger messages that carry the LogbookCounter values and RuleNotification lists of a rules
 * run. RuleStateUpdatedMessage holds the wider rule state, adding EquivalenceAfterFirstValidBreak
 * and the new-period and new-window flags. CountersHaveBeenUpdatedMessage holds the smaller set
 * shown to the driver, and receivers can read it through its read-only interface.
 */
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers.Messages
{
    /// <summary>
    /// The counters shown to the driver after a rules run, with the run's notifications.
    /// </summary>
    public interface ICountersHaveBeenUpdatedMessage
    {
        LogbookCounter DrivingWindow { get; }
        LogbookCounter DrivingTime { get; }
        LogbookCounter DrivingWithoutRestWindowCounterKey { get; }
        LogbookCounter DutyPeriodDurationLeft { get; }
        LogbookCounter DurationAfterLastValidRest { get; }
        LogbookCounter RestDuration { get; }
        IEnumerable<RuleNotification> Notifications { get; }
    }

    /// <summary>
    /// The settable properties satisfy the interface's getters, so a sender fills them after
    /// construction and receivers read them through ICountersHaveBeenUpdatedMessage without
    /// setters.
    /// </summary>
    public class CountersHaveBeenUpdatedMessage : MvxMessage, ICountersHaveBeenUpdatedMessage
    {
        public CountersHaveBeenUpdatedMessage(object sender) : base(sender)
        {
        }

        public LogbookCounter DrivingWindow { get; set; }
        public LogbookCounter DrivingTime { get; set; }
        public LogbookCounter DrivingWithoutRestWindowCounterKey { get; set; }
        public LogbookCounter DutyPeriodDurationLeft { get; set; }
        public LogbookCounter DurationAfterLastValidRest { get; set; }
        public LogbookCounter RestDuration { get; set; }
        public IEnumerable<RuleNotification> Notifications { get; set; }
    }

    /// <summary>
    /// The rule state after a run, as LogbookRuleInterpreter.InterpretToRuleSetMessage reads it.
    /// </summary>
    public class RuleStateUpdatedMessage : MvxMessage
    {
        /// <summary>
        /// Unlike the counters message, it has no read-only interface, and its Notifications is a
        /// List rather than an IEnumerable.
        /// </summary>
        public RuleStateUpdatedMessage(object sender) : base(sender)
        {
        }

        public LogbookCounter DrivingWindowLeft { get; set; }
        public LogbookCounter DutyPeriodTimeLeft { get; set; }
        public LogbookCounter DurationAfterLastValidRest { get; set; }
        public LogbookCounter DrivingWithoutRestWindowCounterKey { get; set; }
        public LogbookCounter DrivingTimeLeft { get; set; }
        public LogbookCounter RestDuration { get; set; }
        public LogbookCounter EquivalenceAfterFirstValidBreak { get; set; }
        public List<RuleNotification> Notifications { get; set; }
        public bool IsNewDutyPeriod { get; set; }
        public bool IsNewWindow { get; set; }
    }
}
