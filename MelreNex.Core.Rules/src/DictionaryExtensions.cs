/*
 * Adds a get-or-create lookup to Dictionary: the generator runs only when the key is absent, and
 * its result is stored for later calls.
 */
using System;
using System.Collections.Generic;

namespace MelreNex.Core.Rules 
{
	public static class DictionaryExtensions 
	{
		public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> newEntryGenerator)
		{
			if (dictionary.ContainsKey(key))
			{
				return dictionary[key];
			}

			var newValue = newEntryGenerator();
			dictionary.Add(key, newValue);
			return newValue;
		}

	}

}
