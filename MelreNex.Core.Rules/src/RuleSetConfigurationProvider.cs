/*
 * Looks up a rule set configuration by canonical name. Get rebuilds a dictionary from the list on
 * every call, so a duplicate name throws ArgumentException and a missing name throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules
{
    public class RuleSetConfigurationProvider : IRuleSetConfigurationProvider
    {
        public List<RuleSetConfiguration> RuleSetConfigurations { get; set; } = new List<RuleSetConfiguration>();

        public RuleSetConfiguration Get(RuleSetCanonicalName ruleSetCanonicalName)
        {
            return RuleSetConfigurations.ToDictionary(c => c.RuleSetCanonicalName)[ruleSetCanonicalName];
        }
    }
}
