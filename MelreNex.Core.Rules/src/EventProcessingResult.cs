/*
 * Collects the signals produced by processing one event. Merge appends another result's signals in
 * their order, keeps duplicates and ignores a null argument.
 */
using System.Collections.Generic;

namespace MelreNex.Core.Rules
{
    public class EventProcessingResult
    {
        public List<ResultSignal> Signals { get; } = new List<ResultSignal>();

        public void Merge(EventProcessingResult result2)
        {
            if (result2 != null)
            {
                Signals.AddRange(result2.Signals);
            }
        }
    }
}
