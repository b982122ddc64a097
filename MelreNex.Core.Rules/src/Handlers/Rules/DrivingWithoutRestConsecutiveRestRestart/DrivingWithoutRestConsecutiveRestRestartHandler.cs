/*
 * Links consecutive rest to the driving-without-rest window. Once the consecutive-rest counter has
 * no time remaining, the driving-without-rest counter is reset. When the current entry is not one
 * of the rest states, the consecutive-rest counter itself is reset.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestConsecutiveRestRestart
{
    public class DrivingWithoutRestConsecutiveRestRestartHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return DomainObjects.RuleCanonicalNameRegistry.DrivingWithoutRestConsecutiveRestRestart; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.Restart; }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingWithoutRestConsecutiveRestRuleRuntime = request.State.Runtime.DrivingWithoutRestConsecutiveRestRestartRuleRuntime;
            var drivingWithoutRestWindowRuleRuntime = request.State.Runtime.DrivingWithoutRestLimitRuleRuntime;

            // The cast requires a LogbookEntryEvent; another event type throws
            // InvalidCastException.
            return InternalExecute(
                (LogbookEntryEvent) request.LogbookEvent,
                drivingWithoutRestWindowRuleRuntime,
                drivingWithoutRestConsecutiveRestRuleRuntime,
                request.TimeForRequest);
        }

        internal RuleHandlerResult InternalExecute(
            LogbookEntryEvent latestEntry,
            IDrivingWithoutRestLimitRuleRuntime drivingWithoutRestWindowRuleRuntime,
            IDrivingWithoutRestConsecutiveRestRestartRuleRuntime drivingWithoutRestConsecutiveRestRuleRuntime,
            DateTime endTimeForRequest)
        {
            var result = RuleHandlerResult.Create(this);

            // Example: with a 30 minute limit, 30 minutes of off-duty rest leave zero remaining,
            // so the driving-without-rest window starts over.
            if (drivingWithoutRestConsecutiveRestRuleRuntime.Counter.TimeRemaining.IsZero())
            {
                drivingWithoutRestWindowRuleRuntime.ResetCounter();
            }

            // This check comes after the window check, so a completed rest still restarts the
            // window even when this entry is a drive that ends the rest.
            if (drivingWithoutRestConsecutiveRestRuleRuntime.ShouldReset(latestEntry))
            {
                drivingWithoutRestConsecutiveRestRuleRuntime.ResetCounter();
            }

            return result;
        }
    }
}
