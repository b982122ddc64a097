/*
 * Holds a nullable DateTime read from the JSON "value" key.
 */
using System;
using Newtonsoft.Json;

namespace MelreNex.Core.US.Http.Responses
{
	public class TimeResponse
	{
        [JsonProperty("value")]
	    public DateTime? Value { get; set; }
	}
}
