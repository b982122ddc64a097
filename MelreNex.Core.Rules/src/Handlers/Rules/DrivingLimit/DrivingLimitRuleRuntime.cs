/*
 * Holds the settings and counter setup for the driving time limit, and decides for each logbook
 * entry whether a new window opens and whether its time is counted. The constructor's defaults are
 * 11 hours, no extension, no allowance and Drive only. LoadParameters replaces them from the rule
 * set. Both paths end by pushing the limit into the counter. The notification handler reads this
 * runtime's Counter and ApproachingLimitNotificationThreshold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingLimit
{
    public class DrivingLimitRuleRuntime : RuleRuntime, IDrivingLimitRuleRuntime
    {
        public override RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.DrivingLimit; }
        }
        public override ushort Priority { get { return 10; } }
        public override RuleTypeEnum RuleType { get { return RuleTypeEnum.WindowLimit; } }

        public DrivingLimitRuleRuntime()
        {
            // These defaults hold only until LoadParameters runs; there a missing Limit becomes
            // zero, not 11 hours.
            Limit =  TimeSpan.FromHours(11);
            LimitExtension = TimeSpan.Zero;
            ViolationAllowance = TimeSpan.FromMinutes(0);

            ApplicableStates = new HashSet<LogbookEntryEventType>(new[] { LogbookEntryEventType.Drive });
            StartStates = new HashSet<LogbookEntryEventType>(new[] { LogbookEntryEventType.Drive });

            SetupCounter();
        }

        #region IDrivingLimitRuleRuntime implementation

        public TimeSpan Limit { get; private set; }
        public TimeSpan LimitExtension { get; private set; }
        public TimeSpan ViolationAllowance { get; private set; }
        /// <summary>
        /// Fixed at 30 minutes and never read from parameters.
        /// </summary>
        public TimeSpan ApproachingLimitNotificationThreshold { get { return TimeSpan.FromMinutes(30); } }
        
        #endregion

        private HashSet<LogbookEntryEventType> ApplicableStates { get; set; }
        private HashSet<LogbookEntryEventType> StartStates { get; set; }
        
        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);

            // A missing parameter yields TimeSpan.Zero for both Limit and LimitExtension.
            Limit = _ruleSetParameterReader.GetParameterValueIfExists("Limit", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.Zero);
            LimitExtension = _ruleSetParameterReader.GetParameterValueIfExists("LimitExtension", Parameters, UserSelectedParameters, StringExtensions.AsCustomTimeSpan, TimeSpan.Zero);
            ViolationAllowance = globalRuntime.ViolationAllowance;
            // A missing list falls back to the text "Unknown" instead of the Drive default, for
            // both state sets.
            var applicableStates = _ruleSetParameterReader.GetParameterValueIfExists("ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            var startStates = _ruleSetParameterReader.GetParameterValueIfExists("StartStates", Parameters, UserSelectedParameters, "Unknown");

            ApplicableStates = new HashSet<LogbookEntryEventType>(applicableStates.SplitLogbookEntryEventTypes());
            StartStates = new HashSet<LogbookEntryEventType>(startStates.SplitLogbookEntryEventTypes());

            // Must follow the assignments above, because the counter is sized from the loaded
            // values.
            SetupCounter();
        }

        private void SetupCounter()
        {
            // The counter limit is the sum; for example, 10 hours plus a 1-hour extension gives 11
            // hours, with the allowance passed separately.
            _counter.UpdateCounterLimits(Limit + LimitExtension, ViolationAllowance);
        }

        public bool ShouldStartNewWindow(LogbookEntryEvent latestEntry)
        {
            return StartStates.Contains(latestEntry.EntryEventType);
        }

        public bool ShouldIncrement(LogbookEntryEvent latestEntry)
        {
            // Time is counted only once the counter has started, so an applicable state alone does
            // not begin counting; ShouldStartNewWindow covers that.
            return Counter.IsStarted && 
                ApplicableStates.Contains(latestEntry.EntryEventType);
        }
    }
}
