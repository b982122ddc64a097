/*
 * Tracks the start and end of a potential violation of the driving-without-rest limit and reports
 * the earliest one as a rule violation. A potential violation opens only on a Drive entry after
 * the rule's counter has run out. Any other entry, or a Drive entry while time remains, closes an
 * open one at the entry's timestamp. The violation carries the current driving window and duty
 * period window ids.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using System.Linq;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestLimit
{
    public class DrivingWithoutRestViolationHandler : IRuleHandler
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
                return RuleHandlerTypeEnum.Violation;
            }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingWithoutRestWindowRuleRuntime = request.State.Runtime.DrivingWithoutRestLimitRuleRuntime;

            var result = RuleHandlerResult.Create(this);

            // The explicit cast throws InvalidCastException if the request's event is not a
            // LogbookEntryEvent.
            var logbookEntryEvent = (LogbookEntryEvent)request.LogbookEvent;
            var endTimeForRequest = request.TimeForRequest;

            // Start a potential violation if the counter hit zero and a drive event was added
            if (drivingWithoutRestWindowRuleRuntime.Counter.TimeRemaining.IsZero() &&
                drivingWithoutRestWindowRuleRuntime.Counter.WhenTimeRemainingHitZero != null &&
                logbookEntryEvent.EntryEventType == LogbookEntryEventType.Drive)
            {
                // Skipped while a potential violation is already open at the request time, so
                // repeated Drive entries do not open another one.
                if (!drivingWithoutRestWindowRuleRuntime.Counter.PotentialViolations.IsInPotentialViolation(drivingWithoutRestWindowRuleRuntime.RuleCanonicalName, endTimeForRequest))
                {
                    // Chooses the start time. Example: the counter hit zero at 10:00 and the
                    // allowance ran out at 10:15; a Drive entry at 10:30 opens the violation at
                    // 10:30, while one at 10:10 opens it back at 10:00.
                    if (drivingWithoutRestWindowRuleRuntime.Counter.WhenTimeRemainingWithAllowanceHitZero < logbookEntryEvent.EventTimeStamp)
                    {
                        // Now potential violation
                        drivingWithoutRestWindowRuleRuntime.Counter.PotentialViolations.Add(logbookEntryEvent.EventTimeStamp, drivingWithoutRestWindowRuleRuntime.RuleCanonicalName);
                    }
                    else
                    {
                        // Potential violation from when the counter hit zero
                        drivingWithoutRestWindowRuleRuntime.Counter.PotentialViolations.Add(drivingWithoutRestWindowRuleRuntime.Counter.WhenTimeRemainingHitZero.Value, drivingWithoutRestWindowRuleRuntime.RuleCanonicalName);
                    }
                }
            }
            else
            {
                // The potential violation should stop here, if there is one
                drivingWithoutRestWindowRuleRuntime.Counter.PotentialViolations.StopPotentialViolation(drivingWithoutRestWindowRuleRuntime.RuleCanonicalName, logbookEntryEvent.EventTimeStamp);
            }

            // If more than one entry exists for the rule, the one with the earliest Start is used;
            // FirstOrDefault yields null when none exist.
            var earliestPotentialViolation = drivingWithoutRestWindowRuleRuntime.Counter.PotentialViolations.GetForRule(drivingWithoutRestWindowRuleRuntime.RuleCanonicalName).OrderBy(potentialViolation => potentialViolation.Start).FirstOrDefault();

            if (earliestPotentialViolation != null)
            {
                // AddIfNotExists is used because this runs on every request and finds the same
                // earliest start again each time.
                request.AccumulatedOutput.RuleViolations
                    .AddIfNotExists(new RuleViolation(drivingWithoutRestWindowRuleRuntime.RuleSetCanonicalName,
                                                      drivingWithoutRestWindowRuleRuntime.RuleCanonicalName,
                                                      earliestPotentialViolation.Start,
                                                      request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId,
                                                      request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId));
            }

            return result;
        }

        #endregion IRuleHandler implementation
    }
}
