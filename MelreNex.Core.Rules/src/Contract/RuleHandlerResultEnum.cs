/*
 * Outcome of a rule handler run; Unknown is the zero value, so an unset result reads as Unknown.
 */
namespace MelreNex.Core.Rules.Contract
{
    public enum RuleHandlerResultEnum
    {
        Unknown = 0,
        Success = 1,
        Failure = 2
    }
}
