/*
 * Merges injected events into an original sequence of logbook events. A tie-break choice decides
 * between original and injected events on a tie, and a current entry can be treated as last.
 */
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules.EventStream
{
    public interface IRuleSetEventStreamWeaver
    {
        IEnumerable<T> Weave<T>(
            IEnumerable<T> originalList,
            IEnumerable<T> injectedEvents,
            T currentEntry = default(T),
            TieBreakEnum tieBreakEnum = TieBreakEnum.FavourOriginal,
            bool treatCurrentEntryAsLast = true)
            where T : ILogbookEvent;
    }
}
