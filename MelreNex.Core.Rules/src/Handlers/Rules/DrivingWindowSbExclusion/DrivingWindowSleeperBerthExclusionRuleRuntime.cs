/*
 * Counts time a driver spends in rest states and checks whether that time lands inside a band
 * between two bounds. The constructor seeds an 8 h lower bound, a 10 h upper bound and OffDuty
 * plus SleeperBerth as the counted states. LoadParameters replaces all three from rule-set
 * parameters and re-applies the counter limit. For each logbook entry, ShouldIncrement says
 * whether its state is counted, while ShouldStop and ShouldReset split the uncounted case on
 * IsRequirementMet, which reads the shared Counter.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowSbExclusion
{
    public class DrivingWindowSleeperBerthExclusionRuleRuntime : RuleRuntime, IDrivingWindowSleeperBerthExclusionRuleRuntime
    {
        #region RuleRuntime overrides

        public override RuleCanonicalName RuleCanonicalName
        {
            get
            {
                return RuleCanonicalNameRegistry.DrivingWindowSleeperBerthExclusion;
            }
        }

        public override ushort Priority
        {
            get
            {
                return 30;
            }
        }

        public override RuleTypeEnum RuleType
        {
            get
            {
                return RuleTypeEnum.General;
            }
        }

        #endregion RuleRuntime overrides

        /// <summary>
        /// Lower (inclusive) and upper (exclusive) bounds used by IsRequirementMet; PeriodMax also
        /// becomes the counter limit in SetupCounters.
        /// </summary>
        public TimeSpan PeriodMin { get; private set; }
        public TimeSpan PeriodMax { get; private set; }

        private HashSet<LogbookEntryEventType> ApplicableStates { get; set; }

        public DrivingWindowSleeperBerthExclusionRuleRuntime()
        {
            PeriodMin = TimeSpan.FromHours(8);
            PeriodMax = TimeSpan.FromHours(10);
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

            // When a bound parameter is absent the reader returns TimeSpan.Zero, not the
            // constructor's 8 h or 10 h.
            PeriodMin = _ruleSetParameterReader.GetParameterValueIfExists(
                   "PeriodMin", Parameters, UserSelectedParameters,
                   new ConvertFromStringToValueTypeDelegate<TimeSpan>(StringExtensions.AsCustomTimeSpan), TimeSpan.Zero);

            PeriodMax = _ruleSetParameterReader.GetParameterValueIfExists(
                   "PeriodMax", Parameters, UserSelectedParameters,
                   new ConvertFromStringToValueTypeDelegate<TimeSpan>(StringExtensions.AsCustomTimeSpan), TimeSpan.Zero);

            // A missing ApplicableStates parameter falls back to the string "Unknown" before it is
            // split into the state set.
            var applicableStates = _ruleSetParameterReader.GetParameterValueIfExists(
                "ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            ApplicableStates = new HashSet<LogbookEntryEventType>(applicableStates.SplitLogbookEntryEventTypes());

            // Re-applied after loading so the counter limit follows the loaded PeriodMax instead
            // of the constructor's value.
            SetupCounters();
        }

        private void SetupCounters()
        {
            _counter.UpdateCounterLimits(PeriodMax, TimeSpan.Zero, null);
        }

        #endregion RuleRuntime overrides

        public bool ShouldIncrement(LogbookEntryEvent latestEntry)
        {
            // Count this time as being in the Sleeper-Berth-Exclusion window
            return ApplicableStates.Contains(latestEntry.EntryEventType);
        }

        /// <summary>
        /// For an uncounted state exactly one of ShouldStop and ShouldReset is true, chosen by
        /// IsRequirementMet; for a counted state both are false.
        /// </summary>
        public bool ShouldStop(LogbookEntryEvent latestEntry)
        {
            // Stop counting, as the period is not an applicable state
            // and the minimum requirement is met or exceeded
            return !ApplicableStates.Contains(latestEntry.EntryEventType) && IsRequirementMet();
        }

        public bool ShouldReset(LogbookEntryEvent latestEntry)
        {
            // The period is not an applicable state
            // and the minimum requirement is not met
            return !ApplicableStates.Contains(latestEntry.EntryEventType) && !IsRequirementMet();
        }

        /// <summary>
        /// With the default bounds, 8 h or 9 h 59 min of counted time returns true, while 7 h 59
        /// min or exactly 10 h returns false.
        /// </summary>
        public bool IsRequirementMet()
        {
            return Counter.TimeUsed >= PeriodMin && Counter.TimeUsed < PeriodMax;
        }
    }
}
