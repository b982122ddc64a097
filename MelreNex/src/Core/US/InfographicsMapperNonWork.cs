/*
 * Chooses tiles when the new state is neither driving nor work. Coming from sleeper or off duty,
 * it reports the duty period restart, a satisfied daily rest, or just the rest so far. In the last
 * two cases it adds sleeper tiles when the equivalent rest restart is satisfied. From any other
 * state it shows remaining drive time plus a recommended rest, whose length depends on how close a
 * limit is.
 */
using MelreNex.US.Logbook;
using System;
using System.Collections.Generic;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Utils;

namespace MelreNex.Core.US
{
    public class InfographicsMapperNonWork : InfographicsMapper, IGetDynamicMessageMapper
    {

        /// <summary>
        /// Threshold used by IsLessThan30MinutesDrivingTimeLeft.
        /// </summary>
        private readonly TimeSpan _thirtyMinutes = new TimeSpan(0, 30, 0);

        public InfographicsMapperNonWork(ILogbookRuleManager ruleManager, ILogbookEntryManager entryManager) : base (ruleManager, entryManager)
        {
        }

        public new IList<LogbookInfographicModel> GetDynamicMessage(LogbookEventType fromEventType, ICountersHaveBeenUpdatedMessage counters)
        {
            base.GetDynamicMessage(fromEventType, counters);
            
            if (IsSleeperOrOffDuty(fromEventType) && NotificationsContainPredicate(_currentCounters.Notifications, IsDutyPeriodRestSatisfied))
            {
                // Unlike the drive and work mappers, this branch adds no ready-for-new-period
                // tile.
                HandleDutyPeriodReset();
            }
            else if (IsSleeperOrOffDuty(fromEventType) && NotificationsContainPredicate(_currentCounters.Notifications, IsDailyRestSatisfied))
            {
                AddRestedForAndRestSatisfied();
                // Adds a second rested-for tile, which also counts towards the filler limits.
                AddCounterToInfographics(LogbookInfographicEnum.RestedFor,_currentCounters.RestDuration.TimeUsed.ToHoursMinutes());
                HandleEquivalenceSatisfied();
            }
            else if (IsSleeperOrOffDuty(fromEventType))
            {
                AddCounterToInfographics(LogbookInfographicEnum.RestedFor,_currentCounters.RestDuration.TimeUsed.ToHoursMinutes());
                HandleEquivalenceSatisfied();
            }
            else
            {
                ShowDriveTimeRemainingAndTimeOnDuty();
                // Close to a limit, the recommended rest is the daily break in hours; otherwise it
                // is the short break in minutes.
                AddCounterToInfographics(LogbookInfographicEnum.RestRecommended, IsLessThan30MinutesDrivingTimeLeft() ? $"{TimeSpan.FromSeconds(_ruleManager.CurrentRule.MinBreakAfterDay).ToHours()} hrs" : $"{TimeSpan.FromSeconds(_ruleManager.CurrentRule.MinBreak).ToMinutes()} min");
            }

            AddFillerInfographics();
            return _infographicsToSetup;
        }
        
        /// <summary>
        /// True if any one of the three counters has 30 minutes or less; for example, 25 min of
        /// driving window left gives true even with hours of driving time remaining.
        /// </summary>
        protected bool IsLessThan30MinutesDrivingTimeLeft() => _currentCounters.DrivingWindow.TimeRemaining <= _thirtyMinutes ||
                                                           _currentCounters.DrivingTime.TimeRemaining <= _thirtyMinutes ||
                                                           _currentCounters.DutyPeriodDurationLeft.TimeRemaining <= _thirtyMinutes;

    }
}
