/*
 * Runtime state of one selected rule set: its priority, mode, dates, condition rule runtimes and
 * user selections, plus a list type that looks rule sets up by canonical name. Copies duplicate
 * the condition runtimes and share the other reference members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract.Runtime
{
    public class RuleSetRuntime : IRuleSetRuntime
    {
        public RuleSetCanonicalName RuleSetCanonicalName { get; set; }
        public int Priority { get; set; }
        public RuleSetRuntimeModeEnum Mode { get; set; }
        public RuleRuntimes ConditionRuntimes { get; set; } = new RuleRuntimes();
        public DateTime SelectedDateTime { get; set; }
        public DateTime StartedDateTime { get; set; }
        /// <summary>
        /// Get-only, so the list is filled in place rather than replaced.
        /// </summary>
        public LogbookRuleSetUserSelectedParameters UserSelectedParameterAcrossRules { get; } = new LogbookRuleSetUserSelectedParameters();

        public IRuleSetRuntime DeepCopy()
        {
            // The clone shares the UserSelectedParameterAcrossRules list with the original; only
            // ConditionRuntimes is deep-copied.
            var copy = (RuleSetRuntime)MemberwiseClone();
            copy.ConditionRuntimes = ConditionRuntimes.DeepCopy();
            return copy;
        }
    }

    public class RuleSetRuntimes : List<IRuleSetRuntime>
    {
        public RuleSetRuntimes()
        {
        }

        public RuleSetRuntimes(IEnumerable<IRuleSetRuntime> entries) : base(entries)
        {
        }

        public RuleSetRuntimes DeepCopy()
        {
            return new RuleSetRuntimes(this.Select(r => r.DeepCopy()));
        }

        public IRuleSetRuntime this[RuleSetCanonicalName ruleSetCanonicalName]
        {
            // Returns null when no rule set matches, unlike the RuleRuntimes name indexer, which
            // throws.
            get { return this.FirstOrDefault(r => r.RuleSetCanonicalName == ruleSetCanonicalName); }
        }


        /// <summary>
        /// An overload that matches by name, alongside List.Contains, which matches by instance.
        /// </summary>
        public bool Contains(RuleSetCanonicalName ruleSetCanonicalName)
        {
            return this.Any(r => r.RuleSetCanonicalName == ruleSetCanonicalName);
        }
    }
}
