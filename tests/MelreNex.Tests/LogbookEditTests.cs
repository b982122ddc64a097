/*
 * Tests the logbook edit screen's view model and the manual entry manager against a freshly
 * started app whose services come from the Mvx container. The constructor saves three automatic
 * entries for yesterday's terminal day, and the tests work on those entries. The first test takes
 * an edit through failed validation and then a good submit, and checks the staged update, the
 * note, the violation from the rerun rules and the close hint. The other tests cover note removal,
 * which entries belong to a terminal day, and a publish that is refused because two adjacent
 * entries share a type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.Configuration;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Xunit;
using Type = MelreNex.US.Logbook.LogbookEventType;

namespace MelreNex.Tests
{
    public class LogbookEditTests
    {
        readonly DateTime _day;
        readonly ILogbookEntryManager _entries;
        /// <summary>
        /// The saved entries in time order; index 1 is the driving entry at 06:00 that the edit
        /// tests open.
        /// </summary>
        readonly List<LogbookEntry> _saved = new List<LogbookEntry>();

        /// <summary>
        /// Yesterday, US Central: off duty, driving from 06:00 at 1000, on duty from 10:00 at 1250.
        /// </summary>
        public LogbookEditTests()
        {
            InitializedApp.Start();
            Mvx.ConstructAndRegisterSingleton<IAppConfigurationManager, AppConfigurationManager>();
            var timeManager = Mvx.Resolve<ITimeManager>();
            // The UTC instant at which yesterday's terminal day begins, so an hour offset added to
            // it is an hour of that terminal day.
            _day = timeManager.GetStartOfTerminalDayInUtc(timeManager.CurrentDateTimeUtc.AddDays(-1));
            _entries = Mvx.Resolve<ILogbookEntryManager>();
            // The off-duty entry has no odometer; the cast to double? gives every tuple the same
            // nullable odometer type, so the other entries can carry 1000 and 1250.
            foreach (var (hour, status, odo) in new[] { (0, Type.OffDuty, (double?)null), (6, Type.Driving, 1000), (10, Type.OnDuty, 1250) })
                _saved.Add(_entries.SaveLogbookEntry(_entries.CreateNewEntry(status, _day.AddHours(hour), LogbookEntryType.Auto, null, odo, null)));
        }

        [Fact]
        public void SubmittingAnEditShowsTheLocationOdometerAndRemarksErrorsThenStagesTheGoodEditAndRunsTheRulesAgain()
        {
            var manager = Mvx.Resolve<ILogbookManualEntryManager>();
            var edit = Mvx.IocConstruct<EditLogbookEntryViewModel>();
            // Opens the driving entry in edit mode, on the local form of the day.
            edit.Init(new LogbookDayListViewItem
            {
                ModelId = _saved[1].Id, DayDateTimeLocal = Mvx.Resolve<ITimeManager>().ToLocalDateTime(_day), IsEditModeActive = true, IsState = true, ManualEntryMode = ManualEntryMode.Edit
            });
            // The end odometer is the 1250 of the following on-duty entry.
            Assert.Equal((1000d, 1250d), (edit.StartOdometer, edit.EndOdometer));
            // The allowed times sit one minute inside the neighbouring entries: 00:00 becomes
            // 00:01 and 10:00 becomes 09:59.
            Assert.Equal((new TimeSpan(0, 1, 0), new TimeSpan(9, 59, 0)), (edit.LowerLimit, edit.UpperLimit));

            // A start of 1300 is above the end of 1250, and with no location and no note the
            // submit gives three errors and stages nothing.
            edit.StartOdometer = 1300;
            edit.SubmitCommand.Execute(null);
            Assert.Equal(("Please enter a location", "Start Odometer is greater than the End Odometer", "A reason must be added for this edit"),
                (edit.LocationError, edit.StartOdoValidationErrorMessage, edit.RemarksValidationErrorMessage));
            Assert.Empty(manager.PendingEntryUpdates);

            // 01:00 lies inside 00:01 to 09:59, and 1010 is not above 1250.
            edit.Time = new TimeSpan(1, 0, 0);
            edit.StartOdometer = 1010;
            edit.LocationText = "Dallas";
            edit.EditNoteText = "Odometer misread";
            // The note is saved before the submit so that it counts as the reason for the edit.
            edit.SaveNoteCommand.Execute(null);
            edit.SubmitCommand.Execute(null);

            var update = Assert.Single(manager.PendingEntryUpdates);
            Assert.Equal((ManualEntryMode.Edit, RevisionType.Revision, _saved[1].Id, 1010d, "Dallas"),
                (update.ManualEntryMode, update.RevisionType, update.OriginalEntry.Id, update.StartOdo, update.Location));
            var staged = manager.PendingLogbookEntries.Single(e => e.IsPendingEntry);
            // The staged entry keeps the original id but carries the new time and odometer.
            Assert.Equal((_saved[1].Id, _day.AddHours(1), 1010d), (staged.Id, staged.EntryTimeStamp, staged.Odo));
            Assert.Equal("Odometer misread", manager.PendingLogbookNotes[_saved[1].Id].Single().Note);
            // Driving from 01:00 to 10:00 goes past the 8 hours before a break.
            var violation = Assert.Single(manager.PendingViolationUpdates);
            // 01:00 plus 8 hours gives the violation its 09:00 timestamp; it is New because
            // nothing was stored before.
            Assert.Equal((RevisionType.New, LogbookViolationType.DrivingWithoutRest, _day.AddHours(9)),
                (violation.RevisionType, violation.Violation.LogbookViolationType, violation.Violation.EntryTimeStamp));
            Assert.Null(edit.LocationError);
            // A good submit closes the screen, so the presenter records exactly one hint.
            Assert.IsType<MvxClosePresentationHint>(TestApp.Presenter.Hints.Single());
        }

        [Fact]
        public void RemovingAStoredOrANewNoteLeavesEachOtherNoteOnce()
        {
            // Stored before the view model opens, so the note is loaded together with the entry.
            Mvx.Resolve<ILogbookNoteManager>().SaveNewEntryNotes(_saved[1].Id, new List<LogbookNote> { new LogbookNote(_saved[1].Id, "Stored", 0, 0, LogbookNoteType.Note) }, false);
            var edit = Mvx.IocConstruct<EditLogbookEntryViewModel>();
            edit.Init(new LogbookDayListViewItem
            {
                ModelId = _saved[1].Id, DayDateTimeLocal = Mvx.Resolve<ITimeManager>().ToLocalDateTime(_day), IsEditModeActive = true, IsState = true, ManualEntryMode = ManualEntryMode.Edit
            });
            foreach (var text in new[] { "A", "B" })
            {
                edit.EditNoteText = text;
                edit.SaveNoteCommand.Execute(null);
            }
            // Removes a note that was added but not stored; the note removed later is a stored
            // one.
            edit.RemoveNote(edit.EntryNotes.Single(n => n.Note == "A"));
            edit.EditNoteText = "C";
            edit.SaveNoteCommand.Execute(null);
            edit.RemoveNote(edit.EntryNotes.Single(n => n.Note == "Stored"));

            // After both removals only B and C remain, each once and in the order they were added.
            Assert.Equal(new[] { "B", "C" }, edit.EntryNotes.Select(n => n.Note));
        }

        [Fact]
        public void ADayAndAnEntrysVersionSnapshotHoldTheEntriesOfItsTerminalDay()
        {
            // 22:30 US Central is past midnight UTC.
            var late = _entries.SaveLogbookEntry(_entries.CreateNewEntry(Type.OffDuty, _day.AddHours(22.5), LogbookEntryType.Auto, null, null, null));
            // The expected ids are the three seeded entries followed by the late one.
            var dayIds = _saved.Append(late).Select(e => e.Id);

            // The day is looked up by its local date and still includes the 22:30 entry, which
            // falls on the next UTC date.
            Assert.Equal(dayIds, _entries.GetEntriesForDay(Mvx.Resolve<ITimeManager>().ToLocalDateTime(_day)).Select(e => e.Id));
            // The snapshot taken from the late entry gives the same set of entries.
            Assert.Equal(dayIds, Mvx.Resolve<ILogbookManualEntryManager>().GetVersionDaySnapshotForEntry(late).Select(e => e.Id));
            // The late entry comes after every seeded entry, so there is no next entry.
            Assert.Null(Mvx.Resolve<ICommonFunctions>().FindNextEntry(_saved, late));
        }

        [Fact]
        public void PublishingTwoOnDutyEntriesInARowListsTheErrorAndStoresNothing()
        {
            var manager = Mvx.Resolve<ILogbookManualEntryManager>();
            // An on-duty entry at 11:00 directly follows the seeded on-duty entry at 10:00.
            var updates = new List<PendingEntryUpdate>
            {
                new PendingEntryUpdate { ManualEntryMode = ManualEntryMode.Add, RevisionType = RevisionType.New, LogbookEventType = Type.OnDuty, EntryDateTime = _day.AddHours(11), Location = "Dallas" }
            };
            // Builds the period entries that the publish call checks.
            var staged = manager.GetPendingNewPeriodEntries(updates);

            manager.PublishPendingManualEntries(_day, updates, new List<PendingViolationUpdate>(), staged.NewPeriodEntries);
            var errors = Mvx.IocConstruct<LogbookManualEntryErrorsViewModel>();
            // Reads the errors that the publish left behind.
            errors.Init();

            Assert.Equal(("Error saving changes, 1 Error", "1"), (errors.WindowTitle, errors.NumberOfErrors));
            Assert.Equal("Two adjacent entries cannot be of the same type", errors.Items.Single().Message);
            // Still the three seeded entries, so the failed publish stored nothing.
            Assert.Equal(3, _entries.RollingList.Count);
        }
    }
}
