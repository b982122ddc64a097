using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using MelreNex.US.Settings;

namespace MelreNex.US.Time
{
    /// <summary>
    /// The app clock: the device clock moved by the test-clock offset, read in the driver's time
    /// zone (the device's zone unless set), and the named timers that run on it.
    /// </summary>
    public class TimeManager : ITimeManager
    {
        /// <summary>
        /// Shared by every instance, because the test backdoor is static.
        /// </summary>
        private static TimeSpan _testClockOffset = TimeSpan.Zero;

        private readonly Dictionary<Guid, NamedTimer> _timers = new Dictionary<Guid, NamedTimer>();

        /// <summary>
        /// A test time stored by the Tardis screen is applied again when the app starts.
        /// </summary>
        public TimeManager(ISettings settings)
        {
            CurrentTimeZoneInfo = TimeZoneInfo.Local;
            var tardisDateTime = settings.TardisDateTime;
            if (tardisDateTime != settings.DefaultTardisDateTime
                && DateTime.TryParse(tardisDateTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var utc))
            {
                AdjustDateTimeUITestBackdoor(utc.ToUniversalTime());
            }
        }

        /// <summary>
        /// Moves the app clock so that it reads the given UTC time now and runs on from there.
        /// </summary>
        public static void AdjustDateTimeUITestBackdoor(DateTime dateTimeUtc)
        {
            _testClockOffset = dateTimeUtc - DateTime.UtcNow;
        }

        public string CurrentTimeZoneAsText => CurrentTimeZoneInfo.IsDaylightSavingTime(CurrentDateTimeLocal)
            ? CurrentTimeZoneInfo.DaylightName
            : CurrentTimeZoneInfo.StandardName;

        public DateTime CurrentDateTimeUtc => DateTime.UtcNow + _testClockOffset;

        public DateTime CurrentDateTimeLocal => ToLocalDateTime(CurrentDateTimeUtc);

        /// <summary>
        /// Start of the current terminal day, in UTC.
        /// </summary>
        public DateTime StartDateTime => GetStartOfTerminalDayInUtc(CurrentDateTimeUtc);

        /// <summary>
        /// End of the current terminal day, in UTC.
        /// </summary>
        public DateTime EndDateTime => GetEndOfTerminalDayInUtc(CurrentDateTimeUtc);

        public TimeZoneInfo CurrentTimeZoneInfo { get; set; }

        /// <summary>
        /// The value is read as UTC whatever its Kind.
        /// </summary>
        public DateTime ToLocalDateTime(DateTime dateTime)
        {
            return ToLocalDateTime(dateTime, CurrentTimeZoneInfo);
        }

        public DateTime ToLocalDateTime(DateTime dateTime, TimeZoneInfo timeZone)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc), timeZone);
        }

        public DateTime? ToLocalDateTime(DateTime? dateTime, TimeZoneInfo timeZone = null)
        {
            return dateTime == null ? (DateTime?)null : ToLocalDateTime(dateTime.Value, timeZone ?? CurrentTimeZoneInfo);
        }

        /// <summary>
        /// The value is read as a time in the given zone (the current one by default) whatever its
        /// Kind.
        /// </summary>
        public DateTime ToUniversalTime(DateTime dateTime, TimeZoneInfo timeZone = null)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), timeZone ?? CurrentTimeZoneInfo);
        }

        /// <summary>
        /// interval is in milliseconds; the first tick comes after one interval.
        /// </summary>
        public Guid AddTimer(int interval, Action action)
        {
            var id = Guid.NewGuid();
            var timer = new NamedTimer { Interval = interval, Enabled = true };
            timer.Timer = new Timer(_ => action(), null, interval, interval);
            lock (_timers)
            {
                _timers[id] = timer;
            }
            return id;
        }

        /// <summary>
        /// The immediate tick runs on the caller's thread before this returns.
        /// </summary>
        public Guid AddTimerAndTickImmediately(int interval, Action action)
        {
            var id = AddTimer(interval, action);
            action();
            return id;
        }

        public TimeZoneInfo FindSystemTimeZoneById(string timeZone)
        {
            return TimeZoneInfo.FindSystemTimeZoneById(timeZone);
        }

        public void RemoveTimer(Guid timerId)
        {
            lock (_timers)
            {
                if (_timers.TryGetValue(timerId, out var timer))
                {
                    timer.Timer.Dispose();
                    _timers.Remove(timerId);
                }
            }
        }

        /// <summary>
        /// False for a paused timer and for one that is not known.
        /// </summary>
        public bool IsTimerEnabled(Guid timerId)
        {
            lock (_timers)
            {
                return _timers.TryGetValue(timerId, out var timer) && timer.Enabled;
            }
        }

        /// <summary>
        /// Stops and removes every timer.
        /// </summary>
        public void StopAllTimers()
        {
            lock (_timers)
            {
                foreach (var timer in _timers.Values)
                {
                    timer.Timer.Dispose();
                }
                _timers.Clear();
            }
        }

        public void EnableAllTimers()
        {
            SetAllEnabled(true);
        }

        public void PauseAllTimers()
        {
            SetAllEnabled(false);
        }

        /// <summary>
        /// Local times are taken as terminal-zone times, UTC ones are converted first.
        /// </summary>
        public DateTime GetStartOfTerminalDayInLocal(DateTime t)
        {
            var local = t.Kind == DateTimeKind.Utc ? ToLocalDateTime(t) : t;
            return local.Date;
        }

        /// <summary>
        /// The point is a UTC time whatever its Kind, as times read back from the database are.
        /// </summary>
        public DateTime GetStartOfTerminalDayInUtc(DateTime t)
        {
            return ToUniversalTime(GetStartOfTerminalDayInLocal(DateTime.SpecifyKind(t, DateTimeKind.Utc)));
        }

        /// <summary>
        /// 23:59:59 of the terminal day, as UTC; the point is a UTC time whatever its Kind.
        /// </summary>
        public DateTime GetEndOfTerminalDayInUtc(DateTime t)
        {
            return ToUniversalTime(GetStartOfTerminalDayInLocal(DateTime.SpecifyKind(t, DateTimeKind.Utc)).EndOfDay());
        }

        private void SetAllEnabled(bool enabled)
        {
            lock (_timers)
            {
                foreach (var timer in _timers.Values)
                {
                    timer.Enabled = enabled;
                    var due = enabled ? timer.Interval : Timeout.Infinite;
                    timer.Timer.Change(due, due);
                }
            }
        }

        private class NamedTimer
        {
            public Timer Timer;
            public int Interval;
            public bool Enabled;
        }
    }
}
