/*
 * Two duty-period handlers share the rule runtime's counter. The violation handler opens a
 * potential violation when driving continues after the limit plus allowance is used up, and closes
 * open ones in every other case. It then reports the most recent violation for the rule. The
 * notification handler replaces the rule's notification with one about the duty limit when 30
 * minutes or less remain. If the consecutive rest counter has any time, a notification about that
 * rest takes precedence.
 */
using System;
using System.Linq;
using static MelreNex.Core.Rules.Handlers.Rules.BaseRuleHandler;

namespace MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit
{
    public class DutyPeriodWindowViolationHandler : Contract.IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName => DomainObjects.RuleCanonicalNameRegistry.DutyPeriodLimit;
        public Contract.RuleHandlerTypeEnum HandlerType => Contract.RuleHandlerTypeEnum.Violation;

        public bool ShouldExecute(Contract.RuleHandlerRequest request)
        {
            return true;
        }

        public Contract.RuleHandlerResult Execute(Contract.RuleHandlerRequest request)
        {
            var runtime = request.State.Runtime.DutyPeriodLimitRuleRuntime;
            var result = Contract.RuleHandlerResult.Create(this);
            var entryEvent = (Contract.LogbookEntryEvent)request.LogbookEvent;
            var endTimeForRequest = request.TimeForRequest;

            // A violation needs all three: no time left with the allowance, a recorded crossing
            // time and a Drive event; any other case only closes open violations.
            if (runtime.Counter.TimeRemainingWithAllowance.IsZero() && runtime.Counter.WhenTimeRemainingWithAllowanceHitZero != null
                && entryEvent.EntryEventType == Contract.LogbookEntryEventType.Drive)
            {
                // The check uses the request end time, so a violation that is still open then is
                // not opened again.
                if (runtime.Counter.PotentialViolations.IsInPotentialViolation(runtime.RuleCanonicalName, endTimeForRequest))
                {
                    // Do nothing as we already have a potential violation ongoing
                }
                else if (runtime.Counter.WhenTimeRemainingWithAllowanceHitZero < entryEvent.EventTimeStamp)
                {
                    // When the crossing came before this event, the violation starts at the event:
                    // a limit crossed at 14:00 with driving resumed at 15:00 gives 15:00.
                    runtime.Counter.PotentialViolations.Add(entryEvent.EventTimeStamp, runtime.RuleCanonicalName);
                }
                else
                {
                    // Otherwise the crossing fell within this event's span, so the violation
                    // starts at the crossing: driving from 13:30 with the crossing at 14:00 gives
                    // 14:00.
                    runtime.Counter.PotentialViolations.Add(runtime.Counter.WhenTimeRemainingWithAllowanceHitZero.Value, runtime.RuleCanonicalName);
                }
            }
            else
            {
                // Any open violation for the rule ends at this event's timestamp.
                runtime.Counter.PotentialViolations.StopPotentialViolation(runtime.RuleCanonicalName, entryEvent.EventTimeStamp);
            }
            // Ordered by descending start, so this is the most recent violation for the rule, stopped
            // or open.
            var mostRecentPotentialViolation = runtime.Counter.PotentialViolations.GetForRule(runtime.RuleCanonicalName)
                .OrderByDescending(potentialViolation=> potentialViolation.Start)
                .FirstOrDefault();

            // A stopped violation is still reported, and it carries both the driving window id and
            // the duty-period window id.
            if (mostRecentPotentialViolation != null)
            {
                request.AccumulatedOutput
                    .RuleViolations
                    .AddIfNotExists(new Contract.RuleViolation(runtime.RuleSetCanonicalName, runtime.RuleCanonicalName, mostRecentPotentialViolation.Start,
                        request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId,
                        request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId
                        ));
            }
            return result;
        }
    }

    public class DutyPeriodWindowNotificationHandler : Contract.IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName => DomainObjects.RuleCanonicalNameRegistry.DutyPeriodLimit;
        public Contract.RuleHandlerTypeEnum HandlerType => Contract.RuleHandlerTypeEnum.Notification;

        public bool ShouldExecute(Contract.RuleHandlerRequest request)
        {
            return true;
        }

        public Contract.RuleHandlerResult Execute(Contract.RuleHandlerRequest request)
        {
            var runtime = request.State.Runtime.DutyPeriodLimitRuleRuntime;
            var consecutiveRest = request.State.Runtime.DutyPeriodConsecutiveRestRestartRuleRuntime;
            var result = Contract.RuleHandlerResult.Create(this);

            // Existing notifications for this rule are removed first and at most one is added
            // below, so the output reflects only the current state.
            request.AccumulatedOutput.RuleNotifications.RemoveByRule(runtime.RuleSetCanonicalName, runtime.RuleCanonicalName);

            var timeRemaining = TimeSpan.Zero;
            var notificationType = Contract.RuleNotificationTypeEnum.Unknown;
            var subject = "";

            // With the 30 minute threshold, 20 minutes left gives ApproachingLimit with 20
            // minutes, and none left gives LimitBreached.
            if (runtime.Counter.TimeRemaining <= runtime.ApproachingLimitNotificationThreshold)
            {
                timeRemaining = runtime.Counter.TimeRemaining;
                notificationType = Contract.RuleNotificationTypeEnum.ApproachingLimit;
                if (runtime.Counter.TimeRemaining.IsZero())
                {
                    notificationType = Contract.RuleNotificationTypeEnum.LimitBreached;
                }
            }

            // Once the consecutive rest counter has any time, its notification replaces the
            // duty-limit one, with a subject such as "Approaching 10 hr rest" when its Limit is 10
            // hours.
            if (consecutiveRest.Counter.TimeUsed > TimeSpan.Zero)
            {
                timeRemaining = consecutiveRest.Counter.TimeRemaining;
                notificationType = Contract.RuleNotificationTypeEnum.ApproachingSatisfyingRequirement;
                subject = $"Approaching {consecutiveRest.Limit.TotalHours} hr rest";
                // Zero remaining means the rest requirement is met, which gives Satisfied.
                if (consecutiveRest.Counter.TimeRemaining.IsZero())
                {
                    notificationType = Contract.RuleNotificationTypeEnum.Satisfied;
                    subject = $"Satisfied {consecutiveRest.Limit.TotalHours} hr rest";
                }
            }

            // Unknown means neither case applied, so nothing is added; duty-limit notifications
            // keep an empty subject.
            if (notificationType != Contract.RuleNotificationTypeEnum.Unknown)
            {
                request.AccumulatedOutput.RuleNotifications
                    .Add(new Contract.RuleNotification(notificationType, DomainObjects.RuleCanonicalNameRegistry.DutyPeriodLimit,
                        runtime.RuleSetCanonicalName,
                        request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId,
                        request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId,
                        timeRemaining,
                        subject));
            }
            return result;
        }
    }
}
