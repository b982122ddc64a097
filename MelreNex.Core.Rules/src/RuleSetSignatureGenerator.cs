/*
 * Builds a signature by sorting the selected configurations by canonical name and joining the
 * names with semicolons, so B,A becomes "A;B" whatever the input order.
 */
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules
{
    public class RuleSetSignatureGenerator : IRuleSetSignatureGenerator
    {
        public string GenerateSignature(IEnumerable<RuleSetConfiguration> selectedRuleSetConfigurations)
        {
            return string.Join(";", selectedRuleSetConfigurations.OrderBy(rs => rs.RuleSetCanonicalName).Select(rs => $"{rs.RuleSetCanonicalName}").ToArray());
        }
    }
}
