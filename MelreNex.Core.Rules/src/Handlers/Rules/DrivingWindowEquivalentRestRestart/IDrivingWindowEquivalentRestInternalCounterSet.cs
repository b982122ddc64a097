using System.Collections.Generic;
using MelreNex.Core.Rules.Counters;
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    /// <summary>
    /// One candidate set of internal counters for an equivalent rest. Only entries of
    /// AllowedEntryEventTypes are eligible, and GetNewCounterToUse begins another counter.
    /// StartedCounter may come from a different set.
    /// </summary>
    public interface IDrivingWindowEquivalentRestInternalCounterSet
    {
        /// <summary>
        /// The currently defined set of LogbookEntryEventType that can be used to produce a selected counter.
        /// </summary>
        LogbookEntryEventType[] AllowedEntryEventTypes { get; set; }

        /// <summary>
        /// A list of all the counters built by this set.
        /// </summary>
        List<IWriteableCounter> Counters { get; set; }

        /// <summary>
        /// The counter that should be used to update the external counter. This could come from a different set, not necessarily
        /// this set.
        /// </summary>
        IWriteableCounter StartedCounter { get; }


        IEnumerable<IWriteableCounter> CountersThatHaveReachedZero { get; }

        bool HasCounterThatHasReachedZero { get; }

        IWriteableCounter GetNewCounterToUse();
       
        bool IsEntryEligible(LogbookEntryEvent latestEntry);

      
       
        IDrivingWindowEquivalentRestInternalCounterSet DeepCopy();
    }
}
