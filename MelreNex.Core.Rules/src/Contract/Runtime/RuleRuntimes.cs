/*
 * A list of rule runtimes that can be looked up by rule canonical name and deep-copied element by
 * element.
 */
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract.Runtime
{
    public class RuleRuntimes : List<IRuleRuntime>
    {
        public RuleRuntimes()
        {
        }

        public RuleRuntimes(IEnumerable<IRuleRuntime> ruleRuntimes) : base(ruleRuntimes)
        {
        }

        public RuleRuntimes DeepCopy()
        {
            return new RuleRuntimes(this.Select(t=>t.DeepCopy()));
        }

        public IRuleRuntime this[RuleCanonicalName ruleCanonicalName]
        {
            // Returns the first match and throws InvalidOperationException when there is none, so
            // check ContainsRuntimeForRule first.
            get { return this.First(rr => rr.RuleCanonicalName == ruleCanonicalName); }
        }

        public bool ContainsRuntimeForRule(RuleCanonicalName ruleCanonicalName)
        {
            return this.Any(rr => rr.RuleCanonicalName == ruleCanonicalName);
        }
    }
}
