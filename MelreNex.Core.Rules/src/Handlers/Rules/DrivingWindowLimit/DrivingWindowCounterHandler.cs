/*
 * Runs the counter stage of the driving-window rule on each logbook event. Execute pulls the
 * driving-window and duty-period runtimes from the request state and hands them to
 * InternalExecute, which takes them as parameters so it can run without a full request.
 * InternalExecute first realigns the driving-window counter with the duty-period window, then may
 * start the counter, then may add time, in that order. The returned result carries nothing beyond
 * its creation.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit
{
    public class DrivingWindowCounterHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.DrivingWindowLimit; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.Counter; }
        }
    
        public bool ShouldExecute(RuleHandlerRequest request)
        {
            // Runs for every event; the real gating is the runtime's start and increment checks
            // inside InternalExecute.
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingWindowRuleRuntime = request.State.Runtime.DrivingWindowLimitRuleRuntime;
            // The cast assumes the request's event is a LogbookEntryEvent; any other type throws
            // InvalidCastException.
            return InternalExecute((LogbookEntryEvent)request.LogbookEvent, request.TimeForRequest, drivingWindowRuleRuntime, request.AccumulatedOutput, request.State.Runtime.DutyPeriodLimitRuleRuntime);
        }

        internal RuleHandlerResult InternalExecute(LogbookEntryEvent logbookEntryEvent, DateTime endTimeForRequest, IDrivingWindowLimitRuleRuntime drivingWindowRuleRuntime, RuleExecutorAccumulatedOutput accumulatedOutput, IDutyPeriodLimitRuleRuntime dutyPeriodLimitRuleRuntime)
        {
            var handlerResult = RuleHandlerResult.Create(this);
         
            // Runs before the start and increment steps so that both see the counter after any
            // reset caused by a duty-period window change.
            drivingWindowRuleRuntime.ResetIfDependentWindowHasChanged(dutyPeriodLimitRuleRuntime);
  
            // Starting only an unstarted counter keeps the window's start time at the first
            // start-state event; a later Drive or OnDuty event does not move it.
            if (!drivingWindowRuleRuntime.Counter.IsStarted && drivingWindowRuleRuntime.ShouldStartNewWindow(logbookEntryEvent))
            {
                drivingWindowRuleRuntime.StartCounter(logbookEntryEvent.EventTimeStamp, dutyPeriodLimitRuleRuntime.WindowId);
            }

            // Comes after the start step, so the event that just started the counter is also
            // counted in the same call.
            if(drivingWindowRuleRuntime.ShouldIncrement(logbookEntryEvent))
            {
                drivingWindowRuleRuntime.IncrementCounter(logbookEntryEvent, endTimeForRequest, dutyPeriodLimitRuleRuntime.WindowId);
            }

            return handlerResult;
        }
    }
}
