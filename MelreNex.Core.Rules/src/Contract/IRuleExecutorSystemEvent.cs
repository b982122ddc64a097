/*
 * A logbook event raised by the rule executor, tagged with its system event type.
 */
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    public interface IRuleExecutorSystemEvent : ILogbookEvent
    {
        RuleExecutorSystemEventTypeEnum SystemEventType { get; set; }
    }
}
