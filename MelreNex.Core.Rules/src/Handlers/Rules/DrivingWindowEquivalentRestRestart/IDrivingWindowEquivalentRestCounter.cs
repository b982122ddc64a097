using MelreNex.Core.Rules.Counters;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    /// <summary>
    /// Scenario: 2 x 5 hours off duty, 1 x 3 hours off duty with 9 hours sleeper berth. This is an equivalent rest period in a driving window rest restart
    /// </summary>
    public interface IDrivingWindowEquivalentRestCounter : IWriteableCounter, IReadOnlyCounter
    {
        /// <summary>
        /// Adopts an internal counter chosen by a counter set as the source for this counter's
        /// state.
        /// </summary>
        void ApplyInternalCounter(IWriteableCounter counter);
    }
}
