/*
 * Keeps a list of logbook events, treated as sorted by timestamp, with a cursor index that callers
 * advance, rewind to a time or to a saved marker, and extend by merging in injected events.
 * RuleSetEventStream owns the list and the index, and Initialise must run before any other member
 * because the list is null until then. Inject hands the list to the weaver, which merges injected
 * events by timestamp and skips ids already present; the cursor is then found again on the event
 * that was current. GetMarker and ResetToMarker save and restore the position by the id of the
 * event before the cursor, so a marker still resolves after insertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.EventStream
{

    public class RuleSetEventStream<TEventType> : IRuleSetEventStream<TEventType>, IRuleSetEventStream where TEventType : class, ILogbookEvent
    {
        private readonly IRuleSetEventStreamWeaver _weaver;
        /// <summary>
        /// Cursor position; it may equal or pass Count, and then CurrentEvent and NextEvent return
        /// null.
        /// </summary>
        private int _currentIndex;
        private List<TEventType> _logbookEvents;
        /// <summary>
        /// Set by Initialise; selects which of the two rewind strategies ResetStreamToDateTime
        /// uses.
        /// </summary>
        private bool _useMostRecentOnReset;
        
        public RuleSetEventStream(IRuleSetEventStreamWeaver weaver)
        {
            _weaver = weaver;
        }

        public void Initialise(IEnumerable<TEventType> logbookEvents, bool useMostRecentOnReset)
        {
            _logbookEvents = logbookEvents.ToList();
            _useMostRecentOnReset = useMostRecentOnReset;
            _currentIndex = 0;
        }

        /// <summary>
        /// Null at index 0 and once the cursor is more than one past the end; at exactly Count it
        /// is the last event.
        /// </summary>
        public TEventType PrevEvent => _currentIndex - 1 >= 0 && _currentIndex - 1 < _logbookEvents.Count ? _logbookEvents[_currentIndex - 1] : default(TEventType);

        public TEventType CurrentEvent => _currentIndex < _logbookEvents.Count ? _logbookEvents[_currentIndex] : default(TEventType);

        public TEventType NextEvent => _currentIndex + 1 < _logbookEvents.Count ? _logbookEvents[_currentIndex + 1] : default(TEventType);

        public void MoveNext()
        {
            _currentIndex++;
        }

        public void ResetStreamToDateTime(DateTime dateTime, bool makeSyntheticEvent = false) 
        {
            if (_useMostRecentOnReset)
            {
                // The cursor lands on the first event at or after dateTime; e.g. events at 08:00,
                // 09:00 and 10:00 with dateTime 09:00 count one earlier event, giving index 1.
                _currentIndex = _logbookEvents.TakeWhile(e => e.EventTimeStamp < dateTime).Count();

                if (makeSyntheticEvent)
                {
                    if (PrevEvent is LogbookEntryEvent prevLogbookEvent)
                    {
                        // Skipped at the start of the list and when a synthetic event stamped
                        // exactly dateTime already sits at the cursor, so repeated resets to the
                        // same time do not stack copies.
                        if (_currentIndex > 0 && !(CurrentEvent != null && CurrentEvent.SyntheticEventBecauseOriginalWasRolledOutOfDutyPeriod && CurrentEvent.EventTimeStamp == dateTime))
                        {
                            // Inserted at the cursor, so the copy of the previous entry's type
                            // becomes CurrentEvent with a fresh Guid id.
                            _logbookEvents.Insert(_currentIndex,  new LogbookEntryEvent(prevLogbookEvent.EntryEventType, dateTime, Guid.NewGuid().ToString(),true) as TEventType);
                        }
                    }
                }
            }
            else
            {
                // determine the index of the logbook entry that starts before the limit
                var startingEntryTimestamp = _logbookEvents.LastOrDefault(e => e.EventTimeStamp <= dateTime)?.EventTimeStamp ?? dateTime;
                // Rewinds to the last event at or before dateTime instead; e.g. 08:00, 09:00,
                // 10:00 with dateTime 09:30 picks 09:00 and index 1. With no such event the start
                // is dateTime itself, which gives index 0 since every event is later.
                _currentIndex = _logbookEvents.TakeWhile(e => e.EventTimeStamp < startingEntryTimestamp).Count();
                return;
            }
        }

        public void Inject(IEnumerable<TEventType> injectedEvents)
        {
            // Captured before the list is replaced so the cursor can be found again afterwards.
            var currentEntry = CurrentEvent;
            // Called with the default FavourOriginal tie-break, so an injected event with the same
            // timestamp as an original lands after it.
            _logbookEvents = _weaver.Weave(_logbookEvents, injectedEvents, CurrentEvent).ToList();

            if (currentEntry != null)
            {
                // Generic class comparison is by reference; if the stream was already past the
                // end, currentEntry is null and the index is left as it was.
                _currentIndex = _logbookEvents.TakeWhile(e => e != currentEntry).Count();
            }

        }

        public IEnumerable<TEventType> All => _logbookEvents;

        /// <summary>
        /// Take clamps, so an index beyond Count yields the whole list.
        /// </summary>
        public IEnumerable<TEventType> Processed => _logbookEvents.Take(_currentIndex);

        /// <summary>
        /// Only the id of the event before the cursor is kept; at index 0 it is null.
        /// </summary>
        public StreamMarker GetMarker()
        {
            return new StreamMarker
            {
                PrevEventId = (PrevEvent as Contract.ILogbookEvent)?.Id
            };
            
        }

        public void ResetToMarker(StreamMarker streamMarker)
        {
            // An empty id means the marker was taken at the start; the index returns to the
            // start. An id not found moves past the end.
            if (!string.IsNullOrEmpty(streamMarker.PrevEventId))
                _currentIndex = _logbookEvents.TakeWhile(e => e.Id != streamMarker.PrevEventId).Count() + 1;
            else
                _currentIndex = 0;
        }

        public ILogbookEvent CurrentLogbookEvent => CurrentEvent;
        public ILogbookEvent NextLogbookEvent => NextEvent;

        /// <summary>
        /// Scans the whole list regardless of the cursor.
        /// </summary>
        public IEnumerable<TEventType> SyntheticEvents => _logbookEvents.Where(e => e.SyntheticEventBecauseOriginalWasRolledOutOfDutyPeriod);
    }

    /// <summary>
    /// Merges two sequences by timestamp in one lazy two-pointer pass; a null value marks an
    /// exhausted side.
    /// </summary>
    public class RuleSetEventStreamWeaver : IRuleSetEventStreamWeaver
    {
        public IEnumerable<T> Weave<T>(IEnumerable<T> originalList, IEnumerable<T> injectedEvents, T currentEntry = default(T), TieBreakEnum tieBreakEnum = TieBreakEnum.FavourOriginal,
          bool treatCurrentEntryAsLast = true) where T : ILogbookEvent
        {
            // Injected events whose id already occurs in the original are dropped, so weaving the
            // same injection twice adds nothing the second time.
            injectedEvents = injectedEvents.Where(ie => originalList.All(e => e.Id != ie.Id));

            var originalEnumerator = originalList.GetEnumerator();
            var injectedEnumerator = injectedEvents.GetEnumerator();

            // Returns the held value and advances, storing default once the enumerator is
            // exhausted.
            T YieldAndMoveNext(IEnumerator<T> enumerator, ref T currentValue)
            {
                var temp = currentValue;
                currentValue = enumerator.MoveNext() ? enumerator.Current : default(T);
                return temp;
            }

            var originalEvent = originalEnumerator.MoveNext() ? originalEnumerator.Current : default(T);
            var injectedEvent = injectedEnumerator.MoveNext() ? injectedEnumerator.Current : default(T);

            while (originalEvent != null || injectedEvent != null)
            {
                 if (originalEvent == null)
                {
                    yield return YieldAndMoveNext(injectedEnumerator, ref injectedEvent);
                    continue;
                }

                if (injectedEvent == null)
                {
                    yield return YieldAndMoveNext(originalEnumerator, ref originalEvent);
                    continue;
                }

                // Strictly earlier timestamps go first; equal timestamps fall through to the tie
                // rules below.
                if (originalEvent.EventTimeStamp < injectedEvent.EventTimeStamp)
                {
                    yield return YieldAndMoveNext(originalEnumerator, ref originalEvent);
                    continue;
                }

                if (injectedEvent.EventTimeStamp < originalEvent.EventTimeStamp)
                {
                    yield return YieldAndMoveNext(injectedEnumerator, ref injectedEvent);
                    continue;
                }

                // With no current entry left, a tie goes to the original unless
                // treatCurrentEntryAsLast is false and FavourInjected was asked for.
                if (currentEntry == null)
                {
                    if (!treatCurrentEntryAsLast && tieBreakEnum == TieBreakEnum.FavourInjected)
                    {
                        yield return YieldAndMoveNext(injectedEnumerator, ref injectedEvent);
                        continue;
                    }
                    yield return YieldAndMoveNext(originalEnumerator, ref originalEvent);
                    continue;
                }

                // Reaching the current entry clears it and treatCurrentEntryAsLast without
                // yielding, so the next pass decides the same pair in the branch above; e.g.
                // current A at 09:00 and injected X at 09:00 come out X, A under FavourInjected
                // and A, X under FavourOriginal.
                if (currentEntry.Equals(originalEvent))
                {
                    currentEntry = default(T);
                    treatCurrentEntryAsLast = false;
                }
                else
                {
                    // Originals tied with the injected event but ahead of the current entry are
                    // emitted first.
                    yield return YieldAndMoveNext(originalEnumerator, ref originalEvent);
                }
            }
        }
    }
}
