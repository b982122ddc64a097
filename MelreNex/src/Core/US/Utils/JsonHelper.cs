/*
 * Serializes a location with Json.NET's default settings, using the object's runtime properties.
 */
using MelreNex.US.Location;
using Newtonsoft.Json;

namespace MelreNex.Core.US.Utils
{
    public static class JsonHelper
    {
        public static string LocationToJson(ILocation location)
        {
            return JsonConvert.SerializeObject(location);
        }
    }
}
