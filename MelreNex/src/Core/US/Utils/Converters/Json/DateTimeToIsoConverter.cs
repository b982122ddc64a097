using System;
using MelreNex.US.Time;
using Newtonsoft.Json;

namespace MelreNex.Core.US.Utils.Converters.Json
{
    /// <summary>
    /// Helper class to inject in JsonConvert, to automatically serialize DateTime objects.
    /// </summary>
    public class DateTimeToIsoConverter : Newtonsoft.Json.Converters.DateTimeConverterBase
    {
        /// <inheritdoc />
        /// <summary>
        /// Returns the DateTime object in ISO 8601 format.
        /// </summary>
        /// <param name="writer">JsonWriter object.</param>
        /// <param name="value">Object with a DateTime type.</param>
        /// <param name="serializer">Serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Casting means this converter only handles non-null DateTime values. Anything else
            // throws InvalidCastException.
            writer.WriteValue(((DateTime)value).ToIso8601Format());
        }

        /// <inheritdoc />
        /// <summary>
        /// Reads the DateTime object in ISO 8601 format.
        /// </summary>
        /// <param name="reader">JsonReader object.</param>
        /// <param name="objectType">Object type to read.</param>
        /// <param name="existingValue">Existing DateTime value.</param>
        /// <param name="serializer">Serializer.</param>
        /// <returns></returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {

            // A JSON null yields null. This fails if the target is a non-nullable DateTime.
            if(reader.Value != null)
            {
                // A token the reader already parsed as a DateTime is returned in UTC, as parsed
                // text is, since ToString on it gives culture-formatted text, not ISO 8601.
                if (reader.Value is DateTime dateTime)
                {
                    return dateTime.ToUniversalTime();
                }
                return reader.Value.ToString().FromIso8601Format();
            }
            return null;
        }
    }
}
