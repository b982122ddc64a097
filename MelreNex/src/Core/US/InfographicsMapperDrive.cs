/*
 * Chooses the tiles shown when the driver switches to driving. A previous rest or finished work is
 * checked against the satisfied rules in priority order: duty period limit first, then daily rest,
 * then the driving rest restart, with a plain rest last. Any other previous state shows either a
 * drive warning or the normal drive-time tiles. Every path ends with the filler tiles and returns
 * the accumulated list.
 */
using MelreNex.US.Logbook;
using System.Collections.Generic;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Utils;

namespace MelreNex.Core.US
{
    public class InfographicsMapperDrive : InfographicsMapper, IGetDynamicMessageMapper
    {
        public InfographicsMapperDrive(ILogbookRuleManager ruleManager, ILogbookEntryManager entryManager) : base (ruleManager, entryManager)
        {
        }

        /// <summary>
        /// The base call must come first, since every helper below reads the counters it stores.
        /// </summary>
        public new IList<LogbookInfographicModel> GetDynamicMessage(LogbookEventType fromEventType, ICountersHaveBeenUpdatedMessage counters)
        {
            base.GetDynamicMessage(fromEventType, counters);
            
            if (fromEventType.IsRestOrFinishWork() && NotificationsContainPredicate(_currentCounters.Notifications, IsDutyPeriodRestSatisfied))
            {
                HandleDutyPeriodReset();
                AddCounterToInfographics(LogbookInfographicEnum.ReadyForNewPeriod);
            }
            else if (fromEventType.IsRestOrFinishWork() && NotificationsContainPredicate(_currentCounters.Notifications, IsDailyRestSatisfied))
            {
                AddRestedForAndRestSatisfied();
                // A daily rest shows the driving-limit reset only if neither the driving window
                // nor the driving time is empty; otherwise a warning takes its place.
                AddCounterToInfographics(DrivingWindowOrDrivingTimeIsEmpty() ?LogbookInfographicEnum.DriveWarning: LogbookInfographicEnum.ResetDrivingLimit);
                GetDynamicRestOffMessageForWorkingState();
            }
            else if (fromEventType.IsRestOrFinishWork() && NotificationsContainPredicate(_currentCounters.Notifications, IsDrivingRestSatisfied))
            {
                HandleDrivingWarning();
                HandleDrivingRestSatisfied();
                GetDynamicRestOffMessageForWorkingState();
            }
            else if (fromEventType.IsRestOrFinishWork())
            {
                HandleDrivingWarning();
                GetDynamicRestOffMessageForWorkingState();
            }
            else if (IsExcessiveDriving() || IsInsufficientRest())
            {
                AddCounterToInfographics(LogbookInfographicEnum.DriveWindowRemaining, _currentCounters.DrivingWindow.TimeRemaining.ToHoursMinutes());
                AddCounterToInfographics(LogbookInfographicEnum.DriveWarning);
            }
            else
            {
                ShowDriveTimeRemainingAndTimeOnDuty();
            }

            AddFillerInfographics();
            return _infographicsToSetup;
        }

        /// <summary>
        /// Adds a warning, without a value, when the driving window or driving time is empty.
        /// </summary>
        void HandleDrivingWarning()
        {
            if (DrivingWindowOrDrivingTimeIsEmpty())
            {
                AddCounterToInfographics(LogbookInfographicEnum.DriveWarning);
            }
        }
    }
}
