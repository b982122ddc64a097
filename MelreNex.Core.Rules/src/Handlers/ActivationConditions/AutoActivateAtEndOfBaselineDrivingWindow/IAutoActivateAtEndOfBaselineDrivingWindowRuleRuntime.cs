using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.AutoActivateAtEndOfBaselineDrivingWindow
{
    /// <summary>
    /// Activates the rule set when the baseline driving window runs out while driving.
    /// </summary>
    public interface IAutoActivateAtEndOfBaselineDrivingWindowRuleRuntime : IRuleRuntime
    {
    }
}
