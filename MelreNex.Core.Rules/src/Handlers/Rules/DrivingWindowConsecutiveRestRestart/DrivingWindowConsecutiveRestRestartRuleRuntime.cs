/*
 * Holds the settings and counter setup for the consecutive rest restart rule: how long the rest
 * must last and which duty states count as rest. ShouldIncrement and ShouldReset are exact
 * opposites, so each event either extends the current run of rest or breaks it. The counter
 * handler calls the first and the restart handler calls the second.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowConsecutiveRestRestart
{
    public class DrivingWindowConsecutiveRestRestartRuleRuntime : RuleRuntime, IDrivingWindowConsecutiveRestRestartRuleRuntime
    {
        public override RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.DrivingWindowConsecutiveRestRestart; }
        }
        public override ushort Priority { get { return 6; } }
        public override RuleTypeEnum RuleType { get { return RuleTypeEnum.RestRestart; } }

        public DrivingWindowConsecutiveRestRestartRuleRuntime()
        {
            // Defaults are 10 hours and off-duty or sleeper berth; the constructor does not call
            // SetupCounter, so the counter gets limits only when LoadParameters runs.
            Limit = TimeSpan.FromHours(10);
            ApplicableStates = 
                new HashSet<LogbookEntryEventType>(
                    new[] { LogbookEntryEventType.OffDuty, LogbookEntryEventType.SleeperBerth });
            ViolationAllowance = TimeSpan.FromMinutes(0);
        }

        #region IDrivingWindowRuleRuntime implementation

        public TimeSpan Limit { get; private set; }

        private HashSet<LogbookEntryEventType> ApplicableStates { get; set; }

        #endregion

        public TimeSpan ViolationAllowance { get; private set; }

        /// <summary>
        /// Parameters replace the defaults. A missing "Limit" keeps the 10 hours, and missing
        /// "ApplicableStates" falls back to "Unknown", so no real duty state counts.
        /// </summary>
        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);

            /* No extension */
            Limit = _ruleSetParameterReader.GetParameterValueIfExists("Limit", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.FromHours(10));
            var applicableStates = _ruleSetParameterReader.GetParameterValueIfExists("ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            ApplicableStates = new HashSet<LogbookEntryEventType>(applicableStates.SplitLogbookEntryEventTypes());
            // The allowance comes from the global rule set runtime and replaces the zero default.
            ViolationAllowance = globalRuntime.ViolationAllowance;
            // Called last so the counter is sized from the loaded Limit and allowance.
            SetupCounter();
        }

        private void SetupCounter()
        {
            // No extension is added, unlike the driving limit, so the counter limit equals Limit.
            _counter.UpdateCounterLimits(Limit, ViolationAllowance);
        }

        public bool ShouldIncrement(LogbookEntryEvent latestEntry)
        {
            return ApplicableStates.Contains(latestEntry.EntryEventType);
        }

        public bool ShouldReset(LogbookEntryEvent latestEntry)
        {
            // Any state outside the set breaks the run; under the defaults a Drive entry resets
            // the counter.
            return ApplicableStates.Contains(latestEntry.EntryEventType) == false;
        }
    }
}
