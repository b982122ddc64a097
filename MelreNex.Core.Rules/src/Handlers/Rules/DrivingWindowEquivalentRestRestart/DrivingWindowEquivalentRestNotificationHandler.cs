/*
 * Rebuilds this rule's single notification on each run from the rule runtime's main counter. Any
 * earlier notification for the rule set and rule is removed first. An "approaching" notice
 * carrying the remaining time is added once the counter has used any time, and a "satisfied"
 * notice once its remaining time is zero. When no time has been used, nothing is added, so the
 * earlier notice simply disappears.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using Newtonsoft.Json;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    public class DrivingWindowEquivalentRestNotificationHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName => RuleCanonicalNameRegistry.DrivingWindowEquivalentRestRestart;

        public RuleHandlerTypeEnum HandlerType => RuleHandlerTypeEnum.Notification;

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var runtime = request.State.Runtime.DrivingWindowEquivalentRestRestartRuleRuntime;
            var retVal = RuleHandlerResult.Create(this);
            
            // Removing first means each run replaces this rule's earlier output instead of adding
            // to it.
            request.AccumulatedOutput.RuleNotifications.RemoveByRule(runtime.RuleSetCanonicalName, runtime.RuleCanonicalName);

            var timeRemaining = TimeSpan.Zero;
            var notificationType = RuleNotificationTypeEnum.Unknown;
            var notificationMessage = "";
            
            // Example: 3h used with 5h remaining gives `ApproachingSatisfyingRequirement` carrying
            // 5h. Zero remaining gives `Satisfied` carrying a zero time.
            if (runtime.Counter.TimeUsed > TimeSpan.Zero)
            {
                timeRemaining = runtime.Counter.TimeRemaining;
                notificationType = RuleNotificationTypeEnum.ApproachingSatisfyingRequirement;
                notificationMessage = "Approaching split-sleeper";

                if (runtime.Counter.TimeRemaining.IsZero())
                {
                    notificationType = RuleNotificationTypeEnum.Satisfied;
                    notificationMessage = "Satisfied split-sleeper";
                    
                    request.AccumulatedOutput.RuleNotifications.RemoveByRule(runtime.RuleSetCanonicalName, runtime.RuleCanonicalName);
                }
            }

            // `Unknown` here means no time was used, so no notification is added.
            if (notificationType != RuleNotificationTypeEnum.Unknown)
            {
                // The driving window and duty period window ids link the notification to the
                // current windows of those two rules.
                request.AccumulatedOutput.RuleNotifications.Add(new RuleNotification
                (
                    notificationType,
                    RuleCanonicalName,
                    runtime.RuleSetCanonicalName,
                    request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId,
                    request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId,
                    timeRemaining,
                    notificationMessage
                ));
            }

            return retVal;
        }
    }
}
