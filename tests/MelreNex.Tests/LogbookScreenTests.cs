/*
 * Drives the app with text commands through Phone.Run and checks the text dumps of its screens
 * that come back. Entries adds three manual entries to yesterday, and on the way it triggers an
 * odometer error and then corrects it; most tests append further commands to it. A test often cuts
 * the output at the last dump of an activity so that it checks the final state of that screen. The
 * clock test moves the app's clock and puts it back in a finally block.
 */
using System;
using System.Linq;
using MelreNex.US.Time;
using MvvmCross.Platform;
using Xunit;

namespace MelreNex.Tests
{
    /// <summary>
    /// The logbook screens as a signed-up demo driver reaches them from the landing page.
    /// </summary>
    public class LogbookScreenTests
    {
        /// <summary>
        /// Yesterday: off duty at 01:00 in Dallas, driving from 06:00 at odometer 1000, on duty in
        /// Austin from 18:00, each with a remark; the driving entry is first given an end odometer
        /// below its start.
        /// </summary>
        static readonly string[] Entries =
        {
            "tap btn_landing_logbook", "tap HelpOverlay", "tap HelpOverlay", "tap LogbookPeriodTimelineListView 1", "tap HelpOverlay",
            "tap ActionModeAddEntry", "type EditEntryTimePicker 01:00", "type EditEntryLocationTitleText Dallas",
            "type ElogEditNotesText Start", "tap ElogEditNotesSaveButton", "tap EditLogbookEntrySubmitButton",
            "tap ActionModeAddEntry", "tap EntryTypeSpinner 1", "type EditEntryTimePicker 06:00", "type EditEntryLocationTitleText Dallas",
            "type LogbookVehicleOdoText 1000", "type LogbookVehicleEndOdoText 900", "type ElogEditNotesText Haul", "tap ElogEditNotesSaveButton",
            "tap EditLogbookEntrySubmitButton", "screen", "type LogbookVehicleEndOdoText 1700", "tap EditLogbookEntrySubmitButton",
            "tap ActionModeAddEntry", "tap EntryTypeSpinner 2", "type EditEntryTimePicker 18:00", "type EditEntryLocationTitleText Austin",
            "type ElogEditNotesText Unload", "tap ElogEditNotesSaveButton", "tap EditLogbookEntrySubmitButton", "tap manualEntryContinueButton"
        };

        /// <summary>
        /// Runs the commands on a fresh start of a signed-up demo driver's device; the Logbook card
        /// logs the demo driver in.
        /// </summary>
        static string Run(params string[] commands)
        {
            // No server address is passed, unlike the runs of fleet-paired devices.
            return Phone.Run(Phone.DemoDriverDataFolder(), null, commands);
        }

        [Fact]
        public void EntriesAddedOnADayShowTheirErrorsThenTheCountersTimelineAndViolationsOnTheLogbook()
        {
            // Dumps the day view, goes back to the logbook, waits, and dumps the logbook again.
            var output = Run(Entries.Concat(new[] { "screen", "back", "wait 11", "screen" }).ToArray());
            // LastIndexOf makes each substring start at the latest dump of that screen.
            var day = output.Substring(output.LastIndexOf("activity LogbookDayViewScreenActivity"));
            var logbook = output.Substring(output.LastIndexOf("activity PeriodTimeLinesView"));

            // The error sits on the start odometer because 1000 is above the end of 900.
            Assert.Contains("LogbookVehicleOdoText EditText \"1000\" error \"Start Odometer is greater than the End Odometer\"", output);
            // Carriage returns are stripped so that the \n pattern matches whatever line endings
            // the dump uses.
            Assert.Contains("- TextView \"Driving\"\n  - TextView \"(M) Dallas\"\n  - TextView \"1000\"\n  - TextView \"Haul\"", day.Replace("\r", ""));
            Assert.Contains("PeriodSummaryCarrierName TextView \"Demo Carrier\"", logbook);
            // \s+ allows for the indentation between the layout and its text views.
            Assert.Matches("infoGraphicDriveTimeRemaining LinearLayout\\s+- TextView \"Driving time left\"\\s+infographicDriveTimeRemainingValue TextView \"0:00\"", logbook);
            // The break violation is at 14:00, 8 hours after driving began at 06:00; [^"]* matches
            // the date and the other text.
            Assert.Matches("ElogViolationDetails MvxListView\\s+- TextView \"[^\"]* 14:00:00\"\\s+- TextView \"8 hr driving without a 30 min break\"\\s+- TextView \"[^\"]*\"\\s+- TextView \"Driving limit exceeded\"", logbook);
        }

        [Fact]
        public void ADrivingEntrysEndOdometerStartsTheNextDutyStatusAndShowsAgainWhenReopened()
        {
            // Opens the manual entry at index 1, the driving entry.
            var output = Run(Entries.Concat(new[] { "screen", "tap manualEntryList 1", "screen" }).ToArray()).Replace("\r", "");

            // The on-duty entry starts at 1700, the end odometer given to the driving entry before
            // it.
            Assert.Contains("- TextView \"On Duty\"\n  - TextView \"(M) Austin\"\n  - TextView \"1700\"\n  - TextView \"Unload\"", output);
            Assert.Contains("LogbookVehicleOdoText EditText \"1000\"\n  LogbookVehicleEndOdoText EditText \"1700\"", output.Substring(output.LastIndexOf("activity EditLogbookEntryView")));
        }

