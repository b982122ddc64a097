/*
 * Pulls an existing rule set's start time back to the start of the current driving window, then
 * asks for reprocessing from there. The start only ever moves earlier, and only when the shared
 * driving-window counter has a recorded start.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.ReprocessFromStartOfDrivingWindowWhenSelected
{
    public class ReprocessFromStartOfDrivingWindowWhenSelectedHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return DomainObjects.RuleCanonicalNameRegistry.ReprocessFromStartOfDrivingWindowWhenSelected; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.RuleSetCondition; }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var result = RuleHandlerResult.Create(this);

            var ruleSetRuntime = request.RuleSetRuntime; //existing rule set runtime
            var drivingWindow = request.State.Runtime.DrivingWindowLimitRuleRuntime;

            // Example: the window started two hours before the rule set, so the rule set start
            // moves back two hours. If the rule set started earlier than the window, or the
            // counter has no start, nothing changes.
            if (drivingWindow.Counter.WhenStarted != null && ruleSetRuntime.StartedDateTime > drivingWindow.Counter.WhenStarted)
            {
                ruleSetRuntime.StartedDateTime = drivingWindow.Counter.WhenStarted.Value;

                // This assigns the flag on the Signal that Create returned, replacing its value
                // rather than adding to it.
                result.Signal.SignalType = SignalTypeEnum.ReprocessFromStartOfDrivingWindow;
            }

            return result;
        }
    }
}
