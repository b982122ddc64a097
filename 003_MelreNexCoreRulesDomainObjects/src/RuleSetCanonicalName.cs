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
}
