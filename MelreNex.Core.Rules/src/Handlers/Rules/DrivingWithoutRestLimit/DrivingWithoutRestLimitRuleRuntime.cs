/*
 * Holds the settings and counter for a limit on continuous on-duty and driving time. The
 * constructor seeds an 8 h limit, no violation allowance, and OnDuty plus Drive as both the
 * counted and the window-starting states. LoadParameters replaces the limit and both state sets
 * from rule-set parameters, takes the allowance from the global runtime, and re-applies the
 * counter limits. Handlers read Limit, ViolationAllowance and the counter, and call
 * ShouldIncrement and ShouldStartNewWindow for each logbook entry.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestLimit
{
    public class DrivingWithoutRestLimitRuleRuntime : RuleRuntime, IDrivingWithoutRestLimitRuleRuntime
    {
        #region RuleRuntime overrides

        public override RuleCanonicalName RuleCanonicalName
        {
            get
            {
                return RuleCanonicalNameRegistry.DrivingWithoutRestLimit;
            }
        }

        public override ushort Priority
        {
            get
            {
                return 20;
            }
        }

        public override RuleTypeEnum RuleType
        {
            get
            {
                return RuleTypeEnum.WindowLimit;
            }
        }

        #endregion RuleRuntime overrides

        public TimeSpan Limit { get; private set; }
        public TimeSpan ViolationAllowance { get; private set; }
        /// <summary>
        /// Fixed at 30 minutes; the notification handler reports ApproachingLimit once the
        /// counter's TimeRemaining is at or below this.
        /// </summary>
        public TimeSpan ApproachingLimitNotificationThreshold
        {
            get
            {
                return TimeSpan.FromMinutes(30);
            }
        }

        /// <summary>
        /// Counted states and window-opening states are loaded from separate parameters, so they
        /// can differ.
        /// </summary>
        private HashSet<LogbookEntryEventType> ApplicableStates { get; set; }
        private HashSet<LogbookEntryEventType> StartStates { get; set; }

        public DrivingWithoutRestLimitRuleRuntime()
        {
            Limit = TimeSpan.FromHours(8);
            ViolationAllowance = TimeSpan.FromMinutes(0);
            ApplicableStates = new HashSet<LogbookEntryEventType>
            {
                LogbookEntryEventType.OnDuty,
                LogbookEntryEventType.Drive
            };

            StartStates = new HashSet<LogbookEntryEventType>
            {
                LogbookEntryEventType.OnDuty,
                LogbookEntryEventType.Drive
            };

            SetupCounters();
        }

        #region RuleRuntime overrides

        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);

            // A missing Limit parameter yields TimeSpan.Zero rather than the constructor's 8 h.
            Limit = _ruleSetParameterReader.GetParameterValueIfExists(
                           "Limit", Parameters, UserSelectedParameters,
                           new ConvertFromStringToValueTypeDelegate<TimeSpan>(StringExtensions.AsCustomTimeSpan), TimeSpan.Zero);
            // The allowance is taken from the global runtime rather than from this rule's own
            // parameters.
            ViolationAllowance = globalRuntime.ViolationAllowance;

            // Each state set falls back to the string "Unknown" when its parameter is absent.
            var applicableStates = _ruleSetParameterReader.GetParameterValueIfExists(
                "ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            ApplicableStates = new HashSet<LogbookEntryEventType>(applicableStates.SplitLogbookEntryEventTypes());

            var startStates = _ruleSetParameterReader.GetParameterValueIfExists(
                "StartStates", Parameters, UserSelectedParameters, "Unknown");
            StartStates = new HashSet<LogbookEntryEventType>(startStates.SplitLogbookEntryEventTypes());

            // Re-applied after loading so the counter uses the loaded Limit and allowance.
            SetupCounters();
        }

        private void SetupCounters()
        {
            _counter.UpdateCounterLimits(Limit, ViolationAllowance, null);
        }

        #endregion RuleRuntime overrides

        public bool ShouldIncrement(LogbookEntryEvent latestEntry)
        {
            // TimeRemaining is understood as Limit - Time Used
            return ApplicableStates.Contains(latestEntry.EntryEventType);
        }

        /// <summary>
        /// True when the entry's state is in StartStates, independent of ApplicableStates.
        /// </summary>
        public bool ShouldStartNewWindow(LogbookEntryEvent latestEntry)
        {
            return StartStates.Contains(latestEntry.EntryEventType);
        }
    }
}
