/*
 * Kinds of rule notification, from approaching a limit to satisfying a requirement; RuleSatisfied
 * is an alias of Satisfied.
 */
namespace MelreNex.Core.Rules.Contract
{
    public enum RuleNotificationTypeEnum
    {
        Unknown,
        ApproachingLimit,
        LimitBreached,
        ApproachingSatisfyingRequirement,
        Satisfied,
        ApproachingRuleSetAutoActivate,
        NewLogbookCounter,
        RuleSatisfied = Satisfied
    }
}
