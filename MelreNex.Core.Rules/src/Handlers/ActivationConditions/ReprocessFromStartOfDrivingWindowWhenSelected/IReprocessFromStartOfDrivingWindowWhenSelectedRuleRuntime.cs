using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.ReprocessFromStartOfDrivingWindowWhenSelected
{
    /// <summary>
    /// Replays from the start of the driving window when the rule set is selected.
    /// </summary>
    public interface IReprocessFromStartOfDrivingWindowWhenSelectedRuleRuntime : IRuleRuntime
    {
    }
}
