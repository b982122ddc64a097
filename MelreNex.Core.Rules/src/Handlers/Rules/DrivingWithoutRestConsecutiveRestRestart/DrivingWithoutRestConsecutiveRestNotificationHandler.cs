/*
 * Reports how close the consecutive rest is to its limit. Each run removes this rule's earlier
 * notifications. A new one is added only when five minutes or less of rest remain: an approaching
 * notice that carries the remaining time as its offset, or a satisfied notice once no time
 * remains.
 */
using System;
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestConsecutiveRestRestart
{
    internal class DrivingWithoutRestConsecutiveRestNotificationHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return DomainObjects.RuleCanonicalNameRegistry.DrivingWithoutRestConsecutiveRestRestart; }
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
            var runtime = request.State.Runtime.DrivingWithoutRestConsecutiveRestRestartRuleRuntime;
            var result = RuleHandlerResult.Create(this);

            // Holds a five-minute threshold, despite its name.
            var minutesTenths = TimeSpan.FromMinutes(5);

            // Because of this removal, a counter with more than five minutes left ends the run
            // with no notification for this rule.
            request.AccumulatedOutput.RuleNotifications.RemoveByRule(runtime.RuleSetCanonicalName, runtime.RuleCanonicalName);

            var offsetTime = TimeSpan.Zero;
            var displayMessage = "";
            var notificationType = RuleNotificationTypeEnum.Unknown;

            // Example with a 30 minute limit: after 28 minutes of rest, 2 remain, giving an
            // approaching notice with a 2 minute offset. After 30 minutes it becomes Satisfied.
            // After 10 minutes, 20 remain and nothing is posted.
            if (runtime.Counter.TimeRemaining <= minutesTenths)
            {
                offsetTime = runtime.Counter.TimeRemaining;
                notificationType = RuleNotificationTypeEnum.ApproachingSatisfyingRequirement;
                displayMessage = string.Format("Approaching {0} min rest", runtime.Limit.TotalMinutes);

                if (runtime.Counter.TimeRemaining.IsZero())
                {
                    notificationType = RuleNotificationTypeEnum.Satisfied;
                    displayMessage = string.Format("Satified {0} min rest", runtime.Limit.TotalMinutes);
                }
            }

            // Unknown marks a run with nothing to report.
            if (notificationType != RuleNotificationTypeEnum.Unknown)
            {
                // Add is enough here because the earlier removal has already cleared this rule's
                // old entry.
                request.AccumulatedOutput.RuleNotifications.Add(new RuleNotification(
                    notificationType,
                    runtime.RuleCanonicalName,
                    runtime.RuleSetCanonicalName,
                    runtime.WindowId,
                    request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId,
                    offsetTime,
                    displayMessage
                    ));
            }

            return result;
        }

    }
}
