using System;

namespace MelreNex.US.Time
{
    /// <summary>
    /// The app's clock. A test may move it: the offset from the device clock is then added to the
    /// current time.
    /// </summary>
    public class TimeManager
    {
        /// <summary>
        /// Zero until a test moves the clock.
        /// </summary>
        public static TimeSpan TestClockOffset { get; private set; }

        /// <summary>
        /// Moves the app clock so that now is the given UTC time.
        /// </summary>
        public static void AdjustDateTimeUITestBackdoor(DateTime utc)
        {
            TestClockOffset = utc - DateTime.UtcNow;
        }
    }
}
