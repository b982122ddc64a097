using System;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingLimit
{
    /// <summary>
    /// Violation handler for the driving limit. It opens potential violations and records the
    /// earliest one as a violation.
    /// </summary>
    public class DrivingLimitViolationHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName { get { return RuleCanonicalNameRegistry.DrivingLimit; } }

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
            var runtime = request.State.Runtime.DrivingLimitRuleRuntime;
            var ruleRunOutput = request.AccumulatedOutput;
            var logbookEvent = (LogbookEntryEvent) request.LogbookEvent;
            var endTimeForRequest = request.TimeForRequest;
            var ruleHandlerResult = RuleHandlerResult.Create(this);

            //Add new violations where appropriate
            //If event is 'drive', add a new potential violation start, only if no potential violation has been started before the time hit zero/violation allowance
            if (runtime.Counter.TimeRemainingWithAllowance.IsZero() 
                && (runtime.Counter.WhenTimeRemainingWithAllowanceHitZero != null)
                && logbookEvent.EntryEventType == LogbookEntryEventType.Drive)
            {
                // An open potential violation is left alone, which keeps its original start time.
                if (runtime.Counter.PotentialViolations.IsInPotentialViolation(runtime.RuleCanonicalName, endTimeForRequest))
                {
                    //Do nothing since there are existing potential violations
                }
                else if (runtime.Counter.WhenTimeRemainingWithAllowanceHitZero < logbookEvent.EventTimeStamp)
                {
                    //Start using the event time as the potential violation start (due to violation allowance)
                    runtime.Counter.PotentialViolations.Add(logbookEvent.EventTimeStamp, runtime.RuleCanonicalName);
                }
                else
                {
                    //use the time the counter worked out its potential violation
                    var start = (DateTime) runtime.Counter.WhenTimeRemainingWithAllowanceHitZero;
                    runtime.Counter.PotentialViolations.Add(start, runtime.RuleCanonicalName);
                }
            }
            else
            {
                //Stop any existing potential violation at this event,
                //because this must mean that a violation didn't eventuate here
                runtime.Counter.PotentialViolations.StopPotentialViolation(runtime.RuleCanonicalName, logbookEvent.EventTimeStamp);
            }

            //find first potential violation and record it as a violation
            var firstPotentialViolation = runtime.Counter.PotentialViolations.GetForRule(runtime.RuleCanonicalName).OrderBy(potentialViolation => potentialViolation.Start).FirstOrDefault();
            if (firstPotentialViolation != null)
            {
                ruleRunOutput.RuleViolations.AddIfNotExists(new RuleViolation(
                    runtime.RuleSetCanonicalName, runtime.RuleCanonicalName,
                    firstPotentialViolation.Start, request.State.Runtime.DrivingWindowLimitRuleRuntime.WindowId, 
                    request.State.Runtime.DutyPeriodLimitRuleRuntime.WindowId));
            }

            return ruleHandlerResult;
        }
    }
}
