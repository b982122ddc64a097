/*
 * Keeps a RuleExecutorRuntime in line with the rule sets a user selects by adding, removing,
 * syncing to a full selection or reloading. Each call changes the runtime passed in rather than
 * returning a new one.
 */
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.EventStream;
using System.Collections.Generic;

namespace MelreNex.Core.Rules
{
    public interface IRuleExecutorRuntimeManager
    {
        void AddRuleSetToRuntime(SelectedRuleSet selectedRuleSet, RuleExecutorRuntime currentRuntime);
        void RemoveRuleSetFromRuntime(RuleSetCanonicalName ruleSetCanonicalName, RuleExecutorRuntime currentRuntime);
        void UpdateRuntimeToMatchSelectedRuleSets(IEnumerable<SelectedRuleSet> selectedRuleSets, RuleExecutorRuntime currentRuntime);
        void ReloadExistingRuleSetRuntimes(RuleExecutorRuntime currentRuntime);
    }
}
