using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MelreNex.US.Logbook
{
    /// <summary>
    /// An entry's Attributes string is a JSON object of text values, e.g. {"VIOLATION_TYPE":"DRIVING"}.
    /// </summary>
    public static class LogbookAttributes
    {
        /// <summary>
        /// The value under key, or null when the key, or readable attributes, are missing.
        /// </summary>
        public static string GetValue(string attributes, string key)
        {
            if (string.IsNullOrWhiteSpace(attributes))
            {
                return null;
            }
            try
            {
                return (JObject.Parse(attributes)[key] as JValue)?.Value?.ToString();
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        public static string GetAttributeValue(this LogbookEntry entry, string key)
        {
            return GetValue(entry.Attributes, key);
        }
    }
}
