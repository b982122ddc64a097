/*
 * Holds the two counters that `DetermineEquivalenceMatchingCounters` paired, ordered by start
 * time. It reports whether both have completed, or whether the earlier one has completed and the
 * later one has begun accruing. The rule runtime uses these two flags to decide which counter its
 * main counter shows.
 */
using MelreNex.Core.Rules.Counters;
using Newtonsoft.Json;
using MvvmCross.Platform;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    public class EquivalenceMatchingCounters : IEquivalenceMatchingCounters
    {
        public IWriteableCounter EarliestCounter { get; set; }
        public IWriteableCounter LatestCounter { get; set; }

        /// <summary>
        /// Example: counter1 started at 02:00 and counter2 at 22:00 the previous day give counter2
        /// as earliest and counter1 as latest. Lifted nullable comparisons are false on equal or
        /// null start times, so in those cases both properties get counter2.
        /// </summary>
        public void UpdateCounters(IWriteableCounter counter1, IWriteableCounter counter2)
        {
            EarliestCounter = (counter1.WhenStarted < counter2.WhenStarted) ? counter1 : counter2;
            LatestCounter = (counter1.WhenStarted > counter2.WhenStarted) ? counter1 : counter2;
        }

        /// <summary>
        /// True only when a pair was set and both counters have no time left, allowance included.
        /// </summary>
        public bool HasEquivalenceBeenMet
        {
            get
            {
                return
                    EarliestCounter != null &&
                    LatestCounter != null &&
                    EarliestCounter.TimeRemainingWithAllowance.IsZero() &&
                    LatestCounter.TimeRemainingWithAllowance.IsZero();
            }
        }

        /// <summary>
        /// Also true when both counters are complete, as long as the later one has used time.
        /// </summary>
        public bool IsEquivalenceApproachingBeingMet
        {
            get
            {
                return
                    EarliestCounter != null &&
                    LatestCounter != null &&
                    EarliestCounter.TimeRemainingWithAllowance.IsZero() &&
                    !LatestCounter.TimeUsed.IsZero();
            }
        }
    }
}
