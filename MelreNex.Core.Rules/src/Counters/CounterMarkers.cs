/*
 * A named list of markers; the second constructor copies an existing sequence, which
 * Counter.DeepCopy relies on.
 */
using System.Collections.Generic;

namespace MelreNex.Core.Rules.Counters
{
    public class CounterMarkers : List<CounterMarker>
    {
        public CounterMarkers() { }
        public CounterMarkers(IEnumerable<CounterMarker> collection) : base(collection) { }
    }
}
