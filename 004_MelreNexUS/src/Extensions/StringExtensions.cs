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
    }
}
