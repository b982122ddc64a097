using MelreNex.Core.Rules.Counters;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    /// <summary>
    /// The result of a call the rule runtime parent: GetMatchingCounters.
    /// It will return the two counters that are the equivalence match.
    /// It will also indicate whether the current equivalence state has fulfilled an equivalence match.
    ///
    /// If the latter is true, the earliest and latest counters would be the same reference.
    /// </summary>
    public interface IEquivalenceMatchingCounters
    {
        /// <summary>
        /// Gets the earliest part of the matching set.
        /// </summary>
        IWriteableCounter EarliestCounter { get; set; }

        /// <summary>
        /// Gets the latest part of the matching set.
        /// </summary>
        IWriteableCounter LatestCounter { get; set; }

        /// <summary>
        /// Determines that the matching set conditions have been met.
        /// </summary>
        bool HasEquivalenceBeenMet { get; }

        /// <summary>
        /// Determined that the matching set conditions are still yet to be met.
        /// </summary>
        bool IsEquivalenceApproachingBeingMet { get; }


        /// <summary>
        /// Replaces both parts of the match. Per the rule above, passing the same counter twice
        /// means a single counter met equivalence on its own.
        /// </summary>
        void UpdateCounters(IWriteableCounter counter1, IWriteableCounter counter2);
    }
}
