/*
 * Lenient string conversions: the As methods return a caller-supplied default on null or
 * unparsable input instead of throwing. AsCustomTimeSpan reads an optional day count before a dot
 * followed by hours, minutes and seconds. SplitLogbookEntryEventTypes parses a comma-separated
 * list into enum values and throws on an unknown name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules
{
    public static class StringExtensions
    {
        public static double AsDouble(this string s, double defaultValue = 0.0)
        {
            double val;
            // TryParse without a format provider uses the current culture, so whether "1,5" parses
            // as 1.5 depends on the thread culture.
            return double.TryParse(s, out val) ? val : defaultValue;
        }

        public static int AsInt(this string s, int defaultValue = 0)
        {
            int val;
            return int.TryParse(s, out val) ? val : defaultValue;
        }

        public static TimeSpan AsTimeSpan(this string s, TimeSpan defaultValue = default(TimeSpan))
        {
            TimeSpan val;
            return TimeSpan.TryParse(s, out val) ? val : defaultValue;
        }

        // Default `TryParse` method for TimeSpan does not work in the format we want. Create a custom handling. Format => [days.]hh:mm:ss
        public static TimeSpan AsCustomTimeSpan(this string s, TimeSpan defaultValue = default(TimeSpan))
        {
            if (!string.IsNullOrEmpty(s))
            {
                var daysParsed = true;
                var parsedDays = 0;
                // Only the first dot separates days; e.g. "2.03:15:00" gives 2 days, 3 h, 15 min,
                // and text after a second dot is ignored. Fractional seconds without days, as in
                // "03:15:00.5", make the day parse fail and return the default.
                var sSplit = s.Split('.');

                if (sSplit.Length > 1)
                {
                    daysParsed = int.TryParse(sSplit[0], out parsedDays);
                    s = sSplit[1];
                }

                if (daysParsed)
                {
                    sSplit = s.Split(':');
                    // Exactly three colon parts are required, so "03:15" returns the default;
                    // parts are not range-checked, and "00:90:00" yields 1 h 30 min through the
                    // TimeSpan constructor.
                    if (sSplit.Length == 3)
                    {
                        int hours;
                        int minutes;
                        int seconds;

                        if (int.TryParse(sSplit[0], out hours) && int.TryParse(sSplit[1], out minutes) && int.TryParse(sSplit[2], out seconds))
                        {
                            return new TimeSpan(parsedDays, hours, minutes, seconds);
                        }
                    }
                }
            }

            return defaultValue;
        }

        public static IEnumerable<LogbookEntryEventType> SplitLogbookEntryEventTypes(this string s)
        {
            // Comma seperated
            return s
                .Split(',')
                .Select(entryEventType => entryEventType.Trim())
                .Select(entryEventType => (LogbookEntryEventType)Enum.Parse(typeof(LogbookEntryEventType), entryEventType));
        }   
    }
}
