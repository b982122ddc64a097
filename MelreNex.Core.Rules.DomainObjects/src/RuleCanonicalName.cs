/*
 * Canonical rule names are string-backed identifiers compared by value, and the converter maps
 * them to and from plain JSON strings. Writing emits the wrapped name. Reading uses reflection to
 * look for a static registry property with exactly that name, returning that shared instance when
 * found and otherwise a new instance wrapping the text. Registry values are built with nameof, so
 * each known name round-trips to its registry instance, and unknown names still deserialize and
 * compare equal to any instance holding the same text.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// These are the rule canonical names understood by the system.
    /// </summary>
    public class RuleCanonicalNameJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // ToString returns the wrapped name, so a name serializes as a bare JSON string such
            // as "DrivingLimit".
            JValue.FromObject(value.ToString()).WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jValue = JToken.Load(reader);

            // The lookup is by property name: "DrivingLimit" finds the registry property and
            // returns its shared instance, while "Foo" finds none and falls through to new
            // RuleCanonicalName("Foo").
            var property = typeof(RuleCanonicalNameRegistry)
                .GetRuntimeProperty(jValue.Value<string>());
            if (property != null) return property.GetValue(null);
            return new RuleCanonicalName(jValue.Value<string>());
        }
        
        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof(RuleCanonicalName) || objectType == typeof(string);
        }
    }

    /// <summary>
    /// Each value wraps the text of its own property name via nameof, which is the link ReadJson
    /// relies on, so renaming a property changes its serialized value too.
    /// </summary>
    public static class RuleCanonicalNameRegistry
    {
        public static RuleCanonicalName DutyPeriodLimit { get; } = new RuleCanonicalName(nameof(DutyPeriodLimit));

        public static RuleCanonicalName DutyPeriodConsecutiveRestRestart { get; } =
            new RuleCanonicalName(nameof(DutyPeriodConsecutiveRestRestart));

        public static RuleCanonicalName DrivingWindowLimit { get; } = new RuleCanonicalName(nameof(DrivingWindowLimit));

        public static RuleCanonicalName DrivingWindowConsecutiveRestRestart { get; } =
            new RuleCanonicalName(nameof(DrivingWindowConsecutiveRestRestart));

        public static RuleCanonicalName DrivingWindowEquivalentRestRestart { get; } =
            new RuleCanonicalName(nameof(DrivingWindowEquivalentRestRestart));

        public static RuleCanonicalName DrivingLimit { get; } = new RuleCanonicalName(nameof(DrivingLimit));
        public static RuleCanonicalName DrivingWithoutRestLimit { get; } = new RuleCanonicalName(nameof(DrivingWithoutRestLimit));

        public static RuleCanonicalName DrivingWithoutRestConsecutiveRestRestart { get; } =
            new RuleCanonicalName(nameof(DrivingWithoutRestConsecutiveRestRestart));

        public static RuleCanonicalName DrivingWindowSleeperBerthExclusion { get; } =
            new RuleCanonicalName(nameof(DrivingWindowSleeperBerthExclusion));

        public static RuleCanonicalName CanOnlyUseANumberOfTimesPerDutyPeriod { get; } =
            new RuleCanonicalName(nameof(CanOnlyUseANumberOfTimesPerDutyPeriod));

        public static RuleCanonicalName RuleSetIsAppliedImmediately { get; } =
            new RuleCanonicalName(nameof(RuleSetIsAppliedImmediately));

        public static RuleCanonicalName AutoActivateAtEndOfBaselineDrivingWindow { get; } =
            new RuleCanonicalName(nameof(AutoActivateAtEndOfBaselineDrivingWindow));

        public static RuleCanonicalName ReprocessFromStartOfDrivingWindowWhenSelected { get; } =
            new RuleCanonicalName(nameof(ReprocessFromStartOfDrivingWindowWhenSelected));

        public static RuleCanonicalName DeselectAtEndOfDrivingWindow { get; } =
            new RuleCanonicalName(nameof(DeselectAtEndOfDrivingWindow));
    }

    /// <summary>
    /// Provide a strongly typed identifier for a rule based on the rule's name.
    /// </summary>
    public class RuleCanonicalName : IEquatable<RuleCanonicalName>, IComparable<RuleCanonicalName>
    {
        /// <summary>
        /// This is the only state; equality, hashing and ToString all derive from this string,
        /// which never changes after construction.
        /// </summary>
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
            return other != null && _ruleCanonicalName == other._ruleCanonicalName;
        }

        public int CompareTo(RuleCanonicalName other)
        {
            // Returns 0 only for matching names and -1 in every other case, including null, so the
            // result shows equal versus not equal rather than an order.
            if (other != null && other._ruleCanonicalName == _ruleCanonicalName)
                return 0;

            return -1;
        }

        public override bool Equals(object obj)
        {
            var c = obj as RuleCanonicalName;

            // If obj is not a RuleCanonicalName, the as-cast yields null and the overloaded ==
            // returns false for it, so control reaches the final false.
            if (c == this)
                return true;

            if (c != null && c._ruleCanonicalName == _ruleCanonicalName)
                return true;

            return false;
        }

        public override int GetHashCode()
        {
            // Hashing the wrapped string gives equal names equal hashes, matching Equals, so
            // instances work as dictionary keys.
            return _ruleCanonicalName.GetHashCode();
        }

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

        /// <summary>
        /// Same as the constructor, so it never returns the registry instance, though the result
        /// still compares equal to one with the same name.
        /// </summary>
        public static RuleCanonicalName From(string s)
        {
            return new RuleCanonicalName(s);
        }
    }
}
