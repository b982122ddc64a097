using System;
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
        /// A time value such as "11:00:00" or "34:00:00" as hours, "11", or hours and minutes,
        /// "0:30"; any other text is returned as it is.
        /// </summary>
        public static string ToSimpleTimeString(this string value)
        {
            var parts = value?.Split(':');
            if (parts == null || parts.Length < 2 || !int.TryParse(parts[0], out var hours) || !int.TryParse(parts[1], out var minutes))
            {
                return value;
            }
            return minutes == 0 ? $"{hours}" : $"{hours}:{minutes:00}";
        }
    }
}
