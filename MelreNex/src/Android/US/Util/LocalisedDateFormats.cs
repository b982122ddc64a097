/*
 * Custom .NET date patterns in month-first order with an unpadded 12-hour clock and an AM/PM
 * designator.
 */
namespace MelreNex.Android.US.Util
{
	public static class LocalisedDateFormats
	{
		public const string DateFormatStandard = "MM/dd/yyyy";
		public const string DateFullFormat = "MMM dd yyyy";
		/// <summary>
		/// BaseDateTimeFormat uses the same pattern, so both produce the same text, for example
		/// 3:00 PM.
		/// </summary>
		public const string DateTimeFormat = "MM/dd/yyyy h:mm tt";
		public const string DateTimeFullFormat = "MMM dd yyyy h:mm tt";
		public const string NoteDateTimeFormat = "MMM dd h:mm tt";
		public const string DateTimeNoYearFormat = "MM/dd h:mm tt";
		public const string DateWithFullDayFormat = "dddd, MMMM d yyyy";
		public const string BaseDateTimeFormat = "MM/dd/yyyy h:mm tt";
	}
}
