/*
 * Categorises rules by role; Rest is an alias of RestRestart and shares its value.
 */
namespace MelreNex.Core.Rules.Contract.Runtime
{
    public enum RuleTypeEnum
    {
        General,
        WindowLimit,
        RestRestart,
        RuleSetCondition,
        RuleSetActivationCondition,
        Rest = RestRestart
    }
}
