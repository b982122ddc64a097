/*
 * State of a rule execution: still processing, succeeded, or ended on an invalid entry time span.
 */
namespace MelreNex.Core.Rules.Contract
{
    public enum RuleExecutorOutcomeResultEnum
    {
        Processing = 0,
        Success = 1,
        InvalidEntryTimeSpan = 2
    }
}
