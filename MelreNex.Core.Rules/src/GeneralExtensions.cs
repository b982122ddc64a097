/*
 * Small extension helpers for membership tests, TimeSpan checks and formatting, running an action
 * over a sequence, and copying sequences into List or Dictionary subclasses chosen by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelreNex.Core.Rules
{
    public static class GeneralExtensions
    {
		public static bool IsOneOf<T>(this T val, params T[] paramValues){
			return paramValues.Contains(val);
		}

		public static bool IsZero(this TimeSpan val){
			return val == TimeSpan.Zero;
		}	

		public static string ToCustomString(this TimeSpan val)
		{
			// Hours come from the floored total, so spans over a day do not wrap: 1 day 2h 5m 9s
			// gives 26:05:09.
			return string.Format("{0:00}:{1:00}:{2:00}", Math.Floor(val.TotalHours), val.Minutes, val.Seconds);
		}

		public static void ApplyToAll<T>(this IEnumerable<T> enumerable, Action<T> action)
		{
			foreach (var item in enumerable)
			{
				action(item);
			}
		}

		public static TListType ToCustomList<TListItemType, TListType>(this IEnumerable<TListItemType> collection) where TListType : List<TListItemType>, new()
		{
			var result = new TListType();
			result.AddRange(collection);
			return result;
		}
		public static TDictionary ToCustomDictionary<TKey, TItem, TDictionary>(this IEnumerable<TItem> collection, Func<TItem, TKey> keySelector) where TDictionary : Dictionary<TKey, TItem>, new()
		{
			var result = new TDictionary();
			// Dictionary.Add throws on a duplicate key, so two items whose selector yields the
			// same key stop the copy with an exception.
			collection.ApplyToAll(item => result.Add(keySelector(item), item));
			return result;
		}
	}
}
