/*
 * Holds the parameter values a driver chose for a rule set as a list. A rule can pick out the
 * values that reach it, and the whole list can be copied entry by entry.
 */
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// A parameter value the driver chose when selecting a rule set. With no RuleCanonicalName it
    /// applies to every rule of the rule set.
    /// </summary>
    public class LogbookRuleSetUserSelectedParameter
    {
        public RuleCanonicalName RuleCanonicalName { get; set; }
        public string ParameterName { get; set; }
        public string Value { get; set; }
    }

    public class LogbookRuleSetUserSelectedParameters : List<LogbookRuleSetUserSelectedParameter>
    {
        public LogbookRuleSetUserSelectedParameters()
        {
        }

        public LogbookRuleSetUserSelectedParameters(IEnumerable<LogbookRuleSetUserSelectedParameter> parameters) : base(parameters)
        {
        }

        /// <summary>
        /// Keeps list order and is evaluated lazily. For rule X, a list whose entries name null, X
        /// and Y yields the first two. Later changes to the list show up when the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<LogbookRuleSetUserSelectedParameter> ForRule(RuleCanonicalName ruleCanonicalName)
        {
            return this.Where(p => p.RuleCanonicalName == null || p.RuleCanonicalName == ruleCanonicalName);
        }

        public LogbookRuleSetUserSelectedParameters DeepCopy()
        {
            // Builds new parameter objects, so editing an entry in the copy leaves the original's
            // entry unchanged. RuleCanonicalName is carried over as it is, not cloned.
            return new LogbookRuleSetUserSelectedParameters(this.Select(p => new LogbookRuleSetUserSelectedParameter
            {
                RuleCanonicalName = p.RuleCanonicalName,
                ParameterName = p.ParameterName,
                Value = p.Value
            }));
        }
    }
}
