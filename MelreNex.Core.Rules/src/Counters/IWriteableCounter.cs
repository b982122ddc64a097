/*
 * Adds the changing operations to the read-only counter view. These are start, stop, reset,
 * increment by a logbook entry up to the request's end time, tagged offsets and updates to the
 * limits.
 */
using System;
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules.Counters
{
    public interface IWriteableCounter : IReadOnlyCounter
    {
        void Start(DateTime startDateTime);

        void Stop(DateTime stopDateTime);

        CounterIncrementResult Increment(
            LogbookEntryEvent latestEntry,
            DateTime endTimeForRequest
            );

        void SetOffset(string tag, TimeSpan offset);

        void Reset();

        void UpdateCounterLimits(TimeSpan limit, TimeSpan limitAllowance, TimeSpan? maxBeforeAutoReset = null);
    }
}
