/*
 * Declares two-way converters between a model type T and a JSON object: one over Newtonsoft's
 * JObject, and an obsolete one over System.Json's JsonObject.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Json;

namespace MelreNex.Core.US.Managers.Converters
{
    public interface IJObjectConverter<T>
	{
		JObject ToJson(T model);

		T FromJson(JObject json);
	}

	[Obsolete("Old version of this use IJObjectConverter instead")]
	public interface IJsonObjectConverter<T>
	{
		JsonObject ToJson(T model);

		T FromJson(JsonObject json);
	}
}
