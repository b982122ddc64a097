/*
 * Counter step of the consecutive rest restart rule. For each logbook event it keeps the rest
 * counter aligned with the current driving window and adds rest time for events in the rule's rest
 * states. Execute pulls the needed runtimes out of the request state and passes them to
 * InternalExecute, which works through their interfaces. Resetting the rest counter when a
 * non-rest event arrives is left to the restart handler.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowConsecutiveRestRestart
{
    public class DrivingWindowConsecutiveRestCounterHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName { get { return RuleCanonicalNameRegistry.DrivingWindowConsecutiveRestRestart; } }

        public RuleHandlerTypeEnum HandlerType { get { return RuleHandlerTypeEnum.Counter; } }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            //require runtime and handler request parameters
            var drivingWindowConsecutiveRestRuleRuntime = request.State.Runtime.DrivingWindowConsecutiveRestRestartRuleRuntime;

            //get handler request typecast
            return InternalExecute((LogbookEntryEvent)request.LogbookEvent, request.TimeForRequest,
                request.State.Runtime.DrivingWindowLimitRuleRuntime,
                request.State.Runtime.DutyPeriodLimitRuleRuntime,
                drivingWindowConsecutiveRestRuleRuntime, request.AccumulatedOutput);
        }

        internal RuleHandlerResult InternalExecute
        (
            LogbookEntryEvent logbookEntryEvent,
            DateTime endTimeForRequest,
            IDrivingWindowLimitRuleRuntime drivingWindowRuleRuntime,
            IDutyPeriodLimitRuleRuntime dutyPeriodLimitRuleRuntime,
            IDrivingWindowConsecutiveRestRestartRuleRuntime drivingWindowConsecutiveRestRuleRuntime,
            RuleExecutorAccumulatedOutput accumulatedOutput
        )
        {
            var handlerOutput = RuleHandlerResult.Create(this);
            // Runs before incrementing so that, when the driving window has changed and started,
            // rest time goes into a fresh counter rather than one from the previous window.
            drivingWindowConsecutiveRestRuleRuntime.ResetIfDependentWindowHasChangedAndHasStarted(drivingWindowRuleRuntime);

            if (drivingWindowConsecutiveRestRuleRuntime.ShouldIncrement(logbookEntryEvent))
            {
                // The driving window id is passed so the counted rest is tied to the current
                // window.
                drivingWindowConsecutiveRestRuleRuntime.IncrementCounter(logbookEntryEvent,
                    endTimeForRequest,
                    drivingWindowRuleRuntime.WindowId);
            }
            // NOTE: We do not want counter reset here

            return handlerOutput;
        }
    }
}
