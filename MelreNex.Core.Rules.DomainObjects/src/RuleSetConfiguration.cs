using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MelreNex.Core.Rules.DomainObjects
{
    /// <summary>
    /// A rule set configuration defines what a rule set can be, what parameters are available, and what rules and conditions get
    /// included. This is the main domain object which the new calculation engine works with.
    /// </summary>
    public class RuleSetConfiguration
    {
        /// <summary>
        /// By default there is no RuleSetCanonicalName, until it is explicitly allocated in JSON. This so that a null reference (or
        /// default assignment) means it is not applicable.
        /// </summary>
        [JsonProperty("ruleSetCanonicalName"),
         JsonConverter(typeof (RuleSetCanonicalNameJsonConverter))]
        public RuleSetCanonicalName RuleSetCanonicalName { get; set; }

        [JsonProperty("ruleSetDisplayName")]
        public string RuleSetDisplayName { get; set; }

        [JsonProperty("ruleSetShortDescription")]
        public string RuleSetShortDescription { get; set; }

        [JsonProperty("uiChildOfBaseline")]
        public bool IsUIChildOfBaseline { get; set; }

        [JsonProperty("ruleSetType")]
        public RuleSetType RuleSetType { get; set; }

        /// <summary>
        /// Minimum version for this rule set.
        /// </summary>
        [JsonProperty("minAppVersion")]
        public string MinAppVersion { get; set; }

        /// <summary>
        /// Sometimes we use rule sets to specify deactivations. At that point, the Id of the rule set will be the original
        /// property such as INTERSTATE, EIGHTDAY, HAZMAT, etc. The prefix of 'DEACTIVATE_' will be used for the Id, and also used
        /// to understand a deactivation has been performed. Easier to understand in json vs actually seeing the xml.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Used to sort operation - technically don't need this value, but keep so that it is visible over JSON for debugging.
        /// </summary>
        [JsonProperty("priority")]
        public int Priority { get; set; }

        /// <summary>
        /// A deeeeeeeeeep copy! (new instance, copy the values, and deep copy on all properties that can).
        /// </summary>
        /// <returns></returns>
        public RuleSetConfiguration DeepCopy()
        {
            // MemberwiseClone copies the scalar fields; the four collections below are then
            // replaced so the copy shares no list with the original.
            var r = (RuleSetConfiguration) MemberwiseClone();
            // Throws if AllowedBaselines was set to null, for example by an explicit null in JSON;
            // the same holds for the three lines below.
            r.AllowedBaselines = AllowedBaselines.Select(t => t.DeepCopy()).ToList();
            r.GlobalParameters = GlobalParameters.DeepCopy();
            r.Conditions = Conditions.DeepCopy();
            r.Rules = Rules.DeepCopy();
            return r;
        }

        [JsonProperty("allowedBaselines")]
        public List<AllowedBaseline> AllowedBaselines { get; set; } = new List<AllowedBaseline>();

        [JsonProperty("globalParameters")]
        public RuleSetParameters GlobalParameters { get; set; } = new RuleSetParameters();

        [JsonProperty("conditions")] 
        public RuleSetRules Conditions { get; set; } = new RuleSetRules();

        [JsonProperty("rules")] 
        public RuleSetRules Rules { get; set; } = new RuleSetRules();

        // *******************************************************************
        // *******************************************************************
        // HELPER METHODS
        // i.e. NON CODED JSON VALUES.
        // *******************************************************************
        // *******************************************************************
        public RuleSetRule GetRule(RuleCanonicalName ruleCanonicalName)
        {
            // Returns null when the rule is absent. With duplicate names only the first match is
            // used, and matching uses == on the name type.
            return Rules.FirstOrDefault(r => r.RuleCanonicalName == ruleCanonicalName);
        }

        //WE don't want to be working with strings, we could have 20 rules with parameters called Limit, so we use the canonical name to align it.
        [JsonIgnore]
        public RuleSetConfigurationReader Reader => new RuleSetConfigurationReader(this);
    }
}
