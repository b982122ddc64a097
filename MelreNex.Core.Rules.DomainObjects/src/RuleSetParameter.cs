using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// A rule set parameter I think is one of the hearts of the system. They are what define a 'name' or key to access a time span, integer, string, or neutral value.
    /// Rule sets generally use Global Parameters in the first instance. As per the design, rules and conditions can also override a global parameter.
    /// </summary>
    public class RuleSetParameter
    {
        [JsonProperty("name")] public string Name { get; set; }

        [JsonProperty("value")] public string Value { get; set; }

        [JsonProperty("options")] public string[] Options { get; set; }

        [JsonProperty("usedByUi")] public bool IsUsedByUI { get; set; }

        public RuleSetParameter DeepCopy()
        {
            // Options is an array and is shared with the original, not copied.
            return (RuleSetParameter) MemberwiseClone();
        }
    }

    /// <summary>
    /// A collection to hold rule set parameters, enhanced with a few methods.
    /// </summary>
    public class RuleSetParameters : List<RuleSetParameter>
    {
        public RuleSetParameters() { }

        /// <summary>
        /// Accept a <see cref="RuleSetParameter"/> enumeration, for the base constructor.
        /// </summary>
        /// <param name="parameters">An <see cref="IEnumerable{RuleSetParameter}"/>.</param>
        public RuleSetParameters(IEnumerable<RuleSetParameter> parameters) : base(parameters) { }

        public RuleSetParameters DeepCopy()
        {
            return new RuleSetParameters(this.Select(p => p.DeepCopy()));
        }

        public bool Contains(string parameterName)
        {
            return this.Any(p => p.Name == parameterName);
        }

        public RuleSetParameter Get(string parameterName)
        {
            return this.FirstOrDefault(p => p.Name == parameterName);
        }

        /// <summary>
        /// Only the first parameter with this name is removed, and the replacement is appended at
        /// the end, so list order changes.
        /// </summary>
        public void AddOrReplace(RuleSetParameter parameter)
        {
            var existingParameter = this.FirstOrDefault(p => p.Name == parameter.Name);
            if (existingParameter != null)
            {
                Remove(existingParameter);
            }
            Add(parameter);
        }
    }
}
