using System;
using Android.Content;
using MelreNex.US.Time;

namespace MelreNex.Android.US.Util
{
	public static class AppUtils
	{
		private const string UpdateReminderDateKey = "GARROTODriver.UpdateReminderDate";

		/// <summary>
		/// When to offer an optional update again; until the driver asks for a reminder, now.
		/// </summary>
		public static DateTime GetUpdateReminderDate(Context context)
		{
			var value = context.GetSharedPreferences(context.PackageName, FileCreationMode.Private).GetString(UpdateReminderDateKey, null);
			return string.IsNullOrEmpty(value) ? DateTime.MinValue : DateUtil.FromIso8601Format(value);
		}

		public static void SetUpdateReminderDate(Context context, DateTime dateUtc)
		{
			context.GetSharedPreferences(context.PackageName, FileCreationMode.Private).Edit()
				.PutString(UpdateReminderDateKey, DateUtil.ToIso8601Format(dateUtc)).Apply();
		}
	}
}
