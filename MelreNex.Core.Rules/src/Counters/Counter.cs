/*
 * Tracks time used against a limit and against the limit plus an allowance. Increment adds the
 * time from the later of the event time and the last update up to the request end, and
 * CaptureAutoMarkers records the moment each threshold was crossed as a CounterMarker. The
 * WhenTime…HitZero properties read those markers back. Tagged offsets are added on top of the
 * counted time, and every start goes through Reset first. CounterExtensions tests whether the time
 * spans of two counters overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Counters
{
    public class Counter : IReadOnlyCounter, IWriteableCounter
    {
        /// <summary>
        /// These tags are both the keys of _autoMarkerSettings and the Tag of each marker
        /// CaptureAutoMarkers records, which is how the WhenTime…HitZero properties find them.
        /// </summary>
        private const string AutoMarkerKeyCounterLimitHit = "CounterLimitHit";
        private const string AutoMarkerKeyCounterAllowanceLimitHit = "CounterAllowanceLimitHit";

        private TimeSpan _timeUsed;
        private TimeSpan _counterLimit;
        private Dictionary<string, TimeSpan> _offsets;
        private readonly PotentialViolations _potentialViolations;
        private CounterMarkers _counterMarkers;
        /// <summary>
        /// Maps each auto-marker tag to the TimeUsed value at which it fires; only
        /// UpdateDefaultAutoMarkerSettings writes it, so it holds exactly the two tags, with
        /// thresholds CounterLimit and CounterLimit plus CounterLimitAllowance.
        /// </summary>
        private Dictionary<string, TimeSpan> _autoMarkerSettings;
        private TimeSpan _counterLimitAllowance;

        public Counter()
        {
            _offsets = new Dictionary<string, TimeSpan>();
            _potentialViolations = new PotentialViolations();
            _counterMarkers = new CounterMarkers();
            _autoMarkerSettings = new Dictionary<string, TimeSpan>();
            UpdateDefaultAutoMarkerSettings();
        }

        public DateTime LastUpdateMarker { get; set; }

        public DateTime? WhenStarted { get; set; }
        public DateTime? WhenStopped { get; set; }

        /// <summary>
        /// Takes the first marker with the tag, so this is null until the limit is crossed, or
        /// after Reset or UpdateCounterLimits removes the marker.
        /// </summary>
        public DateTime? WhenTimeRemainingHitZero => _counterMarkers
			.FirstOrDefault(cm => cm.Tag == AutoMarkerKeyCounterLimitHit)?.WhenMarkerHit;

        public DateTime? WhenTimeRemainingWithAllowanceHitZero => _counterMarkers
			.FirstOrDefault(cm => cm.Tag == AutoMarkerKeyCounterAllowanceLimitHit)?.WhenMarkerHit;

        public string LatestEntryId { get; protected set; }

        public TimeSpan TotalOffset
        {
            // Aggregate without a seed throws on an empty sequence, so the Any check makes no
            // offsets yield TimeSpan.Zero.
            get { return _offsets.Any() ? _offsets.Values.Aggregate((c1, c2) => c1.Add(c2)) : TimeSpan.Zero; }
        }

        public TimeSpan TimeUsed
        {
            // Offsets count as used time here, so remaining times and auto-marker crossings all
            // include them.
            get { return _timeUsed.Add(TotalOffset); }
        }

        public TimeSpan CounterLimit
        {
            get { return _counterLimit; }
            set
            {
                _counterLimit = value;
                UpdateDefaultAutoMarkerSettings();
            }
        }

        public TimeSpan CounterLimitAllowance
        {
            get { return _counterLimitAllowance; }
            set
            {
                _counterLimitAllowance = value;
                UpdateDefaultAutoMarkerSettings();
            }
        }

        /// <summary>
        /// Zero turns off the automatic reset in Increment.
        /// </summary>
        public TimeSpan CounterMaxBeforeAutoReset { get; set; }
        private void UpdateDefaultAutoMarkerSettings()
        {
            _autoMarkerSettings[AutoMarkerKeyCounterLimitHit] = _counterLimit;
            _autoMarkerSettings[AutoMarkerKeyCounterAllowanceLimitHit] = _counterLimit + _counterLimitAllowance;
        }

        public TimeSpan TimeRemaining
        {
            get
            {
                // Clamped at zero: a 70 hour limit with 72 hours used gives zero rather than minus
                // two hours.
                var timeRemaining = CounterLimit - TimeUsed;
                return (timeRemaining.TotalHours < 0) ? TimeSpan.Zero : timeRemaining;
            }
        }

        public TimeSpan TimeRemainingWithAllowance
        {
            get
            {
                var timeRemaining = (CounterLimit + CounterLimitAllowance) - TimeUsed;
                return (timeRemaining.TotalHours < 0) ? TimeSpan.Zero : timeRemaining;
            }
        }

        public bool IsStarted => WhenStarted.HasValue && !WhenStopped.HasValue;

        public PotentialViolations PotentialViolations
        {
            get { return _potentialViolations; }
        }

        public CounterMarkers CounterMarkers
        {
            get { return _counterMarkers; }
        }

        public void Start(DateTime startDateTime)
        {
            // Reset runs first, so any previous time, offsets, markers and potential violations
            // are discarded before the new start is recorded.
            Reset();
            WhenStarted = startDateTime;
            LastUpdateMarker = startDateTime;
        }

        public void Stop(DateTime stopDateTime)
        {
            WhenStopped = stopDateTime;
        }

        public virtual void Reset()
        {
            _potentialViolations.Clear();
            WhenStarted = null;
            WhenStopped = null;
            LatestEntryId = null;
            _timeUsed = TimeSpan.Zero;
            // MinValue lets the first Increment after a reset pass its time guard.
            LastUpdateMarker = DateTime.MinValue;
            _offsets.Clear();
            _counterMarkers.Clear();
        }

        public void UpdateCounterLimits(TimeSpan limit, TimeSpan limitAllowance, TimeSpan? maxBeforeAutoReset = null)
        {
            CounterLimit = limit;
            CounterLimitAllowance = limitAllowance;
            CounterMaxBeforeAutoReset = maxBeforeAutoReset ?? CounterMaxBeforeAutoReset;

            // Raising a limit above the time already used drops its hit marker: with 70 hours
            // used, moving the limit from 70 to 75 hours leaves 5 hours remaining, so the
            // CounterLimitHit marker is removed.
            if (!TimeRemaining.IsZero())
            {
                _counterMarkers.RemoveAll(m => m.Tag == AutoMarkerKeyCounterLimitHit);
            }

            if (!TimeRemainingWithAllowance.IsZero())
            {
                _counterMarkers.RemoveAll(m => m.Tag == AutoMarkerKeyCounterAllowanceLimitHit);
            }
        }

        public void SetOffset(string tag, TimeSpan offset)
        {
            // A repeated tag replaces its earlier offset rather than adding to it.
            _offsets[tag] = offset;
        }

        public CounterIncrementResult Increment(LogbookEntryEvent currentEntryEvent, DateTime endTimeForRequest)
        {
            var result = new CounterIncrementResult();

            DateTime newMarker = currentEntryEvent.EventTimeStamp;

            // Time is only counted when the event or the request end is at or after the last
            // update, so calls that end before what was already counted change nothing and return
            // a default result.
            if (LastUpdateMarker <= newMarker || LastUpdateMarker <= endTimeForRequest)
            {
                if (!IsStarted)
                {
                    // Start resets the counter and sets LastUpdateMarker to the event time.
                    Start(newMarker);
                    result.DidStart = true;
                }

                // The prior total is kept so CaptureAutoMarkers can tell which thresholds this
                // increment crossed.
                TimeSpan timeUsedCache = TimeUsed;

                // Counting from the later of the event time and the last update keeps a span from
                // being counted twice: last update 10:00, event 09:30 and request end 11:00 add
                // one hour from 10:00, while an event at 10:15 adds 45 minutes.
                var incrementFrom = newMarker > LastUpdateMarker ? newMarker : LastUpdateMarker;
                var incrementBy = endTimeForRequest - incrementFrom;
                _timeUsed = _timeUsed.Add(incrementBy);

                // Markers are captured before the auto-reset check, so a reset in this same call
                // clears them too.
                CaptureAutoMarkers(timeUsedCache, TimeUsed, incrementFrom);
                result.IncrementedBy = incrementBy;
                LatestEntryId = currentEntryEvent.Id;
                LastUpdateMarker = endTimeForRequest;

                if (CounterMaxBeforeAutoReset != TimeSpan.Zero && TimeUsed >= CounterMaxBeforeAutoReset)
                {
                    // Reset clears LatestEntryId and the start time, but the returned result still
                    // reports IncrementedBy.
                    Reset();
                }
            }

            return result;
        }

        /// <summary>
        /// For each threshold, a marker is added when the total moved from at or below it to at or
        /// above it; both bounds are inclusive, so a call that starts exactly on a threshold adds
        /// another marker with the same tag, and readers take the first.
        /// </summary>
        private void CaptureAutoMarkers(TimeSpan previousTimeUsed, TimeSpan currentTimeUsed, DateTime incrementedFrom)
        {
            foreach (var autoMarkerSetting in _autoMarkerSettings)
            {
                var autoMarkerTime = CalculateAutoMarker(autoMarkerSetting.Value, previousTimeUsed, currentTimeUsed, incrementedFrom);
                if (autoMarkerTime != null)
                {
                    _counterMarkers.Add(new CounterMarker
                    {
                        Tag = autoMarkerSetting.Key,
                        WhenMarkerHit = autoMarkerTime.Value,
                    });
                }
            }
        }

        public virtual IReadOnlyCounter DeepCopy()
        {
            // MemberwiseClone copies the value fields; the offsets, markers and marker settings
            // are rebuilt so the copy can change on its own, while the readonly
            // _potentialViolations stays shared between the copy and the original.
            var newCopy = (Counter)MemberwiseClone();
            newCopy._offsets = new Dictionary<string, TimeSpan>(_offsets);
            newCopy._counterMarkers = new CounterMarkers(_counterMarkers.Select(cm=> cm.DeepCopy()));
            newCopy._autoMarkerSettings = new Dictionary<string, TimeSpan>(_autoMarkerSettings);
            return newCopy;
        }

        internal static DateTime? CalculateAutoMarker(TimeSpan autoMarkerTimeSpan, TimeSpan previousTimeUsed, TimeSpan currentTimeUsed, DateTime incrementedFrom)
        {
            DateTime? autoMarkerTime = null;
            if (currentTimeUsed >= autoMarkerTimeSpan && previousTimeUsed <= autoMarkerTimeSpan)
            {
                // The crossing time is interpolated from the increment start: threshold 70 hours,
                // previous 69 hours, current 71 hours and increment start 10:00 give 11:00.
                autoMarkerTime = incrementedFrom + (autoMarkerTimeSpan - previousTimeUsed);
            }
            return autoMarkerTime;
        }
    }

    public static class CounterExtensions
    {
        public static bool OverlapsWith(this IReadOnlyCounter counter, IReadOnlyCounter counter2)
        {
            // A counter that has not started is placed at DateTime.MinValue, and each counter
            // spans TimeUsed from its start.
            var startOne = counter.WhenStarted ?? DateTime.MinValue;
            var endOne = startOne.Add(counter.TimeUsed);
            var startTwo = counter2.WhenStarted ?? DateTime.MinValue;
            var endTwo = startTwo.Add(counter2.TimeUsed);
            // In effect the clauses require startOne <= endTwo and endOne >= startTwo, with
            // touching ends counting: 08:00 plus 2 hours and 09:00 plus 3 hours overlap because
            // 10:00 >= 09:00 and 08:00 <= 12:00.
            return (startOne >= startTwo && startOne <= endTwo) || // Start one inside two
                (endOne >= startTwo && startOne <= endTwo);
        }
    }
}
