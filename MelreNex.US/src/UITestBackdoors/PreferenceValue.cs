/*
 * Name and typed value of one preference, serializable with Json.NET. Each typed constructor sets
 * Name, records the kind in Type and fills only the matching value property, leaving the others at
 * their defaults; readers use Type to know which property holds the value.
 */
using System;
using Newtonsoft.Json;

namespace MelreNex.US.UITestBackdoors
{
    public class PreferenceValue
    {
        /// <summary>
        /// Json.NET uses this empty constructor and then sets properties, so Type and the value
        /// come straight from the JSON.
        /// </summary>
        [JsonConstructor]
        public PreferenceValue() { }

        public PreferenceValue(string name, float value)
        {
            this.Name = name;
            this.Type = PreferenceType.Float;
            this.FloatValue = value;
        }

        public PreferenceValue(string name, long value)
        {
            this.Name = name;
            this.Type = PreferenceType.Long;
            this.LongValue = value;
        }

        public PreferenceValue(string name, string value)
        {
            this.Name = name;
            this.Type = PreferenceType.String;
            this.StringValue = value;
        }

        public PreferenceValue(string name, bool value)
        {
            this.Name = name;
            this.Type = PreferenceType.Boolean;
            this.BooleanValue = value;
        }

        public PreferenceValue(string name, int value)
        {
            this.Name = name;
            this.Type = PreferenceType.Int;
            this.IntValue = value;
        }

        public string Name { get; set; }
        public PreferenceType Type { get; set; }
        public float FloatValue { get; set; }
        public long LongValue { get; set; }
        public string StringValue { get; set; }
        public bool BooleanValue { get; set; }
        public int IntValue { get; set; }
    }
}
