using System;
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules.EventStream
{
    /// <summary>
    /// Steps three streams together in time: entries, user ruleset events and system events.
    /// endTimeForRequest bounds the replay.
    /// </summary>
    public interface IRuleSetTimeBasedStream : IQueryableRuleSetTimeBasedStream
    {
        void Initialise(
            IRuleSetEventStream<LogbookEntryEvent> entryStream,
            IRuleSetEventStream<ExecutorRuleSetUserEvent> ruleSetUserEventStream,
            IRuleSetEventStream<IRuleExecutorSystemEvent> systemEventStream,
            DateTime endTimeForRequest);

        IRuleSetEventStream<LogbookEntryEvent> EntryEventStream { get; }
        IRuleSetEventStream<ExecutorRuleSetUserEvent> RuleSetUserEventStream { get; }
        IRuleSetEventStream<IRuleExecutorSystemEvent> SystemEventStream { get; }

        void MoveToNextTime();

        /// <summary>
        /// Sets the events stream(s) to a particular data and time.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="resetUserEventsStream"></param>
        /// <param name="makeSyntheticEvent"></param>
        void ResetStreamForReprocessing(DateTime dateTime, bool resetUserEventsStream = false, bool makeSyntheticEvent = false);

        /// <summary>
        /// Resets the streams to the earliest setting.
        /// </summary>
        void ResetToEarliest();

        ILogbookEvent GetLatestUserEvent();

        /// <summary>
        /// A marker holds the position of all the streams together, so ResetToMarker can restore
        /// them as one.
        /// </summary>
        TimeBlockStreamMarker GetMarker();

        void ResetToMarker(TimeBlockStreamMarker marker);

        /// <summary>
        /// Gets the latest event that has the minimum date/time
        /// </summary>
        /// <returns></returns>
        ILogbookEvent GetEarliestEvent();
    }
}
