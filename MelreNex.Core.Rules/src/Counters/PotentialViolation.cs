/*
 * A possible rule-violation interval; End stays DateTime.MaxValue while it is open, which is what
 * IsStopped tests.
 */
using System;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Counters
{
    public class PotentialViolation
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; } = DateTime.MaxValue;
        public RuleCanonicalName RuleCanonicalName { get; set; }
        public bool IsStopped => End != DateTime.MaxValue;
    }
}
