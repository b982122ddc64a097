/*
 * Holds the settings and counter for a consecutive-rest requirement that restarts the duty period.
 * The constructor seeds a 34 h limit and OffDuty plus SleeperBerth as rest states. LoadParameters
 * replaces both from rule-set parameters and re-applies the counter limit. ShouldIncrement and
 * ShouldReset are exact opposites, so each entry either extends the rest or breaks it.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Rules.Handlers.Rules.DutyPeriodConsecutiveRestRestart
{
    public class DutyPeriodConsecutiveRestRestartRuleRuntime : RuleRuntime, IDutyPeriodConsecutiveRestRestartRuleRuntime
    {
        #region RuleRuntime overrides

        public override RuleCanonicalName RuleCanonicalName
        {
            get
            {
                return RuleCanonicalNameRegistry.DutyPeriodConsecutiveRestRestart;
            }
        }

        public override ushort Priority
        {
            get
            {
                return 2;
            }
        }

        public override RuleTypeEnum RuleType
        {
            get
            {
                return RuleTypeEnum.RestRestart;
            }
        }

        #endregion RuleRuntime overrides

        /// <summary>
        /// Rest time needed; it becomes the counter limit that the restart handler checks through
        /// TimeRemaining.
        /// </summary>
        public TimeSpan Limit { get; private set; }

        private HashSet<LogbookEntryEventType> ApplicableStates { get; set; }

        public DutyPeriodConsecutiveRestRestartRuleRuntime()
        {
            Limit = TimeSpan.FromHours(34);
            ApplicableStates = new HashSet<LogbookEntryEventType>
            {
                LogbookEntryEventType.OffDuty,
                LogbookEntryEventType.SleeperBerth
            };

            SetupCounters();
        }

        #region RuleRuntime overrides

        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);

            // If no "Limit" parameter is present this falls back to the 34 h default.
            Limit = _ruleSetParameterReader.GetParameterValueIfExists(
                           "Limit", Parameters, UserSelectedParameters,
                           new ConvertFromStringToValueTypeDelegate<TimeSpan>(StringExtensions.AsCustomTimeSpan), TimeSpan.FromHours(34));

            // A missing ApplicableStates parameter falls back to the string "Unknown" before
            // splitting.
            var applicableStates = _ruleSetParameterReader.GetParameterValueIfExists(
                "ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            ApplicableStates = new HashSet<LogbookEntryEventType>(applicableStates.SplitLogbookEntryEventTypes());

            // Re-applied so the counter uses the loaded Limit rather than the constructor's.
            SetupCounters();
        }

        private void SetupCounters()
        {
            // No violation allowance applies to the rest counter.
            _counter.UpdateCounterLimits(Limit, TimeSpan.Zero, null);
        }

        #endregion RuleRuntime overrides

        public bool ShouldIncrement(LogbookEntryEvent latestEntry)
        {
            // Count this time as consecutive rest
            return ApplicableStates.Contains(latestEntry.EntryEventType);
        }

        /// <summary>
        /// With the default states, an OffDuty entry increments and a Drive or OnDuty entry resets;
        /// no entry does both or neither.
        /// </summary>
        public bool ShouldReset(LogbookEntryEvent latestEntry)
        {
            // Reset the counter as the consecutive rest period was interrupted
            return !ApplicableStates.Contains(latestEntry.EntryEventType);
        }
    }
}
