/*
 * Rule set parameter key strings and a fallback state name, shared as constants.
 */
namespace MelreNex.Core.Rules
{
    public static class RuleConstants
    {
        /// <summary>
        /// RuleSetParameterReader compares user-selected names with ==, which is ordinal and
        /// case-sensitive, so these keys must match the configuration exactly.
        /// </summary>
        public const string ApplicableStatesParameter = "ApplicableStates";
        public const string LimitParameter = "Limit";
        public const string LimitExtensionParameter = "LimitExtension";
        public const string StartStatesParameter = "StartStates";
        /// <summary>
        /// Two restart periods are described, each by a minimum, a maximum and its own applicable
        /// states.
        /// </summary>
        public const string RestartPeriod1MinParameter = "RestartPeriod1Min";
        public const string RestartPeriod1MaxParameter = "RestartPeriod1Max";
        public const string RestartPeriod1ApplicableStatesParameter = "RestartPeriod1ApplicableStates";
        public const string RestartPeriod2MinParameter = "RestartPeriod2Min";
        public const string RestartPeriod2MaxParameter = "RestartPeriod2Max";
        public const string RestartPeriod2ApplicableStatesParameter = "RestartPeriod2ApplicableStates";
        public const string PeriodMinParameter = "PeriodMin";
        public const string PeriodMaxParameter = "PeriodMax";

        public const string UnknownState = "Unknown";

    }
}
