/*
 * Drives a screen that edits one logbook entry's time, location, odometer readings and remarks,
 * adds a new manual entry to a day, or only attaches remarks, depending on the ManualEntryMode
 * passed in through Init. Init picks the path: Add mode only sets a whole-day time range, while
 * the other modes call Update, which loads stored notes, finds the entry in the timeline or among
 * pending manual entries, finds its neighbours and, in edit mode, fills the editable fields.
 * Setters for time, odometers and location call EntryModified and UpdateDuration, so the save flag
 * and duration figures follow each edit. Remarks live in three lists: stored notes, notes added in
 * this session and stored notes marked for removal. SubmitCommand validates, packs everything into
 * a PendingEntryUpdate, publishes it as a PendingEditedEntryMessage and closes the view model;
 * nothing is written to the managers here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Utils;
using MelreNex.Core.US.Utils.Converters;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.Core.US.ViewModels.Model;
using MelreNex.Core.US.Attributes;
using MelreNex.US.Configuration;
using MelreNex.US.Logbook;
using MelreNex.US.MVVM;
using MelreNex.US.Segment;
using MelreNex.US.Time;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.ViewModels
{
    [IsSingleInstanceViewModel]
    public class EditLogbookEntryViewModel : BaseViewModel
    {
        private readonly IMvxMessenger _mvxMessenger;
        private readonly ILogbookManager _logbookManager;
        private readonly ILogbookNoteManager _logbookNoteManager;
        private readonly ICommonFunctions _commonFunctions;
        private ITimelineManager _timelineManager;
        private readonly ITimeManager _timeManager;
        private readonly ILogbookManualEntryManager _logbookManualEntryManager;

        private readonly IAppConfigurationManager _appConfigurationManager;

        private readonly ILogbookEntryManager _logbookEntryManager;

        /// <summary>
        /// Kept so Destroy can release the subscription made in the constructor.
        /// </summary>
        private MvxSubscriptionToken _entryNotesUpdatedMessageToken;
        private EventTypeWrapper _selectedEventType;

        /// <summary>
        /// Used to determine wether save should be displayed
        /// </summary>
        private bool _hasEntryBeenModified;
        private bool _isAddingNewEntry;
        private bool _isEditModeActive;
        private int _maxNoteLength;

        private string _remarksValidationErrorMessage;
        private string _endOdoValidationErrorMessage;
        private string _startOdoValidationErrorMessage;
        /// <summary>
        /// Set by Init, and SendPendingUpdateToDayView switches it to Notes when edit mode is off.
        /// The EntryDateTimeLocal setter reads it, so it must be set before that property.
        /// </summary>
        public ManualEntryMode ManualEntryMode { get; set; }
        /// <summary>
        /// When true, a location is required on submit; Init forces it on for new entries.
        /// </summary>
        public bool IsState { get; set; }

        public EditLogbookEntryViewModel(IMvxMessenger mvxMessenger,
            
            ILogbookManager logbookManager, 
            ILogbookNoteManager logbookNoteManager,
            ICommonFunctions commonFunctions, 
            ITimelineManager timelineManager, 
            ITimeManager timerManager, 
            ILogbookManualEntryManager logbookManualEntryManager,
            IAppConfigurationManager appConfigurationManager
            )
        {
            _mvxMessenger = mvxMessenger;
  
            _logbookManager = logbookManager;
            _logbookNoteManager = logbookNoteManager;
            _commonFunctions = commonFunctions;
            _timelineManager = timelineManager;
            _timeManager = timerManager;
            _logbookManualEntryManager = logbookManualEntryManager;
            _appConfigurationManager = appConfigurationManager;

            // Resolved from the container instead of injected; Update reads its RollingList to
            // find the neighbours of an entry when no pending entries exist.
            _logbookEntryManager = Mvx.Resolve<ILogbookEntryManager>();


            // Remark length limit used by WordCountText, assigned to the field so no change
            // notification fires during construction.
            _maxNoteLength = 60;


            // Noon default; Update replaces it with the entry's start time in edit mode.
            _time = new TimeSpan(12,0,0);
            // Handled on the main thread, so OnEntryNotesUpdated can change bound lists directly.
            _entryNotesUpdatedMessageToken =
                _mvxMessenger.SubscribeOnMainThread<EntryNotesUpdatedMessage>(OnEntryNotesUpdated);

            // All three lists start empty so the EntryNotes getter, which concatenates stored and
            // new notes, and the count checks work before Update runs.
            EntryNotes = new List<LogbookNote>();
            NewNotes = new List<LogbookNote>();
            NotesToRemove = new List<LogbookNote>();

            EntryTypeOptions = new ObservableCollection<EventTypeWrapper>
            {
                new EventTypeWrapper(LabelUtil.GetEventTypeLabel(LogbookEventType.OffDuty), LogbookEventType.OffDuty),
                new EventTypeWrapper(LabelUtil.GetEventTypeLabel(LogbookEventType.Driving), LogbookEventType.Driving),
                new EventTypeWrapper(LabelUtil.GetEventTypeLabel(LogbookEventType.OnDuty), LogbookEventType.OnDuty),
                new EventTypeWrapper(LabelUtil.GetEventTypeLabel(LogbookEventType.YardMove), LogbookEventType.YardMove)
            };

            // Assigned to the field rather than the property, so IsDriveEvent stays false and no
            // change is raised; the default is the first option, OffDuty.
            _selectedEventType = EntryTypeOptions.First();
        }

        public override void Start()
        {
            base.Start();
            // Announces the LogbookDayViewNoteEdit screen when the view model starts, using a
            // messenger resolved from the container.
            Mvx.Resolve<IMvxMessenger>().Publish(new SegmentScreenMessage(this){Screen = SegmentScreen.LogbookDayViewNoteEdit});
        }


        public override void Destroy()
        {
            // Stops OnEntryNotesUpdated from running against this instance after teardown.
            _mvxMessenger.Unsubscribe<EntryNotesUpdatedMessage>(_entryNotesUpdatedMessageToken);
            base.Destroy();
        }


        /// <summary>
        /// Day the screen was opened for; Update passes it to CalculateEntryUpperLimit.
        /// </summary>
        public DateTime CurrentDayDateTimeLocal { get; set; }

        /// <summary>
        /// A null item leaves every field at its constructor default. ManualEntryMode is set before
        /// EntryDateTimeLocal so that in Add mode that setter skips UpdateDuration and
        /// EntryModified; in other modes it runs them before Update has loaded a segment, and
        /// Update later runs them again.
        /// </summary>
        public void Init(LogbookDayListViewItem item)
        {
            if (item != null)
            {
                _time = new TimeSpan(12,0,0);

                IsEditModeActive = item.IsEditModeActive;
                ManualEntryMode = item.ManualEntryMode;
                IsState = item.IsState;

                CurrentDayDateTimeLocal = item.DayDateTimeLocal;

                // Used to hold a DateTime with 00:00:00 time (display time) and to calculate low/high time range.
                EntryDateTimeLocal = item.DayDateTimeLocal;


                // A new entry has no neighbours to bound it, so the allowed time of day runs from
                // 00:59 to 23:59:59 and Update is not called.
                if (item.ManualEntryMode == ManualEntryMode.Add)
                {
                    IsAddingNewEntry = true;
                    IsState = true;
                    var start = new DateTime(CurrentDayDateTimeLocal.Year, CurrentDayDateTimeLocal.Month, CurrentDayDateTimeLocal.Day, 0, 59, 0);

                    var end = new DateTime(CurrentDayDateTimeLocal.Year, CurrentDayDateTimeLocal.Month, CurrentDayDateTimeLocal.Day, 23, 59, 59);
                    UpperLimit = end.TimeOfDay;
                    LowerLimit = start.TimeOfDay;

                    Initialised = true;
                }
                else
                {
                    IsAddingNewEntry = false;
                    Update(item.ModelId);
                }
            }
        }


        public EventTypeWrapper SelectedEventType
        {
            get { return _selectedEventType; }
            set
            {
                _selectedEventType = value;

                // Odometer checks in ValidateAndUpdateOdosErrors apply only while this is true,
                // that is, for Driving.
                IsDriveEvent = _selectedEventType.EventType == LogbookEventType.Driving;

                RaisePropertyChanged(() => SelectedEventType);
            }
        }

        public bool HasEntryBeenModified
        {
            get { return _hasEntryBeenModified; }
            set
            {
                _hasEntryBeenModified = value;
                RaisePropertyChanged(() => HasEntryBeenModified);
            }
        }

        /// <summary>
        /// With no segment, as for a new entry, the form always counts as modified. Otherwise it is
        /// unmodified only when start time, both odometer readings and location match the segment
        /// and no note is queued for adding or removal. Several setters call this, so
        /// HasEntryBeenModified is assigned only when the result changes.
        /// </summary>
        public void EntryModified()
        {
            bool currentlyModified;

            if (AssociatedLogbookSegment == null) { currentlyModified = true; }
            else
            {
                var locationText = LocationText;

                //when a state change location is null in the AssociatedLogbook but "" (empty string) in the text box.
                if (!string.IsNullOrEmpty(AssociatedLogbookSegment.ManualLocationText) && !string.IsNullOrEmpty(LocationText))
                {
                    // Example: if the stored text is the manual prefix followed by Depot and the
                    // box holds Depot, the compared text becomes the prefix plus Depot, so an
                    // untouched location does not count as a change.
                    if (AssociatedLogbookSegment.ManualLocationText.StartsWith(LabelUtil.ManualLocationTextPrefix) &&
                        !LocationText.StartsWith(LabelUtil.ManualLocationTextPrefix))
                    {
                        locationText = $"{LabelUtil.ManualLocationTextPrefix}{LocationText}";
                    }
                }

                // Odometer readings are nullable, so two nulls compare equal while a null against
                // a number compares different.
                currentlyModified =
                !(AssociatedLogbookSegment.StartTime == EntryDateTimeLocal &&
                  AssociatedLogbookSegment.OdoReadingStart == StartOdometer &&
                  AssociatedLogbookSegment.OdoReadingEnd == EndOdometer &&
                  AssociatedLogbookSegment.ManualLocationText == locationText &&
                  NotesToRemove.Count <= 0 && NewNotes.Count <= 0);
            } 

            if (currentlyModified != _hasEntryBeenModified)
                HasEntryBeenModified = currentlyModified;
        }

        public ObservableCollection<EventTypeWrapper> EntryTypeOptions { get; set; }

        public string Title
        {
            get
            {
                var logbookSegment = AssociatedLogbookSegment;

                // In Edit mode with a segment, this yields Edit, then Manual / only for manually
                // entered segments, then the event label and the time in h:mm tt form, such as
                // (2:05 PM).
                if (logbookSegment != null && ManualEntryMode == ManualEntryMode.Edit)
                {
                    var eventType = LabelUtil.GetEventTypeLabel(logbookSegment.EventType);
                    var timeOfEntry = $" ({EntryDateTimeLocal.ToString("h:mm tt")})";
                    var isManual = logbookSegment.EntryType == LogbookEntryType.Manual ? "Manual / " : "";
                    return $"Edit {isManual}{eventType}{timeOfEntry}";
                }

                // Without a segment in Edit mode, the day is shown in EntryDateTimeLocal's default
                // string form.
                return ManualEntryMode == ManualEntryMode.Add 
                    ? $"Add new Logbook Entry to {EntryDateTimeLocal}" 
                    : $"Add Remarks to {EntryDateTimeLocal}";
            }
        }

        public bool IsAddingNewEntry
        {
            get { return _isAddingNewEntry; }
            set
            {
                _isAddingNewEntry = value;
                RaisePropertyChanged(() => IsAddingNewEntry);
            }
        }

        public bool IsEditModeActive
        {
            get { return _isEditModeActive; }
            set
            {
                _isEditModeActive = value;

                // Edit mode also turns on location, odometer and mandatory-remark validation at
                // submit, and the field loading in Update.
                if (_isEditModeActive)
                {
                    EditNoteTextHint = "Remarks";
                }
                else
                {
                    EditNoteTextHint = "";
                }

                RaisePropertyChanged(() => IsEditModeActive);
            }
        }

        /// <summary>
        /// Shows how many characters remain. With the limit of 60 and a 12-character note it shows
        /// 48. The remark field's layout caps the text at the same length.
        /// </summary>
        public string WordCountText
        {
            get
            {
                if (string.IsNullOrEmpty(EditNoteText))
                {
                    return $"{MaxNoteLength}";
                }

                return $"{MaxNoteLength - EditNoteText.Length}";
            }
        }

        public int MaxNoteLength
        {
            get
            {
                return _maxNoteLength;
            }
            set
            {
                _maxNoteLength = value;
                RaisePropertyChanged(() => MaxNoteLength);
                // Raising WordCountText as well keeps the remaining count in step with a new
                // limit.
                RaisePropertyChanged(() => WordCountText);
            }
        }

        public string RemarksValidationErrorMessage
        {
            get { return _remarksValidationErrorMessage; }
            set
            {
                _remarksValidationErrorMessage = value;
                RaisePropertyChanged(() => RemarksValidationErrorMessage);
            }
        }

        public string EndOdoValidationErrorMessage
        {
            get { return _endOdoValidationErrorMessage; }
            set
            {
                _endOdoValidationErrorMessage = value;
                RaisePropertyChanged(() => EndOdoValidationErrorMessage);
            }
        }

        public string StartOdoValidationErrorMessage
        {
            get { return _startOdoValidationErrorMessage; }
            set
            {
                _startOdoValidationErrorMessage = value;
                RaisePropertyChanged(() => StartOdoValidationErrorMessage);
            }
        }

        private void OnEntryNotesUpdated(EntryNotesUpdatedMessage obj)
        {
            NewNotes.Clear(); //to avoid the same note in both sections
            // Reads AssociatedLogbookSegment.ID, so a segment must be loaded; the EntryNotes
            // setter also recomputes HasNotesToEdit.
            EntryNotes = _logbookNoteManager.GetAllLocalLogbookNotesByEntryId(AssociatedLogbookSegment.ID) as List<LogbookNote>;
        }

        private ICommand _submitCommand;

        /// <summary>
        /// Created on first access and cached, so bindings always get the same command instance;
        /// the other commands follow this pattern.
        /// </summary>
        public ICommand SubmitCommand => _submitCommand ??
                                         (_submitCommand = new TrackedCommand(SendPendingUpdateToDayView, "SubmitCommand"));

      

        private ICommand _cancelCommand;

        public ICommand CancelCommand => _cancelCommand ??
                                         (_cancelCommand = new TrackedCommand(() => Close(this), "CancelCommand"));


        private ICommand _saveNoteCommand;

        public ICommand SaveNoteCommand => _saveNoteCommand ??
                                           (_saveNoteCommand =
                                               new TrackedCommand(AddEntryNoteToNewNotes, "SaveNoteCommand"));

        /// <summary>
        /// A note added in this session is simply dropped from NewNotes; a stored note is also
        /// recorded in NotesToRemove so the submitted update carries the removal. Matching is by
        /// ID, which is why AddEntryNoteToNewNotes gives each local note an ID distinct from all
        /// shown notes.
        /// </summary>
        public void RemoveNote(LogbookNote note)
        {
            //if the note is in the new notes the note should be removed from new notes.
            if (NewNotes.Find(n => n.ID == note.ID) != null)
            {
                NewNotes.RemoveAll(n => n.ID == note.ID);
            }
            else
            {
                // The stored notes are copied, the note is removed from that copy and the copy is
                // assigned back. The setter then stores it and recalculates HasNotesToEdit.
                NotesToRemove.Add(note);
                // Uses the backing field, not the EntryNotes getter, because the getter also holds
                // NewNotes and would copy them into the stored list.
                var entryNotes = _entryNotes.ToList();
                var removeNoteIndex = entryNotes.FindIndex(t => t.ID == note.ID);
                entryNotes.RemoveAt(removeNoteIndex);
                EntryNotes = entryNotes;
            }

            // Raised here because the NewNotes branch never goes through the EntryNotes setter.
            RaisePropertyChanged(() => EntryNotes);

            // Counts both lists, since the EntryNotes setter counts stored notes only. Example:
            // removing the last stored note while one new note remains leaves this true.
            HasNotesToEdit = (_newNotes != null && _newNotes.Count > 0) ||
                             (_entryNotes != null && _entryNotes.Count > 0);
            EntryModified();
        }

        /// <summary>
        /// Handler for SaveNoteCommand: queues the remark box text as a LogbookNote in NewNotes,
        /// leaving stored notes untouched until submit. Empty text is ignored.
        /// </summary>
        private void AddEntryNoteToNewNotes()
        {
            if (string.IsNullOrEmpty(EditNoteText))
                return;

            LogbookNote note;

            if (AssociatedLogbookSegment != null)
            {
                note = new LogbookNote(AssociatedLogbookSegment.ID, EditNoteText, 0, 0, LogbookNoteType.Note);
            }
            else
            {
                // A new entry has no segment yet, so its note carries no entry ID.
                note = new LogbookNote(null, EditNoteText, 0, 0, LogbookNoteType.Note);
            }
            

            // Local IDs are one above the highest ID among all shown notes, so each stays unique.
            // RemoveNote matches notes by these IDs.
            note.ID = EntryNotes.Select(n => n.ID).DefaultIfEmpty(0).Max() + 1;

            // Example: shown notes with IDs 4 and 7 give the new note ID 8, and an empty list
            // gives 1 through the DefaultIfEmpty(0) seed.
            NewNotes.Add(note);

            // Clearing the box also resets WordCountText to the full limit through the
            // EditNoteText setter.
            EditNoteText = string.Empty;

            RaisePropertyChanged(() => EntryNotes);

            HasNotesToEdit = (_newNotes != null && _newNotes.Count > 0) ||
                  (_entryNotes != null && _entryNotes.Count > 0);
            EntryModified();


           
            // Rerun so the missing-reason message from a failed submit disappears once a note has
            // been added.
            CheckRemarksInvalidAndUpdateErrors();
        }

        private bool ValidateAndUpdateLocationErrors()
        {
            // An empty or null location fails only when IsState is true; a valid result clears
            // LocationError.
            var valid = !IsState || (IsState && !string.IsNullOrEmpty(LocationText));

            if (!valid)
            {
                LocationError = "Please enter a location";
            }
            else
            {
                LocationError = null;
            }

            return valid;
        }

        /// <summary>
        /// Checks run only in edit mode for Driving entries; in any other case the result is valid
        /// and earlier messages stay as they were. Each reading is first checked alone by
        /// ValidationUtil, and their order is compared only if both pass.
        /// </summary>
        private bool ValidateAndUpdateOdosErrors()
        {
            var valid = true;

            if (IsEditModeActive && IsDriveEvent)
            {
                EndOdoValidationErrorMessage = ValidationUtil.ValidateOdometerValue(EndOdometer);
                StartOdoValidationErrorMessage = ValidationUtil.ValidateOdometerValue(StartOdometer);

                if (!string.IsNullOrEmpty(StartOdoValidationErrorMessage) ||
                    !string.IsNullOrEmpty(EndOdoValidationErrorMessage))
                {
                    valid = false;
                }
                else
                {
                    // A comparison involving a null reading is false, so a missing value never
                    // trips this check. Example: start 1200 with end 1150 fails.
                    if (StartOdometer > EndOdometer)
                    {
                        StartOdoValidationErrorMessage = "Start Odometer is greater than the End Odometer";
                        valid = false;
                    }
                    else
                    {
                        StartOdoValidationErrorMessage = null;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Returns true when invalid, unlike the other two validators. In edit mode at least one
        /// remark added in this session is required, so removing notes alone does not satisfy it.
        /// </summary>
        private bool CheckRemarksInvalidAndUpdateErrors()
        {
            var invalid = IsEditModeActive && (NewNotes == null || NewNotes.Count == 0);

            if (invalid)
            {
                RemarksValidationErrorMessage = "A reason must be added for this edit";
            }
            else
            {
                RemarksValidationErrorMessage = null;
            }

            return invalid;
        }

        /// <summary>
        /// Submit handler. With edit mode on, all three validators run so every error message is
        /// refreshed, even after an earlier one fails; with it off, nothing is validated. Only when
        /// all pass is an update built, published and the view model closed; otherwise the screen
        /// stays open with its errors.
        /// </summary>
        private void SendPendingUpdateToDayView()
        {
            var isLocationTextValid = true;
            var isOdosValid = true;
            var isRemarksInvalid = false;

            if (IsEditModeActive)
            {
                isLocationTextValid = ValidateAndUpdateLocationErrors();
                isOdosValid = ValidateAndUpdateOdosErrors();
                isRemarksInvalid = CheckRemarksInvalidAndUpdateErrors(); 
            }
            else
            {
                //If edit mode is not active only remarks can be changed, so the entry is handled in notes mode
                ManualEntryMode = ManualEntryMode.Notes;
            }

            if (isLocationTextValid && isOdosValid && !isRemarksInvalid)
            {
                var localPendingEntryUpdate = new PendingEntryUpdate();
                // Starting value only: Add sets New, Edit sets Revision and Notes sets Edit.
                localPendingEntryUpdate.RevisionType = RevisionType.Edit;

                // Notes is tested separately from Add and Edit. Its branch sets note fields and
                // the entry ID only, so time, location and odometers stay at their defaults.
                if (ManualEntryMode == ManualEntryMode.Add) //new entry
                {
                    localPendingEntryUpdate.NotesToAdd = NewNotes;
                    localPendingEntryUpdate.EndOdo = EndOdometer;
                    localPendingEntryUpdate.NotesToRemove = NotesToRemove;
                    localPendingEntryUpdate.StartOdo = StartOdometer;
                    localPendingEntryUpdate.Location = LocationText;
                    localPendingEntryUpdate.RevisionType = RevisionType.New;
                    // Clamped so the entry is never stamped later than the current UTC time.
                    localPendingEntryUpdate.EntryDateTime = GetAndValidateEntryTimeStamp();

                    localPendingEntryUpdate.LogbookEventType = SelectedEventType.EventType;


                    localPendingEntryUpdate.RevisionType = RevisionType.New;
                }
                else if (ManualEntryMode == ManualEntryMode.Edit)
                {
                    localPendingEntryUpdate.EntryDateTime = GetAndValidateEntryTimeStamp();
                    // An edit keeps the segment's own event type; EntryTypeOptions only feeds new
                    // entries.
                    localPendingEntryUpdate.LogbookEventType = AssociatedLogbookSegment.EventType;
                    localPendingEntryUpdate.Location = LocationText;
                    localPendingEntryUpdate.NotesToAdd = NewNotes;
                    localPendingEntryUpdate.EndOdo = EndOdometer;
                    localPendingEntryUpdate.NotesToRemove = NotesToRemove;
                    localPendingEntryUpdate.StartOdo = StartOdometer;
                    localPendingEntryUpdate.OriginalEndOdo = AssociatedLogbookSegment.OdoReadingEnd;

                    localPendingEntryUpdate.OriginalEntry = AssociatedLogbookSegment.AssociatedEntry;
                    // EntryNotes returns stored and new notes together, so Notes holds every note
                    // shown on screen.
                    localPendingEntryUpdate.Notes = EntryNotes;
                    localPendingEntryUpdate.RevisionType = RevisionType.Revision;
                }

                if (ManualEntryMode == ManualEntryMode.Notes)
                {
                    localPendingEntryUpdate.ManualEntryMode = ManualEntryMode.Notes;
                    localPendingEntryUpdate.RevisionType = RevisionType.Edit;
                    localPendingEntryUpdate.OriginalEntry = AssociatedLogbookSegment.AssociatedEntry;
                    localPendingEntryUpdate.NotesToAdd = NewNotes;
                    localPendingEntryUpdate.Notes = EntryNotes;
                    localPendingEntryUpdate.NotesToRemove = NotesToRemove;

                    localPendingEntryUpdate.EntryId = AssociatedLogbookSegment.ID;
                }

                // Also covers Add and Edit, whose branches don't set the mode on the update
                // themselves.
                localPendingEntryUpdate.ManualEntryMode = ManualEntryMode;

                // With no segment, as when adding, both the Personal flag and the pending flag are
                // false.
                var message = new PendingEditedEntryMessage(this, localPendingEntryUpdate, ManualEntryMode, localPendingEntryUpdate.RevisionType, AssociatedLogbookSegment?.EventType == LogbookEventType.Personal, IsEditingPendingEntry);
                _mvxMessenger.Publish(message);

                Close(this);
            }
        }

        private bool IsEditingPendingEntry
        {
            get
            {
                // True only when a segment is loaded and it reports IsPendingEntry.
                return AssociatedLogbookSegment != null && AssociatedLogbookSegment.IsPendingEntry;
            }
        }

        /// <summary>
        /// Example: an entry time that converts to 15:10 UTC while it is 15:00 UTC is sent as
        /// 15:00.
        /// </summary>
        private DateTime GetAndValidateEntryTimeStamp()
        {
            var entryTimeStamp = _timeManager.ToUniversalTime(EntryDateTimeLocal);

            if (entryTimeStamp > _timeManager.CurrentDateTimeUtc)
            {
                return _timeManager.CurrentDateTimeUtc;
            }

            return entryTimeStamp;
        }

        

        private bool _shouldShowEntryDuration;

        public bool ShouldShowEntryDuration
        {
            get { return _shouldShowEntryDuration; }
            // Update sets this in edit mode from whether the event type is a duty status.
            set
            {
                _shouldShowEntryDuration = value;
                RaisePropertyChanged(() => ShouldShowEntryDuration);
            }
        }

        private bool _initialised;

        public void Update(string entryId)
        {
            // Stored notes are loaded first, and the save button starts enabled until
            // EntryModified below compares the loaded fields.
            EntryNotes =
                _logbookNoteManager.GetAllLocalLogbookNotesByEntryId(entryId) as List<LogbookNote>;

            HasEntryBeenModified = true; //bool though to start true as it will enable the save button by default


            AssociatedLogbookSegment = _timelineManager.TimelineEntryList.Find(i => i.ID == entryId);

            var localPendingEntries = _logbookManualEntryManager.PendingLogbookEntries;
            
            LogbookEntryWrapperResult logbookEntryWrapperResult;

            

            // This path is taken not only when the timeline lacks the entry but whenever any
            // pending manual entry exists. The segment is then rebuilt from the pending entry and
            // the one after it, replacing any timeline match.
            if (AssociatedLogbookSegment == null || localPendingEntries.Count > 0)
            {
                var logbookEntry = _logbookManualEntryManager.PendingLogbookEntries.Find(t => t.Id == entryId);
                var pendingResult = _commonFunctions.FindEntriesAround(_logbookManualEntryManager.PendingLogbookEntries, logbookEntry);

                logbookEntryWrapperResult = new LogbookEntryWrapperResult()
                {
                    Current = LogbookEntryConverter.Convert(logbookEntry),
                    Next = LogbookEntryConverter.Convert(pendingResult.Next),
                    Previous = LogbookEntryConverter.Convert(pendingResult.Previous)
                };
                
                AssociatedLogbookSegment = LogbookEntryConverter.Convert(logbookEntry, pendingResult.Next);

            }
            else
            {
                
                // Synthetic entries are removed before the neighbour search, so FindEntriesAround
                // sees only real entries.
                var cleanedRollingList = _logbookEntryManager.RollingList.Where(a => !a.IsSynthetic).ToList();
                var timelines = LogbookEntryConverter.Convert(cleanedRollingList, false) ;
                logbookEntryWrapperResult = _commonFunctions.FindEntriesAround(timelines, AssociatedLogbookSegment);
            }

            // All field loading below happens only in edit mode; otherwise only notes, the segment
            // and a local neighbour result are set up.
            if (IsEditModeActive)
            {
                AssociatedEntryTitleLabel =
                    $"{LabelUtil.GetEventTypeLabel(AssociatedLogbookSegment.EventType)} Duration";
                IsDriveEvent = AssociatedLogbookSegment.EventType == LogbookEventType.Driving;

                PreviousLogbookEntry = logbookEntryWrapperResult.Previous;
                NextLogbookEntry = logbookEntryWrapperResult.Next;


                var nextEntry = NextLogbookEntry?.AssociatedEntry;

                // The upper bound depends on the entry, the next one (null at the end of the list)
                // and the viewed day.
                UpperLimit = _logbookManager.CalculateEntryUpperLimit(AssociatedLogbookSegment.AssociatedEntry, nextEntry, CurrentDayDateTimeLocal);

                if (PreviousLogbookEntry != null)
                {
                    PreviousEntryTitleLabel = $"{LabelUtil.GetEventTypeLabel(PreviousLogbookEntry.EventType)} Duration";
                }


                // Used to hold a DateTime with 00:00:00 time (display time) and to calculate low/high time range.
                EntryDateTimeLocal = AssociatedLogbookSegment.StartTime;

                // Neighbours are assigned before EntryDateTimeLocal because its setter runs
                // UpdateDuration, which reads them. Time then rebuilds the same date and time from
                // its own value, keeping the two in step.
                Time = AssociatedLogbookSegment.StartTime.TimeOfDay;

                var previousEntry = PreviousLogbookEntry?.AssociatedEntry;

                // The lower bound uses the entry and the previous one, which is null for the first
                // entry.
                LowerLimit =
                  _logbookManager.CalculateEntryLowerLimit(AssociatedLogbookSegment.AssociatedEntry, previousEntry);


                if (!Initialised)
                    Initialised = true;


                // EntryModified adds the manual prefix back before comparing whenever the text
                // shown here lacks it.
                LocationText =
                    _commonFunctions.CleanLocationForDisplay(AssociatedLogbookSegment.ManualLocationText,
                        LabelUtil.ManualLocationTextPrefix);


                if (AssociatedLogbookSegment != null)
                {
                    // Picks the option whose caption equals the segment's event label, which also
                    // updates IsDriveEvent.
                    if (IsEditModeActive || IsAddingNewEntry)
                        SelectedEventType = EntryTypeOptions.FirstOrDefault(t => t.Caption.Equals(LabelUtil.GetEventTypeLabel(AssociatedLogbookSegment.EventType)));
                }
            

                    // Each of these setters runs EntryModified on partly loaded values; the
                    // explicit call afterwards settles HasEntryBeenModified on the complete form,
                    // turning the initial true to false when nothing differs.
                    StartOdometer = AssociatedLogbookSegment.OdoReadingStart;
                EndOdometer = AssociatedLogbookSegment.OdoReadingEnd;

                EntryModified();

                ShouldShowEntryDuration = AssociatedLogbookSegment.EventType.IsDutyStatus();
            }
        }

        public bool Initialised
        {
            get { return _initialised; }
            set
            {
                _initialised = value;
                RaisePropertyChanged(() => Initialised);
            }
        }

        /// <summary>
        /// The entry runs from EntryDateTimeLocal to the next entry's start, or to the current
        /// local time with no next entry. The previous entry runs to EntryDateTimeLocal when a
        /// segment is loaded, else to that same end. Example: previous at 06:00, entry moved to
        /// 07:15 and next at 09:00 give 06:00 to 07:15 and 07:15 to 09:00.
        /// </summary>
        public void UpdateDuration()
        {
            var end = _timeManager.CurrentDateTimeLocal;

            if (NextLogbookEntry != null)
            {
                end = NextLogbookEntry.StartTime;
            }

            AssociatedEntryDuration = _commonFunctions.GetDurationInSeconds(EntryDateTimeLocal, end);

            if (PreviousLogbookEntry != null)
            {
                if (AssociatedLogbookSegment != null)
                    end = EntryDateTimeLocal;

                PreviousEntryDuration = _commonFunctions.GetDurationInSeconds(PreviousLogbookEntry.StartTime, end);
            }

            // This update adjusts the Title label that has constant binding.  Without this, the Title does not update until the initial state of the VM is updated for the first time.
            RaisePropertyChanged(() => Title);
        }

        private bool _isDriveEvent;

        public bool IsDriveEvent
        {
            get { return _isDriveEvent; }
            set
            {
                _isDriveEvent = value;
                RaisePropertyChanged(() => IsDriveEvent);
            }
        }

        private double _associatedEntryDuration;

        public double AssociatedEntryDuration
        {
            get { return _associatedEntryDuration; }
            set
            {
                _associatedEntryDuration = value;
                RaisePropertyChanged(() => AssociatedEntryDuration);
            }
        }

        private double _previousEntryDuration;

        public double PreviousEntryDuration
        {
            get { return _previousEntryDuration; }
            set
            {
                _previousEntryDuration = value;
                RaisePropertyChanged(() => PreviousEntryDuration);
            }
        }

        private double? _startOdometer;

        public double? StartOdometer
        {
            get { return _startOdometer; }
            set
            {
                _startOdometer = value;
                RaisePropertyChanged(() => StartOdometer);

                // Every odometer or location change rechecks the modified flag.
                EntryModified();
            }
        }

        private double? _endOdometer;

        public double? EndOdometer
        {
            get { return _endOdometer; }
            set
            {
                _endOdometer = value;
                RaisePropertyChanged(() => EndOdometer);

                EntryModified();
            }
        }

        private string _endOdometerError;

        public string EndOdometerError
        {
            get { return _endOdometerError; }
            set
            {
                _endOdometerError = value;
                RaisePropertyChanged(() => EndOdometerError);
            }
        }

        private string _locationError;

        /// <summary>
        ///     Use binding to trigger error message layout
        /// </summary>
        public string LocationError
        {
            get { return _locationError; }
            set
            {
                _locationError = value;
                RaisePropertyChanged(() => LocationError);
            }
        }

        private string _editNoteText;

        public string EditNoteText
        {
            get { return _editNoteText; }
            set
            {
                _editNoteText = value;
                RaisePropertyChanged(() => EditNoteText);
                RaisePropertyChanged(() => WordCountText);
            }
        }

        private string _editNoteTextHint;

        public string EditNoteTextHint
        {
            get { return _editNoteTextHint; }
            set
            {
                _editNoteTextHint = value;
                RaisePropertyChanged(() => EditNoteTextHint);
            }
        }

        /// <summary>
        /// Time-of-day range for the entry time, set by Init for a new entry and by Update from the
        /// neighbours.
        /// </summary>
        private TimeSpan _lowerLimit;

        public TimeSpan LowerLimit
        {
            get { return _lowerLimit; }
            set
            {
                _lowerLimit = value;
                RaisePropertyChanged(() => LowerLimit);
            }
        }

        private TimeSpan _upperLimit;

        public TimeSpan UpperLimit
        {
            get { return _upperLimit; }
            set
            {
                _upperLimit = value;
                RaisePropertyChanged(() => UpperLimit);
            }
        }

        /// <summary>
        /// Neighbours are set only by Update in edit mode; UpdateDuration and the previous-duration
        /// label depend on them.
        /// </summary>
        private LogbookSegment _nextLogbookEntry;

        public LogbookSegment NextLogbookEntry
        {
            get { return _nextLogbookEntry; }
            set
            {
                _nextLogbookEntry = value;
                RaisePropertyChanged(() => NextLogbookEntry);
            }
        }

        private LogbookSegment _previousLogbookEntry;

        public LogbookSegment PreviousLogbookEntry
        {
            get { return _previousLogbookEntry; }
            set
            {
                _previousLogbookEntry = value;
                RaisePropertyChanged(() => PreviousLogbookEntry);
            }
        }

        /// <summary>
        /// Null when adding a new entry, which EntryModified, Title and the submit message each
        /// handle separately.
        /// </summary>
        private LogbookSegment _associatedLogbookEntry;

        public LogbookSegment AssociatedLogbookSegment
        {
            get { return _associatedLogbookEntry; }
            set
            {
                _associatedLogbookEntry = value;
                RaisePropertyChanged(() => AssociatedLogbookSegment);
            }
        }

        private string _locationText;

        public string LocationText
        {
            get { return _locationText; }
            set
            {
                _locationText = value;
                RaisePropertyChanged(() => LocationText);

                EntryModified();
            }
        }

        private List<LogbookNote> _entryNotes;

        public List<LogbookNote> EntryNotes
        {
            get
            {
                // Each read builds a new list of stored notes followed by new notes, so changes to
                // the returned list reach neither source list.
                return _entryNotes.Concat(NewNotes).ToList();
            }
            set
            {
                _entryNotes = value;
                // Counts stored notes only; code that changes NewNotes recomputes this over both
                // lists.
                HasNotesToEdit = _entryNotes != null && _entryNotes.Count > 0;
                RaisePropertyChanged(() => EntryNotes);
            }
        }

        public bool _hasNotesToEdit = false;

        public bool HasNotesToEdit
        {
            get { return _hasNotesToEdit; }
            set
            {
                _hasNotesToEdit = value;
                RaisePropertyChanged(() => HasNotesToEdit);
            }
        }

        private List<LogbookNote> _newNotes;

        public List<LogbookNote> NewNotes
        {
            get { return _newNotes; }
            set
            {
                _newNotes = value;
                RaisePropertyChanged(() => NewNotes);
            }
        }

        private List<LogbookNote> _notesToRemove;

        public List<LogbookNote> NotesToRemove
        {
            get { return _notesToRemove; }
            set
            {
                _notesToRemove = value;
                RaisePropertyChanged(() => NotesToRemove);
            }
        }

        /// <summary>
        /// For a new entry it starts as the item's day value, and the Time setter later rewrites
        /// its time of day.
        /// </summary>
        private DateTime _entryDateTimeLocal;

        public DateTime EntryDateTimeLocal
        {
            get { return _entryDateTimeLocal; }
            set
            {
                _entryDateTimeLocal = value;

                //when on adding a new entry we don't want any of this functions
                if (ManualEntryMode != ManualEntryMode.Add)
                {
                    // UpdateDuration also raises Title, which shows this time in Edit mode.
                    UpdateDuration();
                    EntryModified();
                }
            }
        }

        private string _previousEntryTitleLabel; // Dynamic title that sits above the previous event duration.

        public string PreviousEntryTitleLabel
        {
            get { return _previousEntryTitleLabel; }
            set
            {
                _previousEntryTitleLabel = value;
                RaisePropertyChanged(() => PreviousEntryTitleLabel);
            }
        }

        private string _associatedEntryTitleLabel; // Dynamic title that sits above the event duration.

        public string AssociatedEntryTitleLabel
        {
            get { return _associatedEntryTitleLabel; }
            set
            {
                _associatedEntryTitleLabel = value;
                RaisePropertyChanged(() => AssociatedEntryTitleLabel);
            }
        }

        private TimeSpan _time;

        public TimeSpan Time
        {
            get { return _time; }
            set
            {
                _time = value;
                
                // Keeps the date and replaces the time of day, dropping milliseconds. Example:
                // 08:00:12.500 with a picked 14:30 becomes 14:30:00 on the same day.
                // TimeSpan.Hours ignores whole days, so a span over 24 hours keeps only the
                // remainder.
                EntryDateTimeLocal = new DateTime(EntryDateTimeLocal.Year, EntryDateTimeLocal.Month,
                    EntryDateTimeLocal.Day, Time.Hours, Time.Minutes, Time.Seconds);

                RaisePropertyChanged(() => Time);
            }
        }
    }
}
