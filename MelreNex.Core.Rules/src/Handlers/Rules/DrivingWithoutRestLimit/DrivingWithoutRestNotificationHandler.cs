/*
 * Builds at most one notification for the driving-without-rest rule per request, after clearing
 * any earlier notifications for that rule. It reads the rule's own counter and the counter of the
 * consecutive-rest restart rule. When the rest counter has recorded any time, it takes precedence
 * over the limit counter. The notification is tagged with the current driving window and duty
 * period window ids.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using System;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestConsecutiveRestRestart;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestLimit
{
    public class DrivingWithoutRestNotificationHandler : IRuleHandler
    {
        #region IRuleHandler implementation

        public RuleCanonicalName RuleCanonicalName
        {
            get
            {
                return RuleCanonicalNameRegistry.DrivingWithoutRestLimit;
            }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get
            {
                return RuleHandlerTypeEnum.Notification;
            }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingWithoutRestRuntime = request.State.Runtime.DrivingWithoutRestLimitRuleRuntime;
            var drivingWithoutRestResetRuntime = request.State.Runtime.DrivingWithoutRestConsecutiveRestRestartRuleRuntime;

            var result = RuleHandlerResult.Create(this);
            // Clearing first keeps a stale notification from surviving when no condition holds on
            // this request.
            request.AccumulatedOutput.RuleNotifications.RemoveByRule(drivingWithoutRestRuntime.RuleSetCanonicalName, drivingWithoutRestRuntime.RuleCanonicalName);

            var notificationValue = TimeSpan.Zero;
            var notificationType = RuleNotificationTypeEnum.Unknown;
            var notificationDetail = "";

            // Example: with 20 minutes remaining against the 30 minute threshold, this yields
            // ApproachingLimit with value 20 minutes; at zero remaining it becomes LimitBreached.
            if (drivingWithoutRestRuntime.Counter.TimeRemaining <= drivingWithoutRestRuntime.ApproachingLimitNotificationThreshold)
            {
                notificationValue = drivingWithoutRestRuntime.Counter.TimeRemaining;
                notificationType = RuleNotificationTypeEnum.ApproachingLimit;

                if (drivingWithoutRestRuntime.Counter.TimeRemaining.IsZero())
                {
                    notificationType = RuleNotificationTypeEnum.LimitBreached;
                }
            }

            // Checked after the limit block, so any recorded rest time overrides the value, type
            // and detail chosen above. Example: a rest counter showing 10 minutes used and 20
            // remaining gives ApproachingSatisfyingRequirement with value 20 minutes.
            if (drivingWithoutRestResetRuntime.Counter.TimeUsed > TimeSpan.Zero)
            {
                notificationValue = drivingWithoutRestResetRuntime.Counter.TimeRemaining;
                notificationType = RuleNotificationTypeEnum.ApproachingSatisfyingRequirement;
                // TotalMinutes is a double, so a 30 minute limit prints as "30" and a fractional
                // limit prints its decimals.
                notificationDetail = string.Format("Approaching {0} min rest", drivingWithoutRestResetRuntime.Limit.TotalMinutes);

                if (drivingWithoutRestResetRuntime.Counter.TimeRemaining.IsZero())
                {
                    notificationType = RuleNotificationTypeEnum.Satisfied;
                    notificationDetail = string.Format("Satisfied {0} min rest", drivingWithoutRestResetRuntime.Limit.TotalMinutes);
                }
            }

            // Unknown means neither block matched, so nothing is added.
            if (notificationType != RuleNotificationTypeEnum.Unknown)
            {
                request.AccumulatedOutput.RuleNotifications
                    .Add(new RuleNotification(notificationType,
                                              RuleCanonicalNameRegistry.DrivingWithoutRestLimit,
                                              drivingWithoutRestRuntime.RuleSetCanonicalName,
                                              request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId,
                                              request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId,
                                              notificationValue,
                                              notificationDetail));
            }

            return result;
        }

        #endregion IRuleHandler implementation
    }
}
