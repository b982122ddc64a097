using System;

namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// Provide a strongly typed identifier for a rule based on the rule's name.
    /// </summary>
    public class RuleCanonicalName : IEquatable<RuleCanonicalName>, IComparable<RuleCanonicalName>
    {
        private readonly string _ruleCanonicalName;

        /// <summary>
        /// Create a canonical rule name from the name of the rule, which must not contain whitespace
        /// or dots. Take care that any passed string is globally unique.
        /// </summary>
        public RuleCanonicalName(string ruleCanonicalName)
        {
            _ruleCanonicalName = ruleCanonicalName;
        }

        public override string ToString()
        {
            return _ruleCanonicalName;
        }

        public bool Equals(RuleCanonicalName other)
        {
            // The != here is the overloaded operator, which returns false for null without reading
            // the field. The string comparison is ordinal and case-sensitive, so names differing
            // only in case are not equal.
            return other != null && _ruleCanonicalName == other._ruleCanonicalName;
        }

        public int CompareTo(RuleCanonicalName other)
        {
            if (other != null && other._ruleCanonicalName == _ruleCanonicalName)
                return 0;

            return -1;
        }

        public override bool Equals(object obj)
        {
            var c = obj as RuleCanonicalName;

            if (c == this)
                return true;

            if (c != null && c._ruleCanonicalName == _ruleCanonicalName)
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same string that equality compares, so equal names share a hash code; a
            // null name throws here.
            return _ruleCanonicalName.GetHashCode();
        }

        /// <summary>
        /// Casting to object below keeps the null checks from calling this operator again and
        /// recursing.
        /// </summary>
        public static bool operator ==(RuleCanonicalName a, RuleCanonicalName b)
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
            return a._ruleCanonicalName == b._ruleCanonicalName;
        }

        public static bool operator !=(RuleCanonicalName a, RuleCanonicalName b)
        {
            return !(a == b);
        }

        public static RuleCanonicalName From(string s)
        {
            return new RuleCanonicalName(s);
        }
    }
}
