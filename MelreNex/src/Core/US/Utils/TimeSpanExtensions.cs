using System;

namespace MelreNex.Core.US.Utils
{
    /// <summary>
    /// Texts for the durations on the summary tiles.
    /// </summary>
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Whole hours and minutes, e.g. "10h:05m".
        /// </summary>
        public static string ToHoursMinutes(this TimeSpan timeSpan)
        {
            return string.Format("{0}h:{1:00}m", (int)timeSpan.TotalHours, Math.Abs(timeSpan.Minutes));
        }

        public static string ToHours(this TimeSpan timeSpan)
        {
            return timeSpan.TotalHours.ToString("0.##");
        }

        public static string ToMinutes(this TimeSpan timeSpan)
        {
            return timeSpan.TotalMinutes.ToString("0.##");
        }

        /// <summary>
        /// No time left: zero or less.
        /// </summary>
        public static bool IsEmpty(this TimeSpan timeSpan)
        {
            return timeSpan <= TimeSpan.Zero;
        }
    }
}
