/*
 * A plain holder for four settable event references: the current entry, rule-set user and system
 * events, and a next event typed only as ILogbookEvent.
 */
namespace MelreNex.Core.Rules.EventStream
{
    public class EventsAtTimeInStream
    {
        public Contract.LogbookEntryEvent CurrentEntryEvent { get; set; }
        public Contract.ExecutorRuleSetUserEvent CurrentRuleSetEvent { get; set; }
        public Contract.IRuleExecutorSystemEvent CurrentSystemEvent { get; set; }
        public Contract.ILogbookEvent NextEvent { get; set; }
    }
}
