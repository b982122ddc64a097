/*
 * Holds the configuration and counter for the driving-window limit: the limit plus its extension,
 * the event types that open a window, and the event types whose time counts toward it. The
 * constructor sets defaults and LoadParameters replaces them from rule-set parameters and the
 * global violation allowance. Both end by calling SetupCounters, so the counter's limits always
 * follow the current values. The handlers ask ShouldStartNewWindow and ShouldIncrement on each
 * event, and a restart time is kept in WhenLastRestarted until the next reset.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Extensions;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit
{
    public class DrivingWindowLimitRuleRuntime : RuleRuntime, IDrivingWindowLimitRuleRuntime
    {
        public override RuleCanonicalName RuleCanonicalName { get { return RuleCanonicalNameRegistry.DrivingWindowLimit; } }
        public override ushort Priority { get { return 5; } }
        public override RuleTypeEnum RuleType { get { return RuleTypeEnum.WindowLimit; } }

        public TimeSpan Limit { get; private set; }
        public TimeSpan LimitExtension { get; private set; }
        private HashSet<LogbookEntryEventType> ApplicableStates { get; set; }
        public TimeSpan ViolationAllowance { get; private set; }
        /// <summary>
        /// Fixed at 30 minutes and not read from parameters; the notification handler compares the
        /// counter's remaining time against it.
        /// </summary>
        public TimeSpan ApproachingLimitNotificationThreshold { get { return TimeSpan.FromMinutes(30); } }
        private HashSet<LogbookEntryEventType> StartStates { get; set; }

        public DrivingWindowLimitRuleRuntime()
        {
            Limit = TimeSpan.FromHours(14);
            LimitExtension = TimeSpan.Zero;
            // All four duty states count once the window is open, so rest time inside the window
            // still uses it up.
            ApplicableStates = new HashSet<LogbookEntryEventType> { LogbookEntryEventType.OffDuty, LogbookEntryEventType.SleeperBerth, LogbookEntryEventType.Drive, LogbookEntryEventType.OnDuty };
            // By default only Drive and OnDuty can open a window; rest events never start one.
            StartStates = new HashSet<LogbookEntryEventType> { LogbookEntryEventType.Drive, LogbookEntryEventType.OnDuty };
            ViolationAllowance = TimeSpan.FromMinutes(0);
            SetupCounters();
        }

        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);
            // A missing "Limit" parameter falls back to TimeSpan.Zero, not to the 14-hour
            // constructor default.
            Limit = _ruleSetParameterReader.GetParameterValueIfExists("Limit", Parameters, UserSelectedParameters, new ConvertFromStringToValueTypeDelegate<TimeSpan>(StringExtensions.AsCustomTimeSpan), TimeSpan.Zero);
            LimitExtension = _ruleSetParameterReader.GetParameterValueIfExists("LimitExtension", Parameters, UserSelectedParameters, new ConvertFromStringToValueTypeDelegate<TimeSpan>(StringExtensions.AsCustomTimeSpan), TimeSpan.Zero);
            // When the parameter is absent, the string "Unknown" is parsed instead, so the
            // constructor's default set is replaced either way.
            var stringApplicableStates = _ruleSetParameterReader.GetParameterValueIfExists("ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            ApplicableStates = new HashSet<LogbookEntryEventType>(stringApplicableStates.SplitLogbookEntryEventTypes());
            var stringStartStates = _ruleSetParameterReader.GetParameterValueIfExists("StartStates", Parameters, UserSelectedParameters, "Unknown");
            StartStates = new HashSet<LogbookEntryEventType>(stringStartStates.SplitLogbookEntryEventTypes());
            // The allowance comes from the global runtime and is shared by the whole rule set
            // rather than set per rule.
            ViolationAllowance = globalRuntime.ViolationAllowance;
            SetupCounters();
        }

        private void SetupCounters()
        {
            // The counter limit is the sum of both values, for example 14 h + 2 h extension gives
            // 16 h.
            _counter.UpdateCounterLimits(Limit + LimitExtension, ViolationAllowance, null);
        }

        public bool ShouldStartNewWindow(LogbookEntryEvent latestEntry)
        {
            return StartStates.Contains(latestEntry.EntryEventType);
        }

        public bool ShouldIncrement(LogbookEntryEvent latestEntry)
        {
            // Both conditions are needed: an unstarted counter never increments, even for an
            // applicable event type.
            return Counter.IsStarted && ApplicableStates.Contains(latestEntry.EntryEventType);
        }

        public DateTime? WhenLastRestarted { get; set; }
        /// <summary>
        /// The order matters because ResetCounter clears WhenLastRestarted; setting the time before
        /// the reset would lose it.
        /// </summary>
        public void RestartAfterApplicableRest(DateTime restartDateTime)
        {
            ResetCounter();
            WhenLastRestarted = restartDateTime;
        }

        /// <summary>
        /// Overridden so that every reset, including one that does not go through
        /// RestartAfterApplicableRest, also clears the restart time.
        /// </summary>
        public override void ResetCounter()
        {
            base.ResetCounter();
            WhenLastRestarted = null;
        }
    }
}
