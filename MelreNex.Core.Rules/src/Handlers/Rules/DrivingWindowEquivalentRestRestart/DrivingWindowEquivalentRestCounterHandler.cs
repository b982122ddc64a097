/*
 * Counter step of the equivalent rest restart rule. For each logbook event it resets the
 * equivalent rest counters if the driving window has changed. It then passes the event to the
 * counter runtime with the current window id. Execute takes the runtimes from the request state,
 * and InternalExecute works through their interfaces.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    public class DrivingWindowEquivalentRestCounterHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName { get { return RuleCanonicalNameRegistry.DrivingWindowEquivalentRestRestart; } }

        public RuleHandlerTypeEnum HandlerType { get { return RuleHandlerTypeEnum.Counter; } }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            //require runtime and handler request parameters
            var counterManager = request.State.Runtime.DrivingWindowEquivalentRestRestartRuleRuntime;
            var drivingWindowRuleRuntime = request.State.Runtime.DrivingWindowLimitRuleRuntime;

            //get handler request typecast
            return InternalExecute((LogbookEntryEvent)request.LogbookEvent, request.TimeForRequest, drivingWindowRuleRuntime, counterManager);
        }

        internal RuleHandlerResult InternalExecute
        (
            LogbookEntryEvent logbookEntryEvent,
            DateTime endTimeForRequest,
            IDrivingWindowLimitRuleRuntime drivingWindowRuleRuntime,
            IDrivingWindowEquivalentRestRestartRuleRuntime counterManager
        )
        {
            var handlerOutput = RuleHandlerResult.Create(this);
            // Must come before Increment so time from an earlier driving window is not added to
            // the new window's counters.
            counterManager.ResetIfDrivingWindowChanged(drivingWindowRuleRuntime);
            // There is no state filter here; the runtime's Increment decides whether and how the
            // event counts.
            counterManager.Increment(logbookEntryEvent, endTimeForRequest, drivingWindowRuleRuntime.WindowId);
            return handlerOutput;
        }
    }
}
