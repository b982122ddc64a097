/*
 * Holds constant keys for the duty period limit parameters, nested by rule so lookups share one
 * spelling.
 */
namespace MelreNex.Core.Rules.Contract.Configuration
{
    public static class RuleParameterNameRegistry
    {
        public static class DutyPeriodLimit
        {
            public const string RollingLimit = "RollingLimit";
            public const string StartTimeOfDay = "StartTimeOfDay";
            public const string StartTimeOfDayOffSet = "StartTimeOfDayOffSet";
        }
    }
}
