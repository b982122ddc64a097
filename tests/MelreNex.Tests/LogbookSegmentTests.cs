/*
 * Checks how LogbookEntryConverter.Convert turns entries into segments. The time manager and the
 * common functions are fakes, and Convert formats each segment as its type with its start and end
 * hours, joined by commas, so that a whole result can be compared as one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Utils.Converters;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using Xunit;
using Type = MelreNex.US.Logbook.LogbookEventType;

namespace MelreNex.Tests
{
    public class LogbookSegmentTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 4);

        /// <summary>
        /// The id is "e" followed by the hour, so no two entries on different hours share one.
        /// </summary>
        static LogbookEntry Entry(double hour, Type type, double? odo = null) =>
            new LogbookEntry { Id = "e" + hour, EntryTimeStamp = Day.AddHours(hour), EventType = type, Odo = odo };

        static string Convert(LogbookEntry[] entries, bool ignoreRemovedEntries, out List<LogbookSegment> segments)
        {
            var timeManager = Fake<ITimeManager>.Create(out var time);
            // ToLocalDateTime returns its argument, so local times equal UTC times and the hours
            // read straight through.
            time.Returns["ToLocalDateTime"] = (Func<object[], object>)(args => args[0]);
            // With the current time at hour 12, the last open segment ends at 12.
            time.Returns["get_CurrentDateTimeLocal"] = Day.AddHours(12);
            time.Returns["get_CurrentDateTimeUtc"] = Day.AddHours(12);
            segments = LogbookEntryConverter.Convert(entries, ignoreRemovedEntries, Fake<ICommonFunctions>.Create(out _), timeManager);
            return string.Join(", ", segments.Select(s => $"{s.EventType} {s.StartTime.Hour}-{s.EndTime?.Hour}"));
        }

        /// <summary>
        /// Each duty status runs to the next; the last one stays open until now. A note-like event
        /// is a point, and two drives in a row carry the end odometer back.
        /// </summary>
        [Fact]
        public void EntriesBecomeSegmentsInTimeOrder()
        {
            var entries = new[]
            {
                Entry(0, Type.Rest), Entry(6, Type.Drive, 100), Entry(7, Type.ChangeVehicle), Entry(8, Type.Drive, 150),
                Entry(9, Type.Work, 180), Entry(10, Type.Work, 200)
            };

            // ChangeVehicle at 07:00 is a point segment from 7 to 7 and does not end the drive
            // from 6 to 8.
            Assert.Equal("Rest 0-6, Drive 6-8, ChangeVehicle 7-7, Drive 8-9, Work 9-10, Work 10-12", Convert(entries, false, out var segments));
            // The first drive's end odometer is 180, the reading at 09:00 where the second drive
            // ends, not the 150 at which the second drive starts.
            Assert.Equal(180, segments[1].OdoReadingEnd);
            // The last work segment runs from 10 to the current hour of 12, so 2 hours.
            Assert.Equal(TimeSpan.FromHours(2), segments.Last().Duration);
        }

        [Fact]
        public void ARemovedDutyStatusNeitherEndsTheOpenSegmentNorStartsOne()
        {
            var removed = Entry(8, Type.Work);
            removed.RevisionType = RevisionType.Remove;

            // With removed entries ignored, the removed work entry at 08:00 drops out, so the
            // drive runs from 6 to 10.
            Assert.Equal("Rest 0-6, Drive 6-10, Rest 10-12", Convert(new[] { Entry(0, Type.Rest), Entry(6, Type.Drive, 100), removed, Entry(10, Type.Rest) }, true, out _));
        }
    }
}
