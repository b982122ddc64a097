using System;
using System.Collections.Generic;
using System.Diagnostics;
using MelreNex.US.Base;

namespace MelreNex.US.Logging
{
    /// <summary>
    /// Times operations with stopwatches and logs each measured time when its timer stops.
    /// </summary>
    public class TimerHolder : ITimerHolder
    {
        private readonly ILogger _logger;
        private readonly Dictionary<string, Stopwatch> _timers = new Dictionary<string, Stopwatch>();

        public TimerHolder(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Starting an enum timer again restarts it.
        /// </summary>
        public TimerTypeEnum TimerStart(TimerTypeEnum id)
        {
            Start(id.ToString());
            return id;
        }

        public string TimerStart()
        {
            var id = Guid.NewGuid().ToString();
            Start(id);
            return id;
        }

        /// <summary>
        /// Milliseconds, logged under the timer's metric name; 0 when the timer was not started.
        /// </summary>
        public double TimerStop(TimerTypeEnum id, string message = "", LogLevel logLevel = LogLevel.Debug)
        {
            var elapsed = Stop(id.ToString());
            if (elapsed != null)
            {
                _logger.LogMessage($"{id.GetDescription()}: {elapsed.Value.TotalMilliseconds} ms {message}", logLevel, nameof(TimerHolder));
            }
            return elapsed?.TotalMilliseconds ?? 0;
        }

        /// <summary>
        /// TimeSpan.Zero when the timer was not started.
        /// </summary>
        public TimeSpan TimerStop(string id, string message, LogLevel logLevel = LogLevel.Debug)
        {
            var elapsed = Stop(id);
            if (elapsed != null)
            {
                _logger.LogMessage($"{message}: {elapsed.Value.TotalMilliseconds} ms", logLevel, nameof(TimerHolder));
            }
            return elapsed ?? TimeSpan.Zero;
        }

        private void Start(string id)
        {
            lock (_timers)
            {
                _timers[id] = Stopwatch.StartNew();
            }
        }

        private TimeSpan? Stop(string id)
        {
            lock (_timers)
            {
                if (!_timers.TryGetValue(id, out var stopwatch))
                {
                    return null;
                }
                _timers.Remove(id);
                return stopwatch.Elapsed;
            }
        }
    }
}
