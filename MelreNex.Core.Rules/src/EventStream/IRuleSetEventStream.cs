/*
 * A cursor over logbook events. The non-generic part exposes current and next events as
 * ILogbookEvent. The generic part adds typed access, advancing, resetting to a time or saved
 * marker, injecting extra events, and views of all, processed and synthetic events.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules.EventStream
{
    public interface IRuleSetEventStream
    {
        ILogbookEvent CurrentLogbookEvent { get; }

        ILogbookEvent NextLogbookEvent { get; }

    }

    public interface IRuleSetEventStream<TEventType> : IRuleSetEventStream
        where TEventType : ILogbookEvent
    {
        void Initialise(IEnumerable<TEventType> logbookEvents, bool useMostRecentOnReset);

        TEventType CurrentEvent { get; }

        TEventType NextEvent { get; }

        void MoveNext();

        void ResetStreamToDateTime(DateTime dateTime, bool makeSyntheticEvent = false);

        void Inject(IEnumerable<TEventType> injectedEvents);

        IEnumerable<TEventType> All { get; }

        IEnumerable<TEventType> Processed { get; }

        /// <summary>
        /// Pairs with ResetToMarker to save a stream position and return to it later.
        /// </summary>
        StreamMarker GetMarker();

        void ResetToMarker(StreamMarker streamMarker);

        IEnumerable<TEventType> SyntheticEvents { get; }
    }
}
