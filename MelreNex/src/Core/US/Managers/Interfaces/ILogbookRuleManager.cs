using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Managers.Interfaces
{
    /// <summary>
    /// The rule set configurations, the rule in force and the rule sets the driver applied.
    /// </summary>
    public interface ILogbookRuleManager
    {
        IEnumerable<RuleSetConfiguration> RuleSetConfigurations { get; }

        IEnumerable<ExecutorRuleSetUserEvent> AppliedRulesetUserEvents { get; }

        LogbookRuleModel CurrentRule { get; }

        RuleSetConfiguration GetRuleSetConfiguration(RuleSetCanonicalName ruleSetCanonicalName);
    }
}