        [Fact]
        public void TwoOffDutyEntriesInARowOpenTheErrorsAndStayUnsaved()
        {
            // Two entries of the default type, off duty, at 01:00 and 02:00.
            var output = Run("tap btn_landing_logbook", "tap LogbookPeriodTimelineListView 1",
                "tap ActionModeAddEntry", "type EditEntryTimePicker 01:00", "type EditEntryLocationTitleText Dallas", "type ElogEditNotesText Start", "tap ElogEditNotesSaveButton", "tap EditLogbookEntrySubmitButton",
                "tap ActionModeAddEntry", "type EditEntryTimePicker 02:00", "type EditEntryLocationTitleText Dallas", "type ElogEditNotesText Again", "tap ElogEditNotesSaveButton", "tap EditLogbookEntrySubmitButton",
                "tap manualEntryContinueButton", "screen", "tap manualEntryCancelButton", "screen");

            Assert.Contains("activity LogbookManualEntryErrorsView", output);
            Assert.Contains("LogbookManualEntryErrorsHeaderText TextView \"Error saving changes, 1 Error\"", output);
            Assert.Contains("LogbookManualEntryErrorText TextView \"Two adjacent entries cannot be of the same type\"", output);
            // After cancel the day screen still offers to save, so the changes stay pending.
            Assert.Contains("manualEntryContinueButton Button \"Save changes\"", output.Substring(output.LastIndexOf("activity LogbookDayViewScreenActivity")));
        }

        [Fact]
        public void ANoteAddedToAnEntryIsStoredAndShownWithIt()
        {
            var output = Run(Entries.Concat(new[] { "tap manualEntryList 1", "tap ElogNoteAddButton", "type addNoteText Fuel at mile 1200 and tyres checked at the Waco truck stop on I-35 north", "screen", "tap addNoteSubmitButton", "screen", "back", "screen" }).ToArray());
            // The first 60 characters of the note.
            const string kept = "Fuel at mile 1200 and tyres checked at the Waco truck stop o";

            Assert.Contains("addNoteWordCount TextView \"0\"", output);
            // The edit screen lists the entry's remark and then the added note.
            Assert.Contains("EditNotesListView MvxListView\n  - TextView \"Haul\"\n  - TextView \"" + kept + "\"", output.Replace("\r", ""));
            Assert.Contains("- TextView \"1000\"\n  - TextView \"Haul\"\n  - TextView \"" + kept + "\"", output.Substring(output.LastIndexOf("activity LogbookDayViewScreenActivity")).Replace("\r", ""));
        }

        [Fact]
        public void AnEntrysRemarkIsKeptToSixtyCharacters()
        {
            var output = Run("tap btn_landing_logbook", "tap LogbookPeriodTimelineListView 1", "tap ActionModeAddEntry",
                "type ElogEditNotesText Haul of 40 pallets to the Austin yard at gate 4, then on to the dock", "screen");

            // The remark is cut to its first 60 characters, ending in the space after "to".
            Assert.Contains("ElogEditNotesText EditText \"Haul of 40 pallets to the Austin yard at gate 4, then on to \"", output);
            Assert.Contains("LogbookEditNoteWordCountText TextView \"0\"", output);
        }

        [Fact]
        public void TheRuleSetDetailsShowTheDriversBaselineAndItsLimits()
        {
            var output = Run("tap btn_landing_logbook", "menu nav_hos_rules", "screen");

            Assert.Contains("RuleSetDetailTitle TextView \"Interstate Hours Rest Baseline\"", output);
            // The Driving row shows the same 10:30 limit that LongDay in the rules tests relies
            // on.
            Assert.Contains("ruleSetDetailRowTitle TextView \"Driving\"\n  ruleSetDetailRowTime TextView \"10:30\"", output.Replace("\r", ""));
        }

        [Fact]
        public void ASnapshotHoldsTheEntriesAndIsKeptOnADemoDriversDevice()
        {
            // Goes back from the day view and takes a snapshot.
            var output = Run(Entries.Concat(new[] { "back", "tap SnapshotButton", "screen" }).ToArray());
            var snapshot = output.Substring(output.LastIndexOf("activity LogbookSnapshotScreenActivity")).Replace("\r", "");

            // The snapshot id is 32 lowercase hex characters.
            Assert.Matches("LogbookSnapshotIdText TextView \"[0-9a-f]{32}\"", snapshot);
            Assert.Contains("- TextView \"Driving\"\n  - TextView \"(M) Dallas\"\n  - TextView \"1000\"", snapshot);
            Assert.Contains("dialog Logbook copy | A copy of the demo logbook was made.", snapshot);
        }

        [Fact]
        public void TheTestClockMovesTheAppsClockForTheRules()
        {
            try
            {
                // Opens the test clock from the menu, moves it 24 hours ahead, then waits before
                // the last dump.
                var output = Run("tap btn_landing_logbook", "tap HelpOverlay", "tap HelpOverlay", "menu Tardis", "screen", "tap AddTwentyFour", "tap Done", "wait 11", "screen");
                // Read after the run, so this is the moved local date.
                var tomorrow = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal.Date;

                // The date picker still shows the day before the moved date.
                Assert.Contains($"datePickerWidget PriroviaDatePicker {tomorrow.AddDays(-1):yyyy-MM-dd}", output);
                Assert.Contains($"LogbookPeriodTimelineListView MvxListView\n  - TextView \"{tomorrow}\"", output.Substring(output.LastIndexOf("activity PeriodTimeLinesView")).Replace("\r", ""));
            }
            finally
            {
                // Puts the clock back to the real time, whether the test passed or failed, so that
                // later tests are not shifted.
                TimeManager.AdjustDateTimeUITestBackdoor(DateTime.UtcNow);
            }
        }
    }
}
