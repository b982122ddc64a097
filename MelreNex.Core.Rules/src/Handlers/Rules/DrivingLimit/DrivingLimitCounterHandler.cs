/*
 * Advances the driving-limit counter for each logbook event and ties it to the current driving
 * window. Execute takes the driving-limit, driving-window and duty-period runtimes from shared
 * state and passes them to InternalExecute. That method resets the counter if its window changed,
 * starts it if needed, then increments it.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingLimit
{
    public class DrivingLimitCounterHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return DomainObjects.RuleCanonicalNameRegistry.DrivingLimit; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.Counter; }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingLimitRuleRuntime = request.State.Runtime.DrivingLimitRuleRuntime;

            // A logbook event that is not a LogbookEntryEvent makes this cast throw
            // InvalidCastException.
            return InternalExecute(
                (LogbookEntryEvent) request.LogbookEvent,
                request.TimeForRequest,
                drivingLimitRuleRuntime,
                request.State.Runtime.DrivingWindowLimitRuleRuntime,
                request.State.Runtime.DutyPeriodLimitRuleRuntime);
        }

        internal RuleHandlerResult InternalExecute(
            LogbookEntryEvent logbookEntryEvent, 
            DateTime endTimeForRequest,
            IDrivingLimitRuleRuntime drivingLimitRuleRuntime,
            IDrivingWindowLimitRuleRuntime drivingWindowRuleRuntime,
            IDutyPeriodLimitRuleRuntime dutyPeriodLimitRuleRuntime)
        {
            var result = RuleHandlerResult.Create(this);

            // This runs before the start check, so that check sees the counter as it is after any
            // reset for a new driving window.
            drivingLimitRuleRuntime.ResetIfDependentWindowHasChanged(drivingWindowRuleRuntime);

            // The counter starts at the event's own timestamp, not the request time, and only if
            // it is not already running.
            if (drivingLimitRuleRuntime.Counter.IsStarted == false && drivingLimitRuleRuntime.ShouldStartNewWindow(logbookEntryEvent))
            {
                drivingLimitRuleRuntime.StartCounter(logbookEntryEvent.EventTimeStamp, drivingWindowRuleRuntime.WindowId);
            }

            // Starting and incrementing are separate checks, so the event that starts the counter
            // can also be counted in the same call.
            if (drivingLimitRuleRuntime.ShouldIncrement(logbookEntryEvent))
            {
                drivingLimitRuleRuntime.IncrementCounter(logbookEntryEvent, endTimeForRequest,
                    drivingWindowRuleRuntime.WindowId
                    );
            }

            return result;
        }
    }
}
