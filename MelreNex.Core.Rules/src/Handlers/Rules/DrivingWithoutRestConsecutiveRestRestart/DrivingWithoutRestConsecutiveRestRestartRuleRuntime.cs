/*
 * Holds the settings and decisions for the consecutive-rest restart rule: a rest limit and the set
 * of entry types that count as rest. The constructor sets defaults of 30 minutes and off duty plus
 * sleeper berth. LoadParameters replaces both from rule-set parameters, then resizes the counter
 * that the counter, notification and restart handlers read.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Strategies;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestConsecutiveRestRestart
{
    public class DrivingWithoutRestConsecutiveRestRestartRuleRuntime :
        RuleRuntime,
        IDrivingWithoutRestConsecutiveRestRestartRuleRuntime
    {
        public DrivingWithoutRestConsecutiveRestRestartRuleRuntime()
        {
            // Defaults used until LoadParameters runs.
            Limit = TimeSpan.FromMinutes(30);
            ApplicableStates =
                new HashSet<LogbookEntryEventType>
                {
                    LogbookEntryEventType.OffDuty,
                    LogbookEntryEventType.SleeperBerth
                };
            // The counter limit must match the default Limit before any parameters are loaded.
            SetupCounters();
        }

        public override RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.DrivingWithoutRestConsecutiveRestRestart; }
        }

        public override ushort Priority
        {
            get { return 21; }
        }

        public override RuleTypeEnum RuleType
        {
            get { return RuleTypeEnum.RestRestart; }
        }

        public TimeSpan Limit { get; private set; }

        /// <summary>
        /// Only this class reads the set, through ShouldIncrement and ShouldReset.
        /// </summary>
        HashSet<LogbookEntryEventType> ApplicableStates { get; set; }

        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);
            // A missing Limit parameter falls back to the 30 minute default.
            Limit = _ruleSetParameterReader.GetParameterValueIfExists("Limit", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.FromMinutes(30));

            // When the parameter is absent, the string "Unknown" is parsed instead, so the
            // constructor's off-duty and sleeper-berth set is replaced either way.
            string applicableStates = _ruleSetParameterReader.GetParameterValueIfExists("ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            ApplicableStates = new HashSet<LogbookEntryEventType>(applicableStates.SplitLogbookEntryEventTypes());


            // This must run after Limit is reloaded so the counter tracks it. For example, a
            // configured 45 minute limit gives a 45 minute counter.
            SetupCounters();
        }

        private void SetupCounters()
        {
            // Sets Limit as the inherited counter's first limit and TimeSpan.Zero as its second.
            _counter.UpdateCounterLimits(Limit, TimeSpan.Zero);
        }

        /// <summary>
        /// With the default states, an OffDuty entry is counted as rest and a Drive entry is not.
        /// </summary>
        public bool ShouldIncrement(LogbookEntryEvent latestEntry)
        {
            return ApplicableStates.Contains(latestEntry.EntryEventType);
        }

        /// <summary>
        /// This is the exact opposite of ShouldIncrement, so every entry either adds rest or resets
        /// the counter.
        /// </summary>
        public bool ShouldReset(LogbookEntryEvent latestEntry)
        {
            return ApplicableStates.Contains(latestEntry.EntryEventType) == false;
        }
    }
}
