/*
 * Holds the settings of a rolling duty-period limit, by default 70 hours of on-duty or driving
 * time within 8 days, and keeps the inherited counter's limit and allowance in step with them.
 * LoadParameters reads the rule-set values, and SetupCounters then passes them to the counter.
 * Handlers use ShouldIncrement to pick the event types that count. ShouldSlideDutyPeriodStart and
 * CalculateStartOfDutyPeriodFromDate move the window start forward.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit
{
    public class DutyPeriodLimitRuleRuntime : RuleRuntime, IDutyPeriodLimitRuleRuntime
    {
        public TimeSpan RollingPeriod { get; private set; }
        public TimeSpan MaxWorkAllowed { get; private set; }
        public TimeSpan StartTimeOfDay { get; private set; }
        public TimeSpan ViolationAllowance { get; private set; }
        public TimeSpan ApproachingLimitNotificationThreshold => TimeSpan.FromMinutes(30);

        public override RuleCanonicalName RuleCanonicalName => RuleCanonicalNameRegistry.DutyPeriodLimit;
        public override ushort Priority => 1;
        public override RuleTypeEnum RuleType => RuleTypeEnum.WindowLimit;

        private HashSet<LogbookEntryEventType> ApplicableStates { get; set; }

        public DutyPeriodLimitRuleRuntime()
        {
            RollingPeriod = TimeSpan.FromDays(8);
            MaxWorkAllowed = TimeSpan.FromHours(70);
            StartTimeOfDay = TimeSpan.Zero;
            ViolationAllowance = TimeSpan.FromMinutes(0);

            ApplicableStates = new HashSet<LogbookEntryEventType>
            {
                LogbookEntryEventType.OnDuty,
                LogbookEntryEventType.Drive
            };
            // The constructor already applies the defaults to the counter, so it has limits before
            // any parameters are loaded.
            SetupCounters();
        }

        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);
            // The value is the limit and the period joined by '|', limit first:
            // "70:00:00|8.00:00:00" gives MaxWorkAllowed 70 hours and RollingPeriod 8 days, so the
            // value must contain '|'.
            var rollingLimitParmForRuleSet = _ruleSetParameterReader.GetParameterValueIfExists("RollingLimit", Parameters, UserSelectedParameters, "70:00:00|8.00:00:00");
            var rollingLimitDetails = rollingLimitParmForRuleSet.Split('|');
            RollingPeriod = rollingLimitDetails[1].AsCustomTimeSpan(TimeSpan.FromDays(8));
            MaxWorkAllowed = rollingLimitDetails[0].AsCustomTimeSpan(TimeSpan.FromHours(70));

            var applicableStates = _ruleSetParameterReader.GetParameterValueIfExists("ApplicableStates", Parameters, UserSelectedParameters, "Unknown");
            // The loaded states replace the defaults entirely rather than adding to them.
            ApplicableStates = new HashSet<LogbookEntryEventType>(applicableStates.SplitLogbookEntryEventTypes());

            LoadStartTimeOfDayAndAdjustToOrgTime();

            // NOTE: We always use the Global ViolationAllowance
            ViolationAllowance = globalRuntime.ViolationAllowance;
            // Runs last so the counter gets the loaded limit and allowance; UpdateCounterLimits
            // also drops hit markers that the new limits no longer reach.
            SetupCounters();
        }

        private void LoadStartTimeOfDayAndAdjustToOrgTime()
        {
            StartTimeOfDay = _ruleSetParameterReader.GetParameterValueIfExists("StartTimeOfDay", Parameters, UserSelectedParameters,
                        StringExtensions.AsCustomTimeSpan, TimeSpan.Zero);

            TimeSpan orgCurrentOffSet;
            var orgOffSetStr = _ruleSetParameterReader.GetParameterValueIfExists("StartTimeOfDayOffSet", Parameters, UserSelectedParameters);
            // The offset is applied only when it parses, so a start of 00:00 with offset 05:00
            // becomes 05:00; otherwise StartTimeOfDay stays as read.
            if (TimeSpan.TryParse(orgOffSetStr, out orgCurrentOffSet))
            {
                StartTimeOfDay = StartTimeOfDay.Add(orgCurrentOffSet);
            }
        }

        private void SetupCounters()
        {
            _counter.UpdateCounterLimits(MaxWorkAllowed, ViolationAllowance);
        }

        public bool ShouldSlideDutyPeriodStart(DateTime? whenDutyPeriodStarted, DateTime endTimeForRequest)
        {
            var dutyPeriodCanSlideFromDate = CalculateStartOfDutyPeriodFromDate(endTimeForRequest);
            // With a null start the lifted comparison gives false, so an unstarted counter never
            // slides.
            return whenDutyPeriodStarted < dutyPeriodCanSlideFromDate;
        }

        public DateTime CalculateStartOfDutyPeriodFromDate(DateTime endTimeForRequest)
        {
            var startOfDutyDay = DetermineStartOfDutyDay(endTimeForRequest, StartTimeOfDay);
            // Goes back RollingPeriod days minus one from the start of the current duty day, so
            // the window includes the current day: with 8 days, a duty day starting 06:00 on day D
            // gives 06:00 on day D-7.
            return startOfDutyDay.AddDays(-(RollingPeriod.TotalDays - 1));
        }

        public bool ShouldIncrement(LogbookEntryEvent latestEntry)
        {
            // Only event types in ApplicableStates count toward the limit; by default these are
            // OnDuty and Drive.
            return ApplicableStates.Contains(latestEntry.EntryEventType);
        }

        internal static DateTime DetermineStartOfDutyDay(DateTime currentDateTime, TimeSpan dutyPeriodStartTimeOfDay)
		{
	        // Before the day's start time, the duty day began on the previous day: with a start of
	        // 06:00, 03:00 on day D gives 06:00 on day D-1, while 07:00 gives 06:00 on day D.
	        if (dutyPeriodStartTimeOfDay <= currentDateTime.TimeOfDay) {
		        return currentDateTime.Date.Add(dutyPeriodStartTimeOfDay);
	        }
	        return currentDateTime.Date.AddDays(-1).Add(dutyPeriodStartTimeOfDay);
        }
    }
}
