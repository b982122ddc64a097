/*
 * Tells apart duty entries, rule-set user actions and system events among logbook events.
 */
namespace MelreNex.Core.Rules.Contract
{
    public enum LogbookEventTypeEnum
    {
        Entry = 0,
        RuleSetUser = 1,
        SystemEvent = 2
    }
}
