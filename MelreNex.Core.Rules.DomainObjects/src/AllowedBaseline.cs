using Newtonsoft.Json;

namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// An allowed baseline that a property rule set can be a child of.
    /// </summary>
    public class AllowedBaseline
    {
        /// <summary>
        /// The baseline is identified by its statutory reference canonical name.
        /// </summary>
        [JsonProperty("ruleSetCanonicalName"),
         JsonConverter(typeof (RuleSetCanonicalNameJsonConverter))]
        public RuleSetCanonicalName RuleSetCanonicalName { get; set; }

        /// <summary>
        /// Performs a deep copy by creating a new instance, copying over values, and using Deep Copy against all attributes where necessary.
        /// </summary>
        /// <returns></returns>
        public AllowedBaseline DeepCopy()
        {
            // A memberwise clone is enough here because the only field is a canonical name
            // reference, which is shared rather than copied; both copies point at the same name
            // instance.
            return (AllowedBaseline) MemberwiseClone();
        }
    }
}
