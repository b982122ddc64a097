/*
 * Wraps preference values for JSON; the enumerable constructor copies into a new list, while the
 * empty one leaves Values null.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace MelreNex.US.UITestBackdoors
{
    public class PreferenceValues
    {
        [JsonConstructor]
        public PreferenceValues() { }

        public PreferenceValues(IEnumerable<PreferenceValue> values)
        {
            this.Values = values.ToList();
        }

        public List<PreferenceValue> Values { get; set; }
    }
}
