/*
 * Converts between LogbookViolationType and the depot's string names in both directions. The four
 * known names are matched exactly, so a round trip returns the same value for each of them.
 */
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Enums
{
    public static class LogbookViolationTypeExtensions
    {
        public static LogbookViolationType FromDepotType(this string depotViolationType)
        {
            switch (depotViolationType)
            {
                case "STANDARD":
                    return LogbookViolationType.STANDARD;
                case "DRIVING":
                    return LogbookViolationType.DRIVING;
                case "ON_DUTY":
                    return LogbookViolationType.ON_DUTY;
                case "WEEK_DUTY":
                    return LogbookViolationType.WEEK_DUTY;
                // Null, unknown or differently cased strings, such as "driving", all map to
                // STANDARD; switching on a null string does not throw.
                default:
                    return LogbookViolationType.STANDARD;
            }
        }

        public static string ToDepotType(this LogbookViolationType violationType)
        {
            switch (violationType)
            {
                case LogbookViolationType.STANDARD:
                    return "STANDARD";
                case LogbookViolationType.DRIVING:
                    return "DRIVING";
                case LogbookViolationType.ON_DUTY:
                    return "ON_DUTY";
                case LogbookViolationType.WEEK_DUTY:
                    return "WEEK_DUTY";
                // Enum values without a case give an empty string, which FromDepotType turns back
                // into STANDARD.
                default:
                    return string.Empty;
            }
        }
    }
}
