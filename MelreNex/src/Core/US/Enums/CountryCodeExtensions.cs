/*
 * Returns "US" for every CountryCode value; the argument is never read.
 */
namespace MelreNex.Core.US.Enums
{
    public static class CountryCodeExtensions
    {
        public static string AsString(this CountryCode code)
        {
            return "US";
        }
    }
}
