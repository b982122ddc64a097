/*
 * Produces the rest progress notification for the consecutive rest restart rule. It removes this
 * rule's previous notification from the accumulated output. It then adds a new one only once some
 * rest time has been counted. That notification reports either progress toward the rest limit or
 * that the limit is met.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowConsecutiveRestRestart
{
    public class DrivingWindowConsecutiveRestNotificationHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName { get { return RuleCanonicalNameRegistry.DrivingWindowConsecutiveRestRestart; } }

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
            var runtime = request.State.Runtime.DrivingWindowConsecutiveRestRestartRuleRuntime;
            var ruleRunOutput = request.AccumulatedOutput;
            var ruleHandlerResult = RuleHandlerResult.Create(this);

            //notifications
            var equivalentRuleName = RuleCanonicalNameRegistry.DrivingWindowConsecutiveRestRestart;

            //Remove existing
            ruleRunOutput.RuleNotifications.RemoveByRule(runtime.RuleSetCanonicalName, runtime.RuleCanonicalName);

            // Unknown means there is nothing to report; with TimeUsed at zero the rule ends up
            // with no notification.
            var timeUntilEvent = TimeSpan.Zero;
            var ruleType = RuleNotificationTypeEnum.Unknown;
            var additionalInformation = "";

            if (runtime.Counter.TimeUsed > TimeSpan.Zero)
            {
                timeUntilEvent = runtime.Counter.TimeRemaining;
                ruleType = RuleNotificationTypeEnum.ApproachingSatisfyingRequirement;
                // The text uses the runtime's Limit, so 10 hours gives "Approaching 10 hr rest",
                // and the counter's remaining time becomes the time until the event.
                additionalInformation = string.Format("Approaching {0} hr rest", runtime.Limit.TotalHours);

                // When nothing remains, the type becomes Satisfied and the same limit gives
                // "Satisfied 10 hr rest".
                if (runtime.Counter.TimeRemaining.IsZero())
                {
                    ruleType = RuleNotificationTypeEnum.Satisfied;
                    additionalInformation = string.Format("Satisfied {0} hr rest", runtime.Limit.TotalHours);
                }
            }

            if (ruleType != RuleNotificationTypeEnum.Unknown)
            {
                // The window ids come from the driving window and duty period runtimes, not from
                // this rule's runtime.
                ruleRunOutput.RuleNotifications.Add(new RuleNotification(ruleType,
                    equivalentRuleName, runtime.RuleSetCanonicalName,
                    request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId, 
                    request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId,
                    timeUntilEvent, additionalInformation));
            }

            return ruleHandlerResult;
        }
    }
}
