/*
 * Groups a few interchangeable counters with the entry event types that may feed them. For each
 * eligible entry, the rule runtime increments the set's running counter, or takes an idle one from
 * `GetNewCounterToUse`. `CountersThatHaveReachedZero` lets the runtime find finished rest periods
 * for pairing with the other set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Counters;
using Newtonsoft.Json;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    public class DrivingWindowEquivalentRestInternalCounterSet : IDrivingWindowEquivalentRestInternalCounterSet
    {
        public LogbookEntryEventType[] AllowedEntryEventTypes { get; set; }
        public List<IWriteableCounter> Counters { get; set; }
        
        /// <summary>
        /// Null when no counter in the set is running. The runtime then asks `GetNewCounterToUse`
        /// for one instead.
        /// </summary>
        public IWriteableCounter StartedCounter => Counters.FirstOrDefault(c =>c.IsStarted);

        /// <summary>
        /// Takes the idle counter with the earliest start, where never-started counters count as
        /// `DateTime.MinValue` and so come first. Example: idle counters started at 01:00 and 05:00
        /// give the 01:00 one. Returns null when every counter is started.
        /// </summary>
        public IWriteableCounter GetNewCounterToUse()
        {
            var counterToUse = Counters
                .Where(c => !c.IsStarted)
                .OrderBy(c => c.WhenStarted ?? DateTime.MinValue)
                .FirstOrDefault();

            // Clears the reused counter so time from its earlier rest period is not carried into
            // the new one.
            counterToUse?.Reset();

            return counterToUse;
        }

        /// <summary>
        /// `AllowedEntryEventTypes` is filled by the runtime's `SetupCounters` from that set's
        /// applicable-state parameter.
        /// </summary>
        public bool IsEntryEligible(LogbookEntryEvent latestEntry)
        {
            return latestEntry.EntryEventType.IsOneOf(AllowedEntryEventTypes);
        }

        public IDrivingWindowEquivalentRestInternalCounterSet DeepCopy()
        {
            // `MemberwiseClone` is shallow, so the copy shares the `AllowedEntryEventTypes` array.
            // Only the counter list is rebuilt from deep copies.
            var retVal = (DrivingWindowEquivalentRestInternalCounterSet) MemberwiseClone();
            if (Counters != null)
            {
                retVal.Counters = new List<IWriteableCounter>(Counters.Select(c => c.DeepCopy() as IWriteableCounter));
            }

            return retVal;
        }

        /// <summary>
        /// Matches counters whose remaining time including allowance is zero. The runtime sets the
        /// allowance to zero for every counter.
        /// </summary>
        public IEnumerable<IWriteableCounter> CountersThatHaveReachedZero => Counters.Where(c => c.TimeRemainingWithAllowance.IsZero());
        public bool HasCounterThatHasReachedZero => CountersThatHaveReachedZero.Any();


    }
}
