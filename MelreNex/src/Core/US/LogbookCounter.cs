using MelreNex.Core.US.Enums;
using System;
using MelreNex.Core.Rules.Counters;

namespace MelreNex.Core.US
{
    /// <summary>
    /// A rule counter as shown to the driver: time used, time remaining and the limit. A new
    /// counter is all zero.
    /// </summary>
    public class LogbookCounter
    {
        public LogbookCounter()
        {
        }

        public LogbookCounter(IReadOnlyCounter counter)
        {
            TimeRemaining = counter.TimeRemaining;
            TimeUsed = counter.TimeUsed;
            CounterLimit = counter.CounterLimit;
        }

        public LogbookCounter(TimeSpan timeRemaining, TimeSpan counterLimit)
        {
            TimeRemaining = timeRemaining;
            CounterLimit = counterLimit;
        }

        public TimeSpan TimeRemaining { get; set; }
        public TimeSpan TimeUsed { get; set; }
        public TimeSpan CounterLimit { get; set; }
    }

    /// <summary>
    /// A rest counter: full once the whole rest is taken, empty before any rest.
    /// </summary>
    public class LogbookRestCounter : LogbookCounter
    {
        public LogbookRestCounter(IReadOnlyCounter counter) : base(counter)
        {
        }

        public bool IsFull => TimeRemaining <= TimeSpan.Zero;
        public bool IsEmpty => TimeUsed <= TimeSpan.Zero;
    }

    /// <summary>
    /// One summary tile: its type, value text and label.
    /// </summary>
    public class LogbookInfographicModel
    {
        public LogbookInfographicEnum Type { get; set; }
        public string Value { get; set; }
        public string Label { get; set; }
    }
}
