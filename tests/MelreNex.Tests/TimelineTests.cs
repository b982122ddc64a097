/*
 * Tests that a rules run, started by a timer message, fills the day timeline with its status rows,
 * entry markers and violations. It also checks that the period view lays out eight days from today
 * backwards, with yesterday's markers and violation on yesterday's row. The logbook is seeded with
 * three entries from yesterday in US Central time.
 */
using System;
using System.Linq;
using System.Threading;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Time;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xunit;
using Type = MelreNex.US.Logbook.LogbookEventType;

namespace MelreNex.Tests
{
    public class TimelineTests
    {
        /// <summary>
        /// Yesterday, US Central: on duty at 05:00, driving 06:00 to 14:30 without a break, which
        /// breaks the 8 hour limit at 14:00, then off duty into today.
        /// </summary>
        [Fact]
        public void AfterARulesRunTheTimelinesShowEachDayOfThePeriodWithItsMarkersAndViolations()
        {
            InitializedApp.Start();
            var time = Mvx.Resolve<ITimeManager>();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            // Today and yesterday are local midnights, so the entry hours below are hours after
            // local midnight.
            var today = time.GetStartOfTerminalDayInLocal(time.CurrentDateTimeUtc);
            var yesterday = today.AddDays(-1);
            var entries = Mvx.Resolve<ILogbookEntryManager>();
            // 14.5 stands for 14:30; each local time is turned into UTC before it is stored.
            foreach (var (hour, status) in new[] { (5, Type.OnDuty), (6, Type.Driving), (14.5, Type.OffDuty) })
                entries.SaveLogbookEntry(entries.CreateNewEntry(status, time.ToUniversalTime(yesterday.AddHours(hour)), LogbookEntryType.Auto, null, null, null));
            var timeline = new TimelineViewModel(Mvx.Resolve<ITimelineManager>(), Mvx.Resolve<ILogger>(), messenger);
            var period = new PeriodTimeLinesViewModel(messenger, time) { IsEightDayViewVisible = true };

            // The timer message starts the rules run. Its results arrive on other threads, hence
            // the wait that follows.
            messenger.Publish(new TimerUpdatedMessage(this, time.CurrentDateTimeUtc));

            Assert.True(SpinWait.SpinUntil(() => timeline.ViolationMarkersList != null, 10000));
            Assert.Equal(new[] { "OFF", "SB", "D", "ON" }, timeline.StatusList);
            // Markers are measured in hours from yesterday's midnight: 5, 6 and 14.5.
            Assert.Equal(new[] { (5.0, "ON"), (6, "D"), (14.5, "OFF") }, timeline.MarkersList.Select(m => ((m.Time - yesterday).TotalHours, m.Status)));
            var violation = Assert.Single(timeline.ViolationMarkersList);
            // The violation starts at 14:00, eight hours after driving began at 06:00.
            Assert.Equal((LogbookViolationType.DrivingWithoutRest, yesterday.AddHours(14)), (violation.LogbookViolationType, violation.StartTime));

            period.UpdateDutyPeriodSegments();
            // Row 0 is today and row 7 is seven days back.
            Assert.Equal(Enumerable.Range(0, 8).Select(i => today.AddDays(-i)), period.Timelines.Select(t => t.TimelineDateTime));
            // Today's only marker is OFF at midnight, carried over from yesterday's last entry.
            Assert.Equal((today, "OFF"), (period.Timelines[0].MarkersList.Single().Time, period.Timelines[0].MarkersList.Single().Status));
            Assert.Equal(3, period.Timelines[1].MarkersList.Count);
            Assert.Equal(violation.ID, period.Timelines[1].ViolationsList.Single().ID);
            // The day before yesterday has no entries, so its row has no markers.
            Assert.Empty(period.Timelines[2].MarkersList);
        }
    }
}
