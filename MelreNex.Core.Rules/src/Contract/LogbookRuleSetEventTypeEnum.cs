/*
 * Distinguishes a rule set being selected from being deselected.
 */
namespace MelreNex.Core.Rules.Contract
{
    public enum LogbookRuleSetEventTypeEnum
    {
        SELECT = 0,
        DESELECT = 1
    }
}
