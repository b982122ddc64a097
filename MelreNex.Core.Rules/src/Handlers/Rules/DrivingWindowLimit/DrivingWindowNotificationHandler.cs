/*
 * Builds the driving-window notification for each request. It first removes this rule's earlier
 * notifications from the accumulated output. It adds a new one only when the counter's remaining
 * time is within the 30-minute threshold: ApproachingLimit while time remains, LimitBreached at
 * zero. As a result, each run leaves at most one notification for this rule.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Extensions;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit
{
    public class DrivingWindowNotificationHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.DrivingWindowLimit; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.Notification; }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingWindowLimitRuleRuntime = request.State.Runtime.DrivingWindowLimitRuleRuntime;
            var handlerResult = RuleHandlerResult.Create(this);
            // Removing first lets an earlier notification disappear once remaining time rises
            // above the threshold again, and keeps repeated runs from stacking copies.
            request.AccumulatedOutput.RuleNotifications.RemoveByRule(drivingWindowLimitRuleRuntime.RuleSetCanonicalName, drivingWindowLimitRuleRuntime.RuleCanonicalName);
            var delta = TimeSpan.Zero;
            var description = "";

            var notificationType = RuleNotificationTypeEnum.Unknown;

            // Example: 20 minutes remaining is at most 30, so ApproachingLimit is raised with a
            // delta of 20 minutes; 45 minutes remaining raises nothing.
            if(drivingWindowLimitRuleRuntime.Counter.TimeRemaining <= drivingWindowLimitRuleRuntime.ApproachingLimitNotificationThreshold)
            {
                delta = drivingWindowLimitRuleRuntime.Counter.TimeRemaining;
                notificationType = RuleNotificationTypeEnum.ApproachingLimit;
                // The text uses Limit alone, without LimitExtension; a 14-hour limit gives
                // "Approaching 14 hr rest".
                description = string.Format("Approaching {0} hr rest", drivingWindowLimitRuleRuntime.Limit.TotalHours);
                if(drivingWindowLimitRuleRuntime.Counter.TimeRemaining.IsZero())
                {
                    // Only the type changes; the delta stays zero and the description keeps the
                    // approaching wording.
                    notificationType = RuleNotificationTypeEnum.LimitBreached;
                }
            }

            // Unknown acts as the "no notification" marker.
            if (notificationType != RuleNotificationTypeEnum.Unknown)
            {
                request.AccumulatedOutput.RuleNotifications.Add(new RuleNotification(notificationType, RuleCanonicalName, drivingWindowLimitRuleRuntime.RuleSetCanonicalName, drivingWindowLimitRuleRuntime.WindowId, request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId, delta, description));
            }
            
            return handlerResult;
        }
    }
}
