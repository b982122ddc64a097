/*
 * Supplies rule set configurations as a settable list of all of them and a lookup of one by
 * canonical name.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.DomainObjects;
using System.Collections.Generic;

namespace MelreNex.Core.Rules
{
    public interface IRuleSetConfigurationProvider
    {
        RuleSetConfiguration Get(RuleSetCanonicalName ruleSetCanonicalName);
        List<RuleSetConfiguration> RuleSetConfigurations { get; set; }
    }
}
