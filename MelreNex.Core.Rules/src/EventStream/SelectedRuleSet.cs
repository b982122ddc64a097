/*
 * Data holder for one chosen rule set: its canonical name, runtime mode, selection time and user
 * parameters.
 */
using System;
using DomainObjects = MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.EventStream
{
    public class SelectedRuleSet
    {
        public DomainObjects.RuleSetCanonicalName RuleSetCanonicalName { get; set; }

        public Contract.Runtime.RuleSetRuntimeModeEnum Mode { get; set; }

        public DateTime SelectedTimeStamp { get; set; }

        /// <summary>
        /// Starts as an empty parameters object, so it is non-null unless a caller assigns null.
        /// </summary>
        public Contract.LogbookRuleSetUserSelectedParameters UserSelectedParameters { get; set; } = new Contract.LogbookRuleSetUserSelectedParameters();

    }
}
