/*
 * Builds rule runtimes, either for one canonical rule name or all at once, and lists the rule
 * names available.
 */
using System.Collections.Generic;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract.Runtime
{
    public interface IRuleRuntimeFactory
    {
        IRuleRuntime CreateRuntimeForRule(RuleCanonicalName ruleCanonicalName);

        IEnumerable<IRuleRuntime> CreateAllInstances();

        IEnumerable<RuleCanonicalName> GetAllRuleNames();
    }
}
