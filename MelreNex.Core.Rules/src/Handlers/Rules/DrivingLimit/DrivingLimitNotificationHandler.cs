/*
 * Builds the driving limit notification for the current logbook event and replaces any
 * notification this rule produced earlier in the run. It reads two runtimes from the shared state.
 * The driving limit counter supplies approaching-limit and breached notifications. Once any rest
 * has been counted, the consecutive rest counter overrides them with rest progress. The result
 * goes into the accumulated output.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowConsecutiveRestRestart;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingLimit
{
    public class DrivingLimitNotificationHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName { get { return RuleCanonicalNameRegistry.DrivingLimit; } }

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
            var drivingWindowLimitRuleRuntime = request.State.Runtime.DrivingLimitRuleRuntime;
            var drivingWindowConsecutiveRestRestartRuleRuntime = request.State.Runtime.DrivingWindowConsecutiveRestRestartRuleRuntime;
            var ruleRunOutput = request.AccumulatedOutput;
            var ruleHandlerResult = RuleHandlerResult.Create(this);

            //notifications
            var equivalentRuleName = drivingWindowLimitRuleRuntime.RuleCanonicalName;

            //Remove existing
            ruleRunOutput.RuleNotifications.RemoveByRule(drivingWindowLimitRuleRuntime.RuleSetCanonicalName, drivingWindowLimitRuleRuntime.RuleCanonicalName);

            // Unknown means there is nothing to report; if neither branch below changes it, no
            // notification is added, so after the removal above the rule has none.
            var timeUntilEvent = TimeSpan.Zero;
            var ruleType = RuleNotificationTypeEnum.Unknown;
            var additionalInformation = "";
            
            // Example: with the 30-minute threshold and 20 minutes remaining, the type is
            // ApproachingLimit with 20 minutes until the event; with 45 minutes remaining nothing
            // is set here.
            if (drivingWindowLimitRuleRuntime.Counter.TimeRemaining
                <= drivingWindowLimitRuleRuntime.ApproachingLimitNotificationThreshold)
            {
                timeUntilEvent = drivingWindowLimitRuleRuntime.Counter.TimeRemaining;
                ruleType = RuleNotificationTypeEnum.ApproachingLimit;

                if (drivingWindowLimitRuleRuntime.Counter.TimeRemaining.IsZero())
                {
                    ruleType = RuleNotificationTypeEnum.LimitBreached;
                }
            }

            // Runs after the limit check, so once any rest time is used it overrides the limit's
            // type, time and text, even when the limit is breached.
            if (drivingWindowConsecutiveRestRestartRuleRuntime.Counter.TimeUsed > TimeSpan.Zero)
            {
                timeUntilEvent = drivingWindowConsecutiveRestRestartRuleRuntime.Counter.TimeRemaining;
                ruleType = RuleNotificationTypeEnum.ApproachingSatisfyingRequirement;
                // TotalHours of a 10-hour counter limit formats as "10", giving "Approaching 10 hr
                // rest"; a fractional limit shows its decimals.
                additionalInformation = string.Format("Approaching {0} hr rest", drivingWindowConsecutiveRestRestartRuleRuntime.Counter.CounterLimit.TotalHours);

                if (drivingWindowConsecutiveRestRestartRuleRuntime.Counter.TimeRemaining.IsZero())
                {
                    ruleType = RuleNotificationTypeEnum.Satisfied;
                    additionalInformation = string.Format("Satisfied {0} hr rest", drivingWindowConsecutiveRestRestartRuleRuntime.Counter.CounterLimit.TotalHours);
                }
            }

            if (ruleType != RuleNotificationTypeEnum.Unknown)
            {
                // The window ids come from the driving window and duty period runtimes, not from
                // the driving limit runtime, so the notification is tied to those periods.
                ruleRunOutput.RuleNotifications.Add(new RuleNotification(ruleType , 
                    equivalentRuleName, drivingWindowLimitRuleRuntime.RuleSetCanonicalName, 
                                        request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId, request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId,
                                        timeUntilEvent, additionalInformation)
                {
                    RuleCanonicalName = drivingWindowLimitRuleRuntime.RuleCanonicalName,
                    RuleSetCanonicalName = drivingWindowLimitRuleRuntime.RuleSetCanonicalName,
                    Type = ruleType,
                    TimeTillEvent = timeUntilEvent
                });
            }

            return ruleHandlerResult;
        }
    }
}
