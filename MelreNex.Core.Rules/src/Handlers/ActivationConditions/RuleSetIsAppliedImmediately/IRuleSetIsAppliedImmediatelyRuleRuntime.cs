using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.RuleSetIsAppliedImmediately
{
    /// <summary>
    /// Applies the rule set as soon as it is selected.
    /// </summary>
    public interface IRuleSetIsAppliedImmediatelyRuleRuntime : IRuleRuntime
    {
    }
}
