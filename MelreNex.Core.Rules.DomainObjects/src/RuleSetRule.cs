using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;

namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// These are the rule set activation types understood by the system.
    /// </summary>
    public enum RuleSetRuleActivationTypeEnum
    {
        Mandatory = 0,
        NotActivated = 1,
        UseParentRuleConfiguration = 2,
        MayBeActivated = 3,
        Activated = Mandatory,
        Deactivated = NotActivated,
        Inherited = UseParentRuleConfiguration
    }

    /// <summary>
    /// A rule set rule. When a rule set is applied to a given day, if it means a particular 'rule' can be 'deactivated', then the configuration
    /// will say that the rule is deactivated. Similarly, if a rule set means something is activated, then this will have the effect that a rule
    /// is applied.
    /// 
    /// An example rule might be a driving rule - something that can be applied by having a configurable value to decide how long is your maximum.
    /// </summary>
    [DebuggerDisplay("{RuleCanonicalName}, {ActivationType}, {IsUsedByUI}")]
    public class RuleSetRule
    {
        [JsonConverter(typeof (RuleCanonicalNameJsonConverter))]
        [JsonProperty("ruleCanonicalName")]
        public RuleCanonicalName RuleCanonicalName { get; set; }

        // Follow this pattern as there will probably be more fields than these in the future.
        [JsonProperty("ruleDisplayName")]
        public string RuleDisplayName { get; set; }

        [JsonProperty("ruleShortDescription")]
        public string RuleShortDescription { get; set; }

        [JsonProperty("usedByUi")]
        public bool IsUsedByUI { get; set; }

        [JsonProperty("activationType")]
        public RuleSetRuleActivationTypeEnum ActivationType { get; set; }

        // discovered later - we'll use this to show what the option is.
        public string Description { get; set; }

        public RuleSetRule DeepCopy()
        {
            // Description is not copied, so it comes back null on the copy.
            return new RuleSetRule
            {
                RuleCanonicalName = RuleCanonicalName,
                RuleDisplayName = RuleDisplayName,
                RuleShortDescription = RuleShortDescription,
                IsUsedByUI = IsUsedByUI,
                ActivationType = ActivationType,
                Parameters = Parameters?.DeepCopy()
            };
        }

        [JsonProperty("parameters")]
        public RuleSetParameters Parameters { get; set; } = new RuleSetParameters();
    }

    /// <summary>
    /// This one specifies the rule, and optionally parameters to describe how it is meant to be parameterised for this rule set.
    /// </summary>
    public class RuleSetRules : List<RuleSetRule>
    {
        public RuleSetRules() { }
        public RuleSetRules(IEnumerable<RuleSetRule> rules) : base(rules) { }

        public RuleSetRules DeepCopy()
        {
            return new RuleSetRules(this.Select(rule => rule.DeepCopy()));
        }

        public bool Contains(RuleCanonicalName ruleCanonicalName)
        {
            return this.Any(r => r.RuleCanonicalName == ruleCanonicalName);
        }

        public RuleSetRule this[RuleCanonicalName ruleCanonicalName]
        {
            get
            {
                // Throws when no rule matches; use Contains first, or GetRule on the
                // configuration, which returns null.
                return this.First(r => r.RuleCanonicalName == ruleCanonicalName);
            }
        }
    }
}
