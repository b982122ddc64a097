/*
 * Returns the earlier of two DateTime values, and the first argument when the two are equal.
 */
using System;

namespace MelreNex.Core.Rules
{
    public static class DateTimeHelpers
    {
        public static DateTime Min(DateTime d1, DateTime d2)
        {
            if (d1 <= d2)
            {
                return d1;
            }
            return d2;
        }
    }
}
