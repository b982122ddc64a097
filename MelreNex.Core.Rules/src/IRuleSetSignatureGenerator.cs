/*
 * Produces one string signature that summarises a collection of selected rule set configurations.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using System.Collections.Generic;

namespace MelreNex.Core.Rules
{
    public interface IRuleSetSignatureGenerator
    {
        string GenerateSignature(IEnumerable<RuleSetConfiguration> selectedRuleSetConfigurations);
    }
}
