/*
 * Chooses tiles when the new state is work. Leaving driving shows the remaining drive window and
 * drive time. Otherwise, whatever the previous state, a satisfied duty period limit shows the
 * restart. A satisfied daily rest shows the rest and a driving-limit reset, followed by the
 * rest-off tiles, which any remaining case also gets. Filler tiles close the list.
 */
using MelreNex.US.Logbook;
using System.Collections.Generic;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Utils;

namespace MelreNex.Core.US
{
    public class InfographicsMapperWork : InfographicsMapper, IGetDynamicMessageMapper
    {
        public InfographicsMapperWork(ILogbookRuleManager ruleManager, ILogbookEntryManager entryManager) : base (ruleManager, entryManager)
        {
        }
        public new IList<LogbookInfographicModel> GetDynamicMessage(LogbookEventType fromEventType, ICountersHaveBeenUpdatedMessage counters)
        {
            base.GetDynamicMessage(fromEventType, counters);
            
            if( fromEventType == LogbookEventType.Drive )
            {
                HandleTimeOnDutyWithDriveTimeRemaining();
            }
            else if(NotificationsContainPredicate(_currentCounters.Notifications, IsDutyPeriodRestSatisfied))
            {
                HandleDutyPeriodReset();
                AddCounterToInfographics(LogbookInfographicEnum.ReadyForNewPeriod);
            }
            else if (NotificationsContainPredicate(_currentCounters.Notifications, IsDailyRestSatisfied))
            {
                HandleSatisfiedRestForDay();
                GetDynamicRestOffMessageForWorkingState();
            }
            else
            {
                GetDynamicRestOffMessageForWorkingState();
            }

            AddFillerInfographics();
            return _infographicsToSetup;

        }

        void HandleTimeOnDutyWithDriveTimeRemaining()
        {
            AddCounterToInfographics(LogbookInfographicEnum.DriveWindowRemaining, _currentCounters.DrivingWindow.TimeRemaining.ToHoursMinutes());
            AddDriveTimeRemaining();
        }
        
        /// <summary>
        /// Adds the reset-driving-limit tile without the empty-counter check the drive mapper makes
        /// before choosing it.
        /// </summary>
        void HandleSatisfiedRestForDay()
        {
            AddRestedForAndRestSatisfied();
            AddCounterToInfographics(LogbookInfographicEnum.ResetDrivingLimit);
        }
    }
}
