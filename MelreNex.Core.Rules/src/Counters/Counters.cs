/*
 * Holds counters under string keys. A counter is created on first request through
 * AddNewIfNotExists and looked up either by raw key or by the requested type's name plus an
 * optional suffix. DeepCopy gives every stored counter its own copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelreNex.Core.Rules.Counters
{
    public class Counters
    {
        private Dictionary<string, IReadOnlyCounter> _counters = new Dictionary<string, IReadOnlyCounter>();

        /// <summary>
        /// initAction only runs for a newly created counter; for an existing key it is ignored and
        /// the stored counter is returned.
        /// </summary>
        public IReadOnlyCounter AddNewIfNotExists(string key, Action<Counter> initAction = null)
        {
            if (!_counters.ContainsKey(key))
            {
                var newCounter = new Counter();
                initAction?.Invoke(newCounter);
                _counters.Add(key, newCounter);
            }

            return _counters[key];
        }

        public TCounterType Get<TCounterType>(string keySuffix = "") where TCounterType : IReadOnlyCounter
        {
            // The key is the type's simple name plus the suffix; a missing key throws
            // KeyNotFoundException, and a stored counter of another type throws
            // InvalidCastException.
            return (TCounterType) _counters[GetKey<TCounterType>(keySuffix)];
        }

        public bool ContainsKey(string key)
        {
            return _counters.ContainsKey(key);
        }

        private static string GetKey<TCounterType>(string keySuffix) where TCounterType : IReadOnlyCounter
        {
            return typeof(TCounterType).Name + keySuffix;
        }

        public IReadOnlyCounter this[string counterName, string keySuffix = ""]
        {
            // The parts are simply joined, so this["A", "B"] and this["AB"] reach the same
            // counter.
            get { return _counters[counterName + keySuffix] ; }
        }

        public IEnumerable<IReadOnlyCounter> All
        {
            get { return _counters.Values; }
        }

        public IEnumerable<string> Keys
        {
            get { return _counters.Keys; }
        }

        public Counters DeepCopy()
        {
            var newCounter = (Counters) MemberwiseClone();
            // Each counter's own DeepCopy supplies the values, so the copies do not share offsets
            // or markers.
            newCounter._counters = _counters.Keys.ToDictionary(key => key, key => _counters[key].DeepCopy());
            return newCounter;
        }
    }
}
