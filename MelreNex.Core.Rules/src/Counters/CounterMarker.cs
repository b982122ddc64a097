/*
 * Records when a counter crossed the threshold named by Tag; a memberwise clone is a full copy
 * because both fields are a string and a DateTime.
 */
using System;

namespace MelreNex.Core.Rules.Counters
{
    public class CounterMarker
    {
        public string Tag { get; set; }
        public DateTime WhenMarkerHit { get; set; }

        public CounterMarker DeepCopy()
        {
            return (CounterMarker)MemberwiseClone();
        }
    }
}
