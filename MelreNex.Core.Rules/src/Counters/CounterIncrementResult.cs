/*
 * Reports how much time one Increment call added and whether that call started the counter.
 */
using System;

namespace MelreNex.Core.Rules.Counters
{
    public class CounterIncrementResult
    {
        public TimeSpan IncrementedBy { get; set; }
        public bool DidStart { get; set; }
    }
}
