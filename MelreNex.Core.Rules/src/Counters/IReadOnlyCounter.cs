/*
 * Read-only view of a time counter: its limit, allowance and auto-reset ceiling, and when it
 * started, stopped and ran out with or without the allowance. It also gives time used and
 * remaining, and its tracked potential violations and markers.
 */
using System;

namespace MelreNex.Core.Rules.Counters
{
    public interface IReadOnlyCounter
    {
        TimeSpan CounterLimit { get; }

        TimeSpan CounterLimitAllowance { get; }

        TimeSpan CounterMaxBeforeAutoReset { get; }

        DateTime? WhenStarted { get; }


        DateTime? WhenStopped { get; }

        DateTime? WhenTimeRemainingHitZero { get; }

        DateTime? WhenTimeRemainingWithAllowanceHitZero { get; }

        string LatestEntryId { get; }

        TimeSpan TimeUsed { get; }

        TimeSpan TimeRemaining { get; }

        TimeSpan TimeRemainingWithAllowance { get; }

        DateTime LastUpdateMarker { get; }

        bool IsStarted { get; }

        PotentialViolations PotentialViolations { get; }

        CounterMarkers CounterMarkers { get; }

        IReadOnlyCounter DeepCopy();
    }
}
