/*
 * A dictionary keyed by rule-set canonical name that holds, for each rule set, a count of times
 * applied.
 */
using System.Collections.Generic;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.EventStream
{
    public class RuleSetStats : Dictionary<RuleSetCanonicalName, RuleSetStat>
    {

    }


    public class RuleSetStat
    {
       public RuleSetCanonicalName RuleSetCanonicalName { get; set; }
       public int NumberOfTimesApplied { get; set; }
    }
}
