/*
 * Restart step of the consecutive rest rule. When enough consecutive rest has built up, it
 * restarts the driving window at the moment the rest counter reached zero remaining. It then
 * resets the rest counter whenever the current event is not a rest state.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowConsecutiveRestRestart
{
    public class DrivingWindowConsecutiveRestRestartHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName { get { return RuleCanonicalNameRegistry.DrivingWindowConsecutiveRestRestart; } }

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
            var drivingWindowConsecutiveRestRuleRuntime = request.State.Runtime.DrivingWindowConsecutiveRestRestartRuleRuntime;
            return InternalExecute((LogbookEntryEvent)request.LogbookEvent, request.State.Runtime.DrivingWindowLimitRuleRuntime, drivingWindowConsecutiveRestRuleRuntime, request.AccumulatedOutput);
        }

        internal RuleHandlerResult InternalExecute
        (
            LogbookEntryEvent logbookEntryEvent,
            IDrivingWindowLimitRuleRuntime drivingWindowRuleRuntime,
            IDrivingWindowConsecutiveRestRestartRuleRuntime drivingWindowConsecutiveRestRuleRuntime,
            RuleExecutorAccumulatedOutput accumulatedOutput
        )
        {
            var ruleHandlerResult = RuleHandlerResult.Create(this);

            //restart must due to completion of its own counter in-tandem with the driving window
            if (drivingWindowConsecutiveRestRuleRuntime.Counter.TimeRemaining.IsZero())
            {
                // Both zero remaining time and a recorded hit time are required; without the
                // timestamp there is no point to restart from.
                if (drivingWindowConsecutiveRestRuleRuntime.Counter.WhenTimeRemainingHitZero.HasValue)
                {
                    // The restart uses the time the requirement was met, not the event time; if
                    // the rest limit was reached two hours before this event, the window restarts
                    // two hours earlier.
                    drivingWindowRuleRuntime.RestartAfterApplicableRest(drivingWindowConsecutiveRestRuleRuntime.Counter.WhenTimeRemainingHitZero.Value);
                }
            }

            //reset irrespective
            if (drivingWindowConsecutiveRestRuleRuntime.ShouldReset(logbookEntryEvent))
            {
                // Runs after the restart check, so the counter's hit time is read before the
                // reset; any non-rest event ends the consecutive run whether or not a restart
                // happened.
                drivingWindowConsecutiveRestRuleRuntime.ResetCounter();
            }

            return ruleHandlerResult;
        }
    }
}
