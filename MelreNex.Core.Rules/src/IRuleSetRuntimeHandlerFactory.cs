/*
 * Builds ordered handler lists: rule handlers for a set of rule runtimes, and condition or
 * activation-condition handlers for one rule set runtime.
 */
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules
{
    public interface IRuleSetRuntimeHandlerFactory
    {
        List<RuleRuntimeHandler> GetOrderedRuleHandlers(RuleRuntimes ruleRuntimes);
        List<RuleRuntimeHandler> GetOrderedConditionHandlers(IRuleSetRuntime ruleSetRuntime);
        List<RuleRuntimeHandler> GetOrderedActivationConditionHandlers(IRuleSetRuntime ruleSetRuntime);
    }
}
