namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// Lifecycle of a ruleset the system monitors and may apply. Values are numbered explicitly.
    /// Keep them stable wherever events are stored or serialised, since renumbering would change
    /// the meaning of existing events.
    /// </summary>
    public enum LogbookRuleSetSystemEventTypeEnum
    {
        /// <summary>
        /// Indicates that the ruleset has started monitoring.
        /// </summary>
        StartMonitoring = 0,

        /// <summary>
        /// Indicates that the ruleset is ready to be applied 
        /// </summary>
        Apply = 1,

        /// <summary>
        /// Indicates that the ruleset has been manually taken off.
        /// </summary>
        RevertManually = 2,

        /// <summary>
        /// Indicates that ruleset conditions were met in the monitoring period.
        /// </summary>
        ExpiredAfterApplied = 3,

        /// <summary>
        /// Indicates that ruleset conditions never met in the monitoring period.
        /// </summary>
        ExpiredAfterMonitoring = 4,

        /// <summary>
        /// Indicates that a monitored ruleset can't be applied until a cooling off period has expired.
        /// </summary>
        BlockSelection = 5
    }
}
