using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// These are the rule set canonical names understood by the system.
    /// </summary>
    public class RuleSetCanonicalNameJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JValue.FromObject(value.ToString()).WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jValue = JToken.Load(reader);

            var property = typeof(RuleSetCanonicalNameRegistry)
                .GetRuntimeProperty(jValue.Value<string>());
            // A known name returns the shared registry instance; otherwise a new, unregistered
            // name is built from the same string.
            if (property != null) return property.GetValue(null);
            return new RuleSetCanonicalName(jValue.Value<string>());
        }

        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof (RuleSetCanonicalName) || objectType == typeof (string);
        }
    }

    /// <summary>
    /// This is the names of the root rule sets that can be used.
    /// </summary>
    public static class RuleSetCanonicalNameRegistry
    {
        /// <summary>
        /// The string value must stay equal to the property name, since deserialization looks the
        /// property up by that string.
        /// </summary>
        public static RuleSetCanonicalName InterstatePropertyBaseline { get; } =
            new RuleSetCanonicalName(nameof(InterstatePropertyBaseline));

        public static RuleSetCanonicalName ShortHaulPropertyExemption { get; } =
            new RuleSetCanonicalName(nameof(ShortHaulPropertyExemption));

        public static RuleSetCanonicalName SixteenHourPropertyExemption { get; } =
            new RuleSetCanonicalName(nameof(SixteenHourPropertyExemption));
    }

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
