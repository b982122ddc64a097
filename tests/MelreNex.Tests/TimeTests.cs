/*
 * Tests the time helpers on US Central time: the next start of day across daylight saving changes,
 * the bounds of a terminal day, logbook segments shown in local time, the test clock backdoor, and
 * named timers. Each test resets the container and registers a real TimeManager set to Chicago.
 */
using System;
using System.Threading;
using MelreNex.US.Logbook;
using MelreNex.US.Settings;
using MelreNex.US.Time;
using Xunit;

namespace MelreNex.Tests
{
    public class TimeTests
    {
        private readonly TimeManager _timeManager;

        public TimeTests()
        {
            TestApp.Reset();
            _timeManager = TestApp.UseTimeManager();
        }

        /// <summary>
        /// Every date falls in 2026, so the daylight saving switch dates in the tests are fixed.
        /// </summary>
        private static DateTime Utc(int month, int day, int hour, int minute = 0, int second = 0)
            => new DateTime(2026, month, day, hour, minute, second, DateTimeKind.Utc);

        [Fact]
        public void NextStartOfDayStepsTwentyThreeOrTwentyFiveHoursAcrossDaylightSaving()
        {
            // Chicago midnights: 06:00Z in winter, 05:00Z in summer; 2026 switches on Mar 8 and Nov 1.
            Assert.Equal(Utc(1, 11, 6), Utc(1, 10, 6).GetNextStartOfDayUtc());
            // Mar 8 06:00Z is the last winter midnight; the next start of day is Mar 9 05:00Z, 23
            // hours later.
            Assert.Equal(Utc(3, 9, 5), Utc(3, 8, 6).GetNextStartOfDayUtc());
            // Going back to winter time, Nov 1 05:00Z steps to Nov 2 06:00Z, 25 hours later.
            Assert.Equal(Utc(11, 2, 6), Utc(11, 1, 5).GetNextStartOfDayUtc());
            // With a count of 3 the steps add up across the switch: Mar 7 06:00Z moves to Mar 10
            // 05:00Z.
            Assert.Equal(Utc(3, 10, 5), Utc(3, 7, 6).GetNextStartOfDayUtc(3));
            // Mar 9 20:00Z is 15:00 CDT on Mar 9, whose local day began at 05:00Z.
            Assert.Equal(Utc(3, 9, 5), _timeManager.GetStartOfTerminalDayInUtc(Utc(3, 9, 20)));
            // A time with no kind is read as UTC: Mar 10 03:00Z is Mar 9 22:00 CDT, so the day is
            // still Mar 9.
            Assert.Equal(Utc(3, 9, 5), _timeManager.GetStartOfTerminalDayInUtc(new DateTime(2026, 3, 10, 3, 0, 0)));
            // The end of the day is one second before the next start, Mar 10 05:00Z.
            Assert.Equal(Utc(3, 10, 4, 59, 59), _timeManager.GetEndOfTerminalDayInUtc(Utc(3, 9, 20)));
        }

        [Fact]
        public void SegmentsRunInLocalTimeToTheNextEntryOrToNow()
        {
            // In January Chicago is UTC-6, so 14:00:30Z shows as 08:00:30 local.
            var drive = new LogbookEntry { EventType = LogbookEventType.Drive, EntryTimeStamp = Utc(1, 10, 14, 0, 30) };
            var off = new LogbookEntry { EventType = LogbookEventType.FinishWork, EntryTimeStamp = Utc(1, 10, 15, 30, 10) };

            var closed = new LogbookSegment(drive, off, _timeManager);
            Assert.Equal(new DateTime(2026, 1, 10, 8, 0, 30), closed.StartTime);
            Assert.Equal(new DateTime(2026, 1, 10, 9, 30, 10), closed.EndTime);
            // The raw span from 14:00:30 to 15:30:10 is 89 min 40 s, yet Duration is expected to
            // be a whole 90 minutes.
            Assert.Equal(TimeSpan.FromMinutes(90), closed.Duration);

            off.EntryTimeStamp = _timeManager.CurrentDateTimeUtc.AddHours(-2);
            // With no next entry the segment runs to now; this constructor takes no time manager.
            var open = new LogbookSegment(off, null);
            Assert.Equal(TimeSpan.FromHours(2), open.Duration);
            // An open segment's end is the current local time, allowed to differ by up to five
            // seconds.
            Assert.True((_timeManager.CurrentDateTimeLocal - open.EndTime.Value).Duration() < TimeSpan.FromSeconds(5));

            // A login segment has no length, whatever entry follows it.
            var login = new LogbookSegment(new LogbookEntry { EventType = LogbookEventType.Login, EntryTimeStamp = Utc(1, 10, 14) }, off, _timeManager);
            Assert.Equal(login.StartTime, login.EndTime);
            Assert.Equal(TimeSpan.Zero, login.Duration);
        }

        [Fact]
        public void TestClockShiftsTheTimeAndIsAppliedAgainFromSettingsOnStart()
        {
            try
            {
                TimeManager.AdjustDateTimeUITestBackdoor(new DateTime(2030, 5, 1, 12, 0, 0, DateTimeKind.Utc));
                Assert.True(_timeManager.CurrentDateTimeUtc - new DateTime(2030, 5, 1, 12, 0, 0) < TimeSpan.FromSeconds(5));
                // 12:00Z on 1 May is 07:00 CDT, and the zone text is the daylight name.
                Assert.Equal(7, _timeManager.CurrentDateTimeLocal.Hour);
                Assert.Equal(_timeManager.CurrentTimeZoneInfo.DaylightName, _timeManager.CurrentTimeZoneAsText);

                var settings = Fake<ISettings>.Create(out var fake);
                // A new TimeManager picks up the shifted clock from the TardisDateTime setting
                // when it is built.
                fake.Returns["get_TardisDateTime"] = "2031-01-01T00:00:00.0000000Z";
                Assert.Equal(2031, new TimeManager(settings).CurrentDateTimeUtc.Year);
            }
            finally
            {
                // The backdoor is static, so the clock is reset to now even when an assert fails.
                TimeManager.AdjustDateTimeUITestBackdoor(DateTime.UtcNow);
            }
        }

        [Fact]
        public void NamedTimerTicksUntilPausedAndStopsWhenRemoved()
        {
            var ticks = 0;
            // The callback runs on timer threads, so the count is kept with Interlocked. One tick
            // happens before the call returns.
            var id = _timeManager.AddTimerAndTickImmediately(20, () => Interlocked.Increment(ref ticks));
            Assert.Equal(1, ticks);
            Assert.True(SpinWait.SpinUntil(() => ticks >= 3, 2000));

            _timeManager.PauseAllTimers();
            Assert.False(_timeManager.IsTimerEnabled(id));
            // The wait lets any tick already under way finish before the paused count is taken.
            Thread.Sleep(50);
            var paused = ticks;
            Thread.Sleep(100);
            Assert.Equal(paused, ticks);

            _timeManager.EnableAllTimers();
            Assert.True(_timeManager.IsTimerEnabled(id));
            Assert.True(SpinWait.SpinUntil(() => ticks > paused, 2000));

            _timeManager.RemoveTimer(id);
            Assert.False(_timeManager.IsTimerEnabled(id));
            Thread.Sleep(50);
            var removed = ticks;
            Thread.Sleep(100);
            Assert.Equal(removed, ticks);
        }
    }
}
