/*
 * Builds up consecutive rest time toward restarting the driving-without-rest window. Execute takes
 * the consecutive-rest runtime and the driving-without-rest window runtime from shared state and
 * passes them, with the entry and request time, to InternalExecute. There the rest counter is
 * first reset if its dependent window has changed and started. It is then incremented only while
 * that window's counter is running and the entry is one of the accepted rest states.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestLimit;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestConsecutiveRestRestart
{
    public class DrivingWithoutRestConsecutiveRestCounterHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return DomainObjects.RuleCanonicalNameRegistry.DrivingWithoutRestConsecutiveRestRestart; }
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
            var drivingWithoutRestConsecutiveRestRuleRuntime = request.State.Runtime.DrivingWithoutRestConsecutiveRestRestartRuleRuntime;
            var drivingWithoutRestWindowRuleRuntime = request.State.Runtime.DrivingWithoutRestLimitRuleRuntime;

            // The cast requires the request's event to be a LogbookEntryEvent; any other type
            // throws InvalidCastException.
            return InternalExecute(
                (LogbookEntryEvent) request.LogbookEvent,
                request.TimeForRequest,
                drivingWithoutRestWindowRuleRuntime,
                drivingWithoutRestConsecutiveRestRuleRuntime,
                request.State.Runtime.DutyPeriodLimitRuleRuntime);
        }

        internal RuleHandlerResult InternalExecute(
            LogbookEntryEvent logbookEntryEvent,
            DateTime endTimeForRequest,
            IDrivingWithoutRestLimitRuleRuntime drivingWithoutRestWindowRuleRuntime,
            IDrivingWithoutRestConsecutiveRestRestartRuleRuntime drivingWithoutRestConsecutiveRestRuleRuntime,
            IDutyPeriodLimitRuleRuntime dutyPeriodLimitRuleRuntime)
        {
            var result = RuleHandlerResult.Create(this);

            // The reset comes first, so rest built up under an old window is not counted toward
            // the new one.
            drivingWithoutRestConsecutiveRestRuleRuntime.ResetIfDependentWindowHasChangedAndHasStarted(drivingWithoutRestWindowRuleRuntime);

            // Rest taken before the driving-without-rest window starts is not counted. For
            // example, off duty at the start of a shift leaves the rest counter unchanged.
            if (
                drivingWithoutRestWindowRuleRuntime.Counter.IsStarted && 
                drivingWithoutRestConsecutiveRestRuleRuntime.ShouldIncrement(logbookEntryEvent))
            {
                // The increment runs up to the request time and is tied to the current
                // driving-without-rest window id.
                drivingWithoutRestConsecutiveRestRuleRuntime.IncrementCounter(logbookEntryEvent, endTimeForRequest, 
                    drivingWithoutRestWindowRuleRuntime.WindowId
                    );
            }

            return result;
        }
    }
}
