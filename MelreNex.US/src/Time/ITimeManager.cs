using System;


namespace MelreNex.US.Time
{
    public interface ITimeManager
    {
        /// <summary>
        /// Text form of the current time zone.
        /// </summary>
        string CurrentTimeZoneAsText { get; }

        DateTime CurrentDateTimeUtc { get; }
        DateTime CurrentDateTimeLocal { get; }
        DateTime StartDateTime { get; }
        DateTime EndDateTime { get; }
        /// <summary>
        /// Settable, so changes here affect every local-time conversion that follows.
        /// </summary>
        TimeZoneInfo CurrentTimeZoneInfo { get; set; }

        DateTime ToLocalDateTime(DateTime dateTime);
        DateTime ToLocalDateTime(DateTime dateTime, TimeZoneInfo timeZone);
        /// <summary>
        /// Nullable overload: null input stays null, and a null zone falls back to the
        /// implementation's choice.
        /// </summary>
        DateTime? ToLocalDateTime(DateTime? dateTime, TimeZoneInfo timeZone = null);

        DateTime ToUniversalTime(DateTime dateTime, TimeZoneInfo timeZone = null);

        /// <summary>
        /// The returned Guid is the only handle for removing or checking the timer.
        /// </summary>
        Guid AddTimer(int interval, Action action);

        /// <summary>
        /// Same as AddTimer but also runs the action once at once.
        /// </summary>
        Guid AddTimerAndTickImmediately(int interval, Action action);

        TimeZoneInfo FindSystemTimeZoneById(string timeZone);
        void RemoveTimer(Guid timerId);
        bool IsTimerEnabled(Guid timerId);
        void StopAllTimers();
        void EnableAllTimers();
        /// <summary>
        /// Pause is separate from Stop and Enable so timers can be resumed without being created
        /// again.
        /// </summary>
        void PauseAllTimers();

        /// <summary>
        /// Calculates the beginning of the terminal day as an UTC date
        /// </summary>
        /// <param name="t">A point in time</param>
        /// <returns>Midnight (start of day) in Terminal TZ, as a UTC date</returns>
        DateTime GetStartOfTerminalDayInUtc(DateTime t);

        /// <summary>
        /// Calculates the beginning of the terminal day as an LOCAL date
        /// </summary>
        /// <param name="t">A point in time</param>
        /// <returns>Midnight (start of day) in Terminal TZ, as a LOCAL date</returns>
        DateTime GetStartOfTerminalDayInLocal(DateTime t);
        /// <summary>
        /// Counterpart of GetStartOfTerminalDayInUtc for the day's end.
        /// </summary>
        DateTime GetEndOfTerminalDayInUtc(DateTime t);
    }
}
