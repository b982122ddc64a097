/*
 * Classifies executor system events as driving or duty period window restarts, or rule-set events.
 */
namespace MelreNex.Core.Rules.Contract
{
    public enum RuleExecutorSystemEventTypeEnum
    {
        
        DrivingWindowRestart = 0,
        RuleSetSystemEvent = 1,
        DutyPeriodWindowRestart = 2,
    }
}
