using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.CanOnlyUseANumberOfTimesPerDutyPeriod
{
    /// <summary>
    /// This rule does not have a counter. It does use the watch of teh current time to ensure
    /// sure it's useAgain duration doesn't expire.
    /// </summary>
    public interface ICanOnlyUseANumberOfTimesPerDutyPeriodRuleRuntime : IRuleRuntime
    {
        /// <summary>
        /// The max number of times this rule can be used within a duty period.
        /// </summary>
        int MaxNumberOfTimes {get;}
    }
}
