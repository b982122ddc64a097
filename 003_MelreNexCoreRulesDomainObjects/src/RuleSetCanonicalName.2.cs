using System;
using Newtonsoft.Json;

namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// Provide a strongly typed identifier for a rule based on the rule's function.
    /// </summary>
    public class RuleSetCanonicalName : IEquatable<RuleSetCanonicalName>, IComparable<RuleSetCanonicalName>
    {
        private readonly string _ruleSetCanonicalName;

        /// <summary>
        /// Create a canonical rule name from the function of the rule, which must not contain whitespace
        /// or dots. Take care that any passed string is globally unique.
        /// </summary>
        public RuleSetCanonicalName(string ruleSetCanonicalName)
        {
            _ruleSetCanonicalName = ruleSetCanonicalName;
        }

        public override string ToString()
        {
            return _ruleSetCanonicalName;
        }

        public bool Equals(RuleSetCanonicalName other)
        {
            // Uses the overloaded != operator, which handles null without reading the field. The
            // ordinal, case-sensitive string comparison treats names that differ only in case as
            // distinct.
            return other != null && _ruleSetCanonicalName == other._ruleSetCanonicalName;
        }

        public int CompareTo(RuleSetCanonicalName other)
        {
            if (other != null && other._ruleSetCanonicalName == _ruleSetCanonicalName)
                return 0;

            return -1;
        }

        public override bool Equals(object obj)
        {
            var c = obj as RuleSetCanonicalName;

            if (c == this)
                return true;

            if (c != null && c._ruleSetCanonicalName == _ruleSetCanonicalName)
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same string that equality compares, so equal names share a hash code; a
            // null name throws here.
            return _ruleSetCanonicalName.GetHashCode();
        }

        /// <summary>
        /// The object casts below keep the null checks from calling this operator again and
        /// recursing.
        /// </summary>
        public static bool operator ==(RuleSetCanonicalName a, RuleSetCanonicalName b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a._ruleSetCanonicalName == b._ruleSetCanonicalName;
        }

        public static bool operator !=(RuleSetCanonicalName a, RuleSetCanonicalName b)
        {
            return !(a == b);
        }
    }
}
