/*
 * Integration tests that start the app, resolve its managers from the Mvx container and check how
 * the database layer behaves. The checks cover migrating old logbook tables, storing and reading
 * back a certified-day snapshot, and rebuilding the rolling list of entries. The migration tests
 * set the stored schema version to 0 before calling Migrate, so migration starts from the oldest
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.US.Database;
using MelreNex.US.Logbook;
using MelreNex.US.Settings;
using MelreNex.US.Time;
using MvvmCross.Platform;
using Xunit;

namespace MelreNex.Tests
{
    public class DatabaseTests
    {
        private readonly IDatabaseManager _database;

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test. Start comes
        /// first so the container has its registrations in place before Resolve is called.
        /// </summary>
        public DatabaseTests()
        {
            InitializedApp.Start();
            _database = Mvx.Resolve<IDatabaseManager>();
        }

        /// <summary>
        /// Year and month are fixed, so only the day and hour vary; for example, Utc(2, 8) is day 2
        /// at 08:00 UTC.
        /// </summary>
        private static DateTime Utc(int day, int hour) => new DateTime(2026, 3, day, hour, 0, 0, DateTimeKind.Utc);

        [Fact]
        public async Task MigrationFromVersionZeroMovesTheOldTablesIntoTheNewOnes()
        {
            // Seeds old-layout rows: a verified period for driver 42, a work entry and a violation
            // entry in period 7, and a note on entry 1.
            _database.SaveItem(new LogbookPeriodModel { ID = 7, DriverId = 42, StartDate = Utc(2, 6), Status = LogbookStatus.Verified });
            _database.SaveItem(new LogbookModel { ID = 1, PeriodId = 7, EventType = LogbookEventType.Work, StartTime = Utc(2, 8) });
            // The violation type is stored only inside the Attributes JSON, and the assert further
            // down expects migration to read it as DRIVING.
            _database.SaveItem(new LogbookModel { ID = 2, PeriodId = 7, EventType = LogbookEventType.Violation, StartTime = Utc(2, 20), Attributes = "{\"VIOLATION_TYPE\":\"DRIVING\"}" });
            _database.SaveItem(new LogbookNoteModel { ID = 3, LogId = 1, Note = "Loading" });
            // A version of 0 makes Migrate treat the database as untouched, so it runs every step.
            Plugin.Settings.CrossSettings.Current.AddOrUpdateValue("database_version_number_key", 0);

            await Mvx.Resolve<IDataMigrationManager>().Migrate();

            // Single() also checks that migration produced exactly one period, with no duplicates.
            var period = _database.GetAllItems<LogbookPeriod>().Single();
            Assert.Equal(42, period.Driver);
            // A Verified period is expected to come out as Complete.
            Assert.Equal(SyncStatus.Complete, period.SyncStatus);
            // Only the work row lands in LogbookEntry; the violation row goes to LogbookViolation
            // instead.
            var entry = _database.GetAllItems<LogbookEntry>().Single();
            Assert.Equal((LogbookEventType.Work, period.Id, 42L, Utc(2, 8)), (entry.EventType, entry.Period, entry.Driver.Value, entry.EntryTimeStamp));
            var violation = _database.GetAllItems<LogbookViolation>().Single();
            Assert.Equal((LogbookViolationType.DRIVING, 42L, Utc(2, 20)), (violation.LogbookViolationType, violation.Driver.Value, violation.EntryTimeStamp));
            // The note was keyed by the old numeric id 1, but it is found here through the new
            // entry's Id, so migration must re-key notes.
            Assert.Equal(entry.Id, _database.GetAllLogbookNotesByEntryId(entry.Id).Single().LogId);
            // Migration ends by recording schema version 6.
            Assert.Equal(6, AppSettings.DatabaseVersionNumber);
        }

        [Fact]
        public async Task MigrationLeavesAnInProgressPeriodAndEntryPendingSoTheyAreSentAgain()
        {
            _database.SaveItem(new LogbookPeriodModel { ID = 8, DriverId = 42, StartDate = Utc(2, 6), Status = LogbookStatus.InProgress });
            // InProgress rows are expected to become Pending rather than Complete.
            _database.SaveItem(new LogbookModel { ID = 4, PeriodId = 8, EventType = LogbookEventType.Work, StartTime = Utc(2, 8), Status = LogbookStatus.InProgress });
            Plugin.Settings.CrossSettings.Current.AddOrUpdateValue("database_version_number_key", 0);

            await Mvx.Resolve<IDataMigrationManager>().Migrate();

            Assert.Equal(SyncStatus.Pending, _database.GetAllItems<LogbookPeriod>().Single().SyncStatus);
            Assert.Equal(SyncStatus.Pending, _database.GetAllItems<LogbookEntry>().Single().SyncStatus);
        }

        [Fact]
        public void CertifiedDaySnapshotIsStoredAndReadBack()
        {
            var timeManager = Mvx.Resolve<ITimeManager>();
            var drive = new LogbookEntry { Id = "d", EventType = LogbookEventType.Drive, EntryTimeStamp = Utc(3, 14), VehicleRego = "TRK1" };
            var off = new LogbookEntry { Id = "o", EventType = LogbookEventType.FinishWork, EntryTimeStamp = Utc(3, 18) };
            // The first segment runs from the drive to the finish; the second starts at the finish
            // and has no next entry.
            var segments = new List<LogbookSegment> { new LogbookSegment(drive, off, timeManager), new LogbookSegment(off, null, timeManager) };
            segments[0].AssociatedNotes = new List<LogbookNote> { new LogbookNote { Note = "Fuel stop" } };
            var certified = Mvx.Resolve<ILogbookEntryManager>().CreateLogbookCertifiedEntry(Utc(3, 20), "day-3");
            var snapshots = Mvx.Resolve<ILogbookSnapshotManager>();

            var saved = snapshots.PersistSnapshotRecord(new LogbookSnapshotModel { Identifier = "day-3" }, certified, segments);

            var snapshot = snapshots.GetLogbookSnapshotEntryByIdentifier("day-3");
            Assert.Equal(saved.ID, snapshot.ID);
            // A nonzero ID shows that the save assigned a key.
            Assert.NotEqual(0, snapshot.ID);
            var activities = snapshots.GetAllLogbookSnapshotActivitiesBySnapshotId(snapshot.ID);
            Assert.Equal(new[] { "Drive", LogbookEventType.FinishWork.ToString() }, activities.Select(a => a.EventType));
            // The drive runs from 14:00 to 18:00, which is 240 minutes. The segment ends at the
            // next entry's timestamp, and the whole span also counts as work time.
            Assert.Equal(("TRK1", Utc(3, 18), 240, 240), (activities[0].VehicleReg, activities[0].EndTime, activities[0].DurationMinutes, activities[0].WorkDurationMinutes));
            Assert.Equal("Fuel stop", snapshots.GetAllLogbookSnapshotNotesByActivityId(activities[0].ID).Single().Note);
            Assert.Empty(snapshots.GetAllLogbookSnapshotNotesByActivityId(activities[1].ID));
            // Persisting the snapshot writes its identifier into the certified entry's SNAPSHOT_ID
            // attribute.
            Assert.Equal("day-3", _database.GetItem<LogbookEntry>(certified.Id).GetAttributeValue("SNAPSHOT_ID"));
        }

        [Fact]
        public void SavedEntriesComeBackInTheRollingListInTimeOrder()
        {
            var entries = Mvx.Resolve<ILogbookEntryManager>();
            var now = Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc;
            // Entries are saved out of time order: the drive at -2h with an odometer of 1200, then
            // work at -5h, then one at -10 days.
            var drive = entries.SaveLogbookEntry(entries.CreateNewEntry(LogbookEventType.Drive, now.AddHours(-2), LogbookEntryType.Auto, null, 1200, null));
            var work = entries.SaveLogbookEntry(entries.CreateNewEntry(LogbookEventType.Work, now.AddHours(-5), LogbookEntryType.Manual, null, null, null));
            entries.SaveLogbookEntry(entries.CreateNewEntry(LogbookEventType.Work, now.AddDays(-10), LogbookEntryType.Manual, null, null, null));

            // Reset rebuilds RollingList from storage. The 10-day-old entry is left out, and the
            // other two are sorted by time, so work comes before drive.
            entries.Reset();

            Assert.Equal(new[] { work.Id, drive.Id }, entries.RollingList.Select(e => e.Id));
            Assert.Equal(1200, entries.RollingList[1].Odo);
            Assert.Equal(drive.Id, entries.GetNextLogbookEntry(work, out _).Id);
            // Invalidation returns a Remove revision that points back at the drive. The next
            // assert shows this revision taking the drive's place in the list.
            var removed = entries.InvalidateLogbookEntry(drive);
            Assert.Equal((RevisionType.Remove, drive.Id), (removed.RevisionType, removed.OriginalEntry));
            Assert.Equal(new[] { work.Id, removed.Id }, entries.RollingList.Select(e => e.Id));
        }
    }
}
