/*
 * Helpers for day boundaries, minute truncation, ISO 8601 text and epoch milliseconds. The next
 * start of day uses a lazily resolved ITimeManager and adjusts a 24 hour step for daylight saving;
 * the multi-day overload repeats it one day at a time.
 */
using System;
using MvvmCross.Platform;

namespace MelreNex.US.Time
{
    public static class DateUtil
    {
        private static Lazy<ITimeManager> _timeManager = new Lazy<ITimeManager>(Mvx.Resolve<ITimeManager>);

        public static DateTime GetNextStartOfDayUtc(this DateTime currentDateTime)
        {
            var nextDayDateTime = _timeManager.Value.ToLocalDateTime(currentDateTime.AddDays(1));
            var nextStartOfDay = _timeManager.Value.GetStartOfTerminalDayInLocal(nextDayDateTime);
            // Only the Hours part of this gap is checked: 1 hour gives a 23 hour step, 23 hours
            // gives 25, any other gap, including 0, gives 24; minutes are ignored, so 1h30 counts
            // as 1.
            var timeDifference = nextDayDateTime - nextStartOfDay;

            //due to DST, the time of next start of day may be adjusted forward or backward for an hour
            if (timeDifference.Hours == 23)
            {
                return currentDateTime.AddHours(25);
            }

            if (timeDifference.Hours == 1)
            {
                return currentDateTime.AddHours(23);
            }

            return currentDateTime.AddHours(24);
        }

        public static DateTime GetNextStartOfDayUtc(this DateTime currentDateTime, int daysToAdd)
        {
            // Zero or negative daysToAdd returns the input unchanged; each pass takes its own
            // adjusted step.
            for (var i = 0; i < daysToAdd; i++)
            {
                currentDateTime = GetNextStartOfDayUtc(currentDateTime);
            }
            return currentDateTime;
        }

        public static DateTime EndOfDay(this DateTime dateTime)
        {
            // 23:59:59
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 23, 59, 59);
        }

        public static DateTime StartOfDay(this DateTime dateTime)
        {
            // 00:00:00
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
        }

        public static DateTime StartOfDayMinusSevenDays(this DateTime dateTime)
        {
            return StartOfDay(dateTime).AddDays(-7);
        }

        public static DateTime ClearSeconds(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
        }

        public static bool IsMidnight(DateTime dateTime)
        {
            return dateTime.Hour == 23 && dateTime.Minute == 59 && dateTime.Second == 59;
        }

        /// <summary>
        /// The +0000 suffix is added as text without converting the value, so its clock time is
        /// written as given.
        /// </summary>
        public static string ToIso8601Format(this DateTime date)
        {
            return date.ToString("s") + "+0000";
        }

        public static DateTime FromIso8601Format(this string iso8601Date)
        {
            // When parsing fails, result stays the default DateTime and still passes through
            // ToUniversalTime.
            DateTime.TryParse(iso8601Date, out var result);
            return result.ToUniversalTime();
        }

        public static long GetMillisecondsSinceEpochFromNow()
        {
            var result = (_timeManager.Value.CurrentDateTimeUtc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc))
              .TotalMilliseconds;
            return (long)result;
        }

        /// <summary>
        /// The subtraction ignores Kind, so a local value is measured as if it were UTC; the cast
        /// drops fractional milliseconds.
        /// </summary>
        public static long GetMillisecondsFromEpoch(DateTime date)
        {
            var result = (date - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc))
              .TotalMilliseconds;
            return (long) result;
        }

        public static DateTime? ToLocalDateTime(DateTime? dateTime)
        {
            if (dateTime != null)
            {
                return dateTime.Value.ToLocalTime();
            }

            return null;
        }

        public static DateTime ToLocalDateTime(DateTime dateTime)
        {
            return dateTime.ToLocalTime();
        }

        /// <summary>
        /// Both values are cut to the minute first, so times in the same minute with different
        /// seconds compare as 0.
        /// </summary>
        public static int CompareDateTime(DateTime date1, DateTime date2)
        {
            var dateTime1 = new DateTime(date1.Year, date1.Month, date1.Day, date1.Hour, date1.Minute, 0);
            var dateTime2 = new DateTime(date2.Year, date2.Month, date2.Day, date2.Hour, date2.Minute, 0);
            return DateTime.Compare(dateTime1, dateTime2);
        }
    }
}
