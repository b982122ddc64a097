using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MelreNex.US.Extensions
{
    public static class StringExtensions
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        private static readonly Regex ZipCodePattern = new Regex(@"^\d{5}(-\d{4})?$");

        /// <summary>
        /// One @ with a name before it and a dotted domain after it.
        /// </summary>
        public static bool IsValidEmail(this string email)
        {
            return email != null && EmailPattern.IsMatch(email.Trim());
        }

        /// <summary>
        /// A US zip code: five digits, optionally followed by a dash and four more.
        /// </summary>
        public static bool IsValidZipCode(this string zipCode)
        {
            return zipCode != null && ZipCodePattern.IsMatch(zipCode.Trim());
        }

        /// <summary>
        /// A time value such as "11:00:00" as hours, "11", or hours and minutes, "0:30"; any other
        /// text is returned as it is.
        /// </summary>
        public static string ToSimpleTimeString(this string value)
        {
            TimeSpan time;
            if (value == null || !value.Contains(":") || !TimeSpan.TryParse(value, CultureInfo.InvariantCulture, out time))
            {
                return value;
            }
            return time.Minutes == 0 ? $"{(int)time.TotalHours}" : $"{(int)time.TotalHours}:{time.Minutes:00}";
        }
    }
}
