/*
 * Keeps potential violations for the driving-window rule on its counter and reports the earliest
 * one. A potential violation opens only when the allowance-inclusive remaining time is zero, the
 * moment it hit zero is known, and the event is Drive. Any other event stops the open one at that
 * event's timestamp. When time remains again, all of this rule's potential violations are cleared.
 * While one exists, a RuleViolation starting at the earliest start is added to the accumulated
 * output, tagged with both window ids.
 */
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Extensions;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit
{
    public class DrivingWindowViolationHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.DrivingWindowLimit; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.Violation; }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingWindowLimitRuleRuntime = request.State.Runtime.DrivingWindowLimitRuleRuntime;
            var handlerResult = RuleHandlerResult.Create(this);
            var latestEntry = (LogbookEntryEvent)request.LogbookEvent;
            var endTimeForRequest = request.TimeForRequest;

            // Once time remains, for example after a reset or an offset, earlier potential
            // violations are discarded so they are no longer reported.
            if (!drivingWindowLimitRuleRuntime.Counter.TimeRemainingWithAllowance.IsZero())
            {
                drivingWindowLimitRuleRuntime.Counter.PotentialViolations.ClearForRule(drivingWindowLimitRuleRuntime.RuleCanonicalName);
            }

            // All three conditions are needed; reaching zero in a non-driving state opens nothing,
            // because only driving past the window counts.
            if (drivingWindowLimitRuleRuntime.Counter.TimeRemainingWithAllowance.IsZero() &&
                drivingWindowLimitRuleRuntime.Counter.WhenTimeRemainingWithAllowanceHitZero != null &&
                latestEntry.EntryEventType == LogbookEntryEventType.Drive
                )
            {
                // Keeps a second potential violation from opening while one is already open at the
                // request time.
                if(!drivingWindowLimitRuleRuntime.Counter.PotentialViolations.IsInPotentialViolation(drivingWindowLimitRuleRuntime.RuleCanonicalName, endTimeForRequest))
                {
                    // The start is the later of the zero time and the event time. Example: zero at
                    // 10:00 with driving resumed at 10:30 starts at 10:30; a drive that began at
                    // 09:00 and ran past 10:00 starts at 10:00.
                    if(drivingWindowLimitRuleRuntime.Counter.WhenTimeRemainingWithAllowanceHitZero < latestEntry.EventTimeStamp)
                    {
                        drivingWindowLimitRuleRuntime.Counter.PotentialViolations.Add(latestEntry.EventTimeStamp,
                                                                                      drivingWindowLimitRuleRuntime.
                                                                                          RuleCanonicalName);
                    }
                    else
                    {
                        drivingWindowLimitRuleRuntime.Counter.PotentialViolations.Add(
                            drivingWindowLimitRuleRuntime.Counter.WhenTimeRemainingWithAllowanceHitZero.Value,
                            drivingWindowLimitRuleRuntime.RuleCanonicalName);
                    }
                }
                
            }
            else
            {
                // Also reached for non-Drive events at zero, which ends an open potential
                // violation when driving stops.
                drivingWindowLimitRuleRuntime.Counter.PotentialViolations.StopPotentialViolation(drivingWindowLimitRuleRuntime.RuleCanonicalName, latestEntry.EventTimeStamp);
            }

            // Only the earliest start is reported, so several potential violations in one window
            // yield a single violation time.
            var firstPotentialViolation = drivingWindowLimitRuleRuntime.Counter.PotentialViolations.GetForRule(drivingWindowLimitRuleRuntime.RuleCanonicalName).OrderBy(potentialViolation => potentialViolation.Start).FirstOrDefault();
            if (firstPotentialViolation != null)
            {
                // This step runs again on later requests while the potential violation exists,
                // which is why AddIfNotExists is used instead of Add.
                request.AccumulatedOutput.RuleViolations.AddIfNotExists(new RuleViolation(drivingWindowLimitRuleRuntime.RuleSetCanonicalName,
                                                                                          drivingWindowLimitRuleRuntime.RuleCanonicalName,
                                                                                          firstPotentialViolation.Start,
                                                                                          request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId,
                                                                                          request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId));
            }

            return handlerResult;
        }
    }
}
