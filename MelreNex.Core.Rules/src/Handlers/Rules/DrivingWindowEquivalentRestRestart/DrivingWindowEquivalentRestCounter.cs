/*
 * Wraps one counter so the rule runtime can expose a single stable counter while swapping the
 * counter behind it. Every property and method forwards to `_internalCounter`, except `Reset`.
 * `ApplyInternalCounter` replaces that counter by reference. After `UpdateMainCounter` applies a
 * counter, the readings shown here are those of whichever set counter, or copy of one, the runtime
 * chose.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Counters;
using Newtonsoft.Json;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    public class DrivingWindowEquivalentRestCounter : IDrivingWindowEquivalentRestCounter
    {
        /// <summary>
        /// Starts as a fresh `Counter`. Once `ApplyInternalCounter` replaces it, this wrapper and
        /// the runtime's counter set hold the same instance, so time added through either reference
        /// shows in both.
        /// </summary>
        private IWriteableCounter _internalCounter = new Counter();

        public TimeSpan CounterLimit => _internalCounter.CounterLimit;
        public TimeSpan CounterLimitAllowance => _internalCounter.CounterLimitAllowance;
        public TimeSpan CounterMaxBeforeAutoReset => _internalCounter.CounterMaxBeforeAutoReset;
        public DateTime? WhenStarted => _internalCounter.WhenStarted;
        public DateTime? WhenStopped => _internalCounter.WhenStopped;
        public DateTime? WhenTimeRemainingHitZero => _internalCounter.WhenTimeRemainingHitZero;
        public DateTime? WhenTimeRemainingWithAllowanceHitZero => _internalCounter.WhenTimeRemainingWithAllowanceHitZero;
        public string LatestEntryId => _internalCounter.LatestEntryId;

        public TimeSpan TimeUsed => _internalCounter.TimeUsed;
        public TimeSpan TimeRemaining => _internalCounter.TimeRemaining;
        public TimeSpan TimeRemainingWithAllowance => _internalCounter.TimeRemainingWithAllowance;
        public DateTime LastUpdateMarker => _internalCounter.LastUpdateMarker;

        public bool IsStarted => _internalCounter.IsStarted;
        
        public PotentialViolations PotentialViolations => _internalCounter.PotentialViolations;
        public CounterMarkers CounterMarkers => _internalCounter.CounterMarkers;

        public void Reset()
        {
        }

        /// <summary>
        /// The limits land on whatever counter is wrapped at the time of the call, including a set
        /// counter applied by the runtime.
        /// </summary>
        public void UpdateCounterLimits(TimeSpan limit, TimeSpan limitAllowance, TimeSpan? maxBeforeAutoReset = null)
        {
            _internalCounter.UpdateCounterLimits(limit, limitAllowance, maxBeforeAutoReset);
        }

        /// <summary>
        /// Builds a new wrapper around a deep copy of the current inner counter, so incrementing
        /// the copy leaves this instance's counter unchanged.
        /// </summary>
        public IReadOnlyCounter DeepCopy()
        {
            var retVal = new DrivingWindowEquivalentRestCounter();
            retVal.ApplyInternalCounter(_internalCounter.DeepCopy() as Counter);
            return retVal;
        }

        /// <summary>
        /// Stores the given instance as is, without copying it.
        /// </summary>
        public void ApplyInternalCounter(IWriteableCounter counter)
        {
            _internalCounter = counter;
        }

        public void Start(DateTime startDateTime)
        {
            _internalCounter.Start(startDateTime);
        }

        public void Stop(DateTime stopDateTime)
        {
            _internalCounter.Stop(stopDateTime);
        }

        /// <summary>
        /// The result is passed back unchanged; the runtime reads its `DidStart` flag to record the
        /// driving window id.
        /// </summary>
        public CounterIncrementResult Increment(LogbookEntryEvent latestEntry, DateTime endTimeForRequest)
        {
            return _internalCounter.Increment(latestEntry, endTimeForRequest);
        }

        public void SetOffset(string tag, TimeSpan offset)
        {
            _internalCounter.SetOffset(tag, offset);
        }
    }
}
