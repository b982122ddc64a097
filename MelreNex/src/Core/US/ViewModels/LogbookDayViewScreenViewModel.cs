/*
 * Shows one day's logbook segments, with their notes. The segments come from the staged manual
 * edits when there are any, and otherwise from the rolling list. Nothing loads until Init sets
 * Day. Messages about edited entries or updated notes rebuild the list on the main thread, and
 * Destroy disposes both subscriptions. Save publishes the staged edits for the day; only when no
 * validation errors come back does it refresh the period timelines and reload.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Utils.Converters;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.Core.US.ViewModels.Model;
using MelreNex.US.Logbook;
using MelreNex.US.MVVM;
using MelreNex.US.Time;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.ViewModels
{
    /// <summary>
    /// One day of the logbook, opened from the period timelines with that day's row: its entries
    /// with their notes, the staged edits in their place. An entry opens the edit screen; saving
    /// publishes the staged edits, and their errors open the errors screen.
    /// </summary>
    public class LogbookDayViewScreenViewModel : BaseViewModel
    {
        private readonly ILogbookManualEntryManager _logbookManualEntryManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookNoteManager _logbookNoteManager;
        private readonly ITimelineManager _timelineManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ITimeManager _timeManager;
        private readonly MvxSubscriptionToken _pendingEditedEntryMessageToken;
        private readonly MvxSubscriptionToken _entryNotesUpdatedMessageToken;
        private List<LogbookSegment> _entries;

        public LogbookDayViewScreenViewModel(ILogbookManualEntryManager logbookManualEntryManager, ILogbookEntryManager logbookEntryManager, ILogbookNoteManager logbookNoteManager,
            ITimelineManager timelineManager, ICommonFunctions commonFunctions, ITimeManager timeManager, IMvxMessenger mvxMessenger)
        {
            _logbookManualEntryManager = logbookManualEntryManager;
            _logbookEntryManager = logbookEntryManager;
            _logbookNoteManager = logbookNoteManager;
            _timelineManager = timelineManager;
            _commonFunctions = commonFunctions;
            _timeManager = timeManager;
            // The tokens are kept in fields so that Destroy can dispose them; both handlers
            // reload, and the reload returns early until Init has set Day.
            _pendingEditedEntryMessageToken = mvxMessenger.SubscribeOnMainThread<PendingEditedEntryMessage>(m => LoadEntries());
            _entryNotesUpdatedMessageToken = mvxMessenger.SubscribeOnMainThread<EntryNotesUpdatedMessage>(m => LoadEntries());
        }

        public PeriodTimelinesListItem Day { get; private set; }

        /// <summary>
        /// Null until Init; otherwise the weekday, abbreviated month, day and four-digit year in
        /// the current culture.
        /// </summary>
        public string Title => Day?.TimelineDateTime.ToString("dddd, MMM d yyyy");

        public void Init(PeriodTimelinesListItem day)
        {
            Day = day;
            LoadEntries();
        }

        public List<LogbookSegment> Entries
        {
            get { return _entries; }
            set { SetProperty(ref _entries, value); }
        }

        /// <summary>
        /// Read fresh on every get, so LoadEntries raises its change by hand after each load.
        /// </summary>
        public bool HasPendingEntries => _logbookManualEntryManager.PendingEntryUpdates.Any();

        private ICommand _addEntryCommand;
        /// <summary>
        /// Opens the editor in add mode for this day, so Init must have set Day first.
        /// </summary>
        public ICommand AddEntryCommand => _addEntryCommand ?? (_addEntryCommand = new TrackedCommand(() => ShowViewModel<EditLogbookEntryViewModel>(new LogbookDayListViewItem
        {
            DayDateTimeLocal = Day.TimelineDateTime, IsEditModeActive = true, IsState = true, ManualEntryMode = ManualEntryMode.Add
        }), "AddEntryCommand"));

        private ICommand _editEntryCommand;
        /// <summary>
        /// Single expects the manager to return exactly one item for one segment, and throws
        /// InvalidOperationException otherwise.
        /// </summary>
        public ICommand EditEntryCommand => _editEntryCommand ?? (_editEntryCommand = new TrackedCommand<LogbookSegment>(
            segment => ShowViewModel<EditLogbookEntryViewModel>(_logbookManualEntryManager.GetLogbookDayListViewItems(Day, new[] { segment }, null).Single()), "EditEntryCommand"));

        private ICommand _saveCommand;
        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new TrackedCommand(Save, "SaveCommand"));

        /// <summary>
        /// The staged edits are published; with errors they stay staged and the errors show.
        /// </summary>
        private void Save()
        {
            // The day goes in as its UTC time, together with all three pending collections from
            // the same manager.
            var result = _logbookManualEntryManager.PublishPendingManualEntries(Day.TimelineDateTimeInUtc, _logbookManualEntryManager.PendingEntryUpdates,
                _logbookManualEntryManager.PendingViolationUpdates, _logbookManualEntryManager.PendingLogbookEntries);
            // On errors the staged edits are not reloaded here; the errors screen opens instead.
            if (result.ValidationErrors.Any())
            {
                ShowViewModel<LogbookManualEntryErrorsViewModel>();
                return;
            }

            // Only after a publish with no errors are the period timelines refreshed and this day
            // rebuilt.
            _timelineManager.ForceUpdatePeriodTimeLines();
            LoadEntries();
        }

        private void LoadEntries()
        {
            if (Day == null)
            {
                return;
            }

            var pending = _logbookManualEntryManager.PendingLogbookEntries;
            // Any pending edit makes the whole pending list replace the stored one, with removed
            // entries hidden; otherwise the rolling list minus synthetic entries is used. E.g.
            // pending A and a removed B show only A.
            var entries = pending.Any() ? pending.Where(e => e.RevisionType != RevisionType.Remove).ToList() : _logbookEntryManager.RollingList.Where(e => !e.IsSynthetic).ToList();
            var pendingNotes = _logbookManualEntryManager.PendingLogbookNotes;
            // The entries are converted to segments, and only those for Day's date are kept.
            var segments = LogbookEntryConverter.Convert(entries, true, _commonFunctions, _timeManager).GetSegmentsForDay(Day.TimelineDateTime).ToList();
            foreach (var segment in segments)
            {
                // Each segment's notes are the locally stored ones for its ID, followed by any
                // pending notes kept under that ID; a segment with no pending notes gets only the
                // stored ones.
                segment.AssociatedNotes = _logbookNoteManager.GetAllLocalLogbookNotesByEntryId(segment.ID)
                    .Concat(pendingNotes.TryGetValue(segment.ID, out var notes) ? notes : new List<LogbookNote>())
                    .ToList();
            }

            Entries = segments;
            // HasPendingEntries has no backing field, so its change is raised after every load.
            RaisePropertyChanged(() => HasPendingEntries);
        }

        public override void Destroy()
        {
            // Disposing the tokens ends both subscriptions, so no later message reloads this
            // destroyed screen.
            _pendingEditedEntryMessageToken.Dispose();
            _entryNotesUpdatedMessageToken.Dispose();
            base.Destroy();
        }
    }
}
