namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// Driver actions on a ruleset. These use the same numbering as LogbookRuleSetEventTypeEnum:
    /// Select is 0 and Deselect is 1.
    /// </summary>
    public enum LogbookRuleSetUserEventTypeEnum
    {
        /// <summary>
        /// User action: driver has selected a ruleset
        /// </summary>
        Select = 0,

        /// <summary>
        /// User action: Driver has deselected a ruleset
        /// </summary>
        Deselect = 1
    }
}
