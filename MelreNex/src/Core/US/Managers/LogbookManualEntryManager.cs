/*
 * Stages the driver's manual logbook edits and later writes them out. Each edit screen message is
 * added to PendingEntryUpdates and then merged onto freshly built period entries. Changed drive
 * end odometers produce automatic follow-up updates, the rules are simulated over the result, and
 * the outcome is diffed against stored violations. PublishPendingManualEntries checks the staged
 * set again. In one transaction it writes entry versions, notes and violation changes, then clears
 * every staged collection. The version and day list helpers read both stored history and staged
 * entries for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Repository;
using MelreNex.Core.US.Utils;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.Core.US.ViewModels.Model;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The driver's manual edits of the logbook: the edits submitted (PendingEntryUpdate) are staged
    /// on a copy of the period's entries until they are published; publishing checks them, stores
    /// the new entry versions, notes and violation changes, and keeps the result of the check.
    /// An edit submitted on the edit screen (PendingEditedEntryMessage) is staged here.
    /// </summary>
    public class LogbookManualEntryManager : ILogbookManualEntryManager
    {
        private readonly IDatabaseManager _databaseManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookNoteManager _logbookNoteManager;
        private readonly ILogbookViolationManager _logbookViolationManager;
        /// <summary>
        /// Runs the rules over staged entries without touching stored data; its violations feed the
        /// pending violation changes.
        /// </summary>
        private readonly ILogbookStateSimulator _logbookStateSimulator;
        private readonly ICommonFunctions _commonFunctions;
        private readonly ITimeManager _timeManager;
        /// <summary>
        /// Kept for the manager's lifetime: an MvvmCross messenger subscription lasts only while
        /// its token is referenced, and OnPendingEditedEntry then runs on the main thread.
        /// </summary>
        private readonly MvxSubscriptionToken _pendingEditedEntryMessageToken;

        public LogbookManualEntryManager(IDatabaseManager databaseManager, ILogbookEntryManager logbookEntryManager, ILogbookNoteManager logbookNoteManager,
            ILogbookViolationManager logbookViolationManager, ILogbookStateSimulator logbookStateSimulator, ICommonFunctions commonFunctions,
            ITimeManager timeManager, IMvxMessenger mvxMessenger)
        {
            _databaseManager = databaseManager;
            _logbookEntryManager = logbookEntryManager;
            _logbookNoteManager = logbookNoteManager;
            _logbookViolationManager = logbookViolationManager;
            _logbookStateSimulator = logbookStateSimulator;
            _commonFunctions = commonFunctions;
            _timeManager = timeManager;
            // Subscribing here means staging starts as soon as the manager is built; nothing else
            // calls OnPendingEditedEntry.
            _pendingEditedEntryMessageToken = mvxMessenger.SubscribeOnMainThread<PendingEditedEntryMessage>(OnPendingEditedEntry);
        }

        /// <summary>
        /// Period entries with all staged edits applied, rebuilt on each edit and emptied after a
        /// successful publish.
        /// </summary>
        public List<LogbookEntry> PendingLogbookEntries { get; set; } = new List<LogbookEntry>();

        /// <summary>
        /// Notes to add, keyed by entry id, as collected by GetPendingNotes.
        /// </summary>
        public Dictionary<string, List<LogbookNote>> PendingLogbookNotes { get; set; } = new Dictionary<string, List<LogbookNote>>();

        /// <summary>
        /// Private setter: only PublishPendingManualEntries replaces the list, while
        /// HandlePendingUpdate and MergePendingEntryUpdates add to it in place.
        /// </summary>
        public List<PendingEntryUpdate> PendingEntryUpdates { get; private set; } = new List<PendingEntryUpdate>();

        /// <summary>
        /// Violations to remove or add on publish, worked out against those stored from the first
        /// staged entry on.
        /// </summary>
        public List<PendingViolationUpdate> PendingViolationUpdates { get; private set; } = new List<PendingViolationUpdate>();

        /// <summary>
        /// Result of the last publish attempt; null until PublishPendingManualEntries first runs.
        /// </summary>
        public ManualEntryValidationResult ManualEntryValidationResult { get; set; }

        /// <summary>
        /// EntryId wins over the original entry's id. An added entry has neither until
        /// MergePendingEntryUpdates assigns EntryId, so this is null before its first merge.
        /// </summary>
        private static string EntryIdOf(PendingEntryUpdate update) => update.EntryId ?? update.OriginalEntry?.Id;

        private static bool IsRemove(ManualEntryMode mode) => mode == ManualEntryMode.Remove || mode == ManualEntryMode.AutoRemove;

        /// <summary>
        /// Violations are matched by type and timestamp, not id, so a violation found by a
        /// simulated run can be paired with a stored one.
        /// </summary>
        private static bool IsSame(LogbookViolation a, LogbookViolation b) => a.LogbookViolationType == b.LogbookViolationType && a.EntryTimeStamp == b.EntryTimeStamp;

        #region Staging

        /// <summary>
        /// The edit joins the staged ones on the period's entries, and the rules run again over
        /// them against the violations stored since the first entry.
        /// </summary>
        private void OnPendingEditedEntry(PendingEditedEntryMessage message)
        {
            // When the message edits an already staged update, the earlier updates for the same
            // entry are dropped first.
            HandlePendingUpdate(message.PendingEntryUpdate, PendingEntryUpdates, message.IsEditingPendingEntry);
            // Every staged update is merged again onto entries rebuilt from the rolling list, so
            // the staged list, not earlier results, is what counts.
            PendingLogbookEntries = GetPendingNewPeriodEntries(PendingEntryUpdates).NewPeriodEntries;
            // Automatic odometer follow-ups are merged into the same entries and added to
            // PendingEntryUpdates. On the next rebuild they are already applied, so the following
            // entry's odometer equals the end odometer and no duplicate follow-up appears.
            UpdatePeriodEntriesWithAdditionalChanges(ValidateAndUpdateEntriesForDriving(PendingEntryUpdates, PendingLogbookEntries, _timeManager.CurrentDateTimeUtc,
                _logbookEntryManager.RollingList.ToList()), PendingLogbookEntries, PendingEntryUpdates);
            // Runs after the merges because an added entry only has an id once merged, and notes
            // are keyed by that id.
            PendingLogbookNotes = GetPendingNotes(PendingEntryUpdates);
            // The merge sorts by time, so the first entry is the earliest; with no entries at all
            // every stored violation is read.
            var stored = _logbookViolationManager.GetViolationsFromDate(PendingLogbookEntries.FirstOrDefault()?.EntryTimeStamp ?? DateTime.MinValue);
            // Stored violations missing from the simulated run become removals, and new ones
            // become additions.
            PendingViolationUpdates = GetViolationUpdates(stored, CheckForViolationsForManualEntries(PendingLogbookEntries, stored, _timeManager.CurrentDateTimeUtc).ToList());
        }

        public List<PendingEntryUpdate> HandlePendingUpdate(PendingEntryUpdate pendingEntryUpdate, List<PendingEntryUpdate> currentPendingEntryUpdates, bool isUpdateToExistingPendingUpdate)
        {
            var id = EntryIdOf(pendingEntryUpdate);
            // Without an id (an added entry not yet merged) or when not editing a staged update,
            // nothing is dropped and the update is simply appended.
            if (isUpdateToExistingPendingUpdate && id != null)
            {
                // Removes every staged update for the entry, including automatic odometer
                // follow-ups keyed by the same id.
                currentPendingEntryUpdates.RemoveAll(u => EntryIdOf(u) == id);
            }

            currentPendingEntryUpdates.Add(pendingEntryUpdate);
            // Returns the same list it was given, now changed.
            return currentPendingEntryUpdates;
        }

        /// <summary>
        /// An added entry joins the period entries, an edited one replaces its entry under the same
        /// id, a removed one is marked Remove; notes leave the entries as they are.
        /// </summary>
        public void MergePendingEntryUpdates(PendingEntryUpdate update, List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries)
        {
            if (!pendingEntries.Contains(update))
            {
                // GetPendingNewPeriodEntries passes updates already in the list, while
                // UpdatePeriodEntriesWithAdditionalChanges passes new automatic ones, which join
                // here so they are published too.
                pendingEntries.Add(update);
            }

            // Looked up before the switch; the add branch ignores it, and edits or removals of an
            // id not in the list leave the entries unchanged.
            var index = newPeriodEntries.FindIndex(e => e.Id == EntryIdOf(update));
            switch (update.ManualEntryMode)
            {
                case ManualEntryMode.Add:
                case ManualEntryMode.AutoAdd:
                    var added = CreateLogbookEntryFromPendingUpdate(update, null, LogbookEntryType.Manual);
                    // Later rebuilds give the entry this same id, since the entry builder prefers
                    // EntryId, so notes and re-edits keyed by it keep matching.
                    update.EntryId = added.Id;
                    newPeriodEntries.Add(added);
                    break;
                case ManualEntryMode.Edit:
                case ManualEntryMode.AutoAttributes:
                    if (index >= 0)
                    {
                        newPeriodEntries[index] = CreateLogbookEntryFromPendingUpdate(update);
                    }
                    break;
                case ManualEntryMode.Remove:
                case ManualEntryMode.AutoRemove:
                    if (index >= 0)
                    {
                        // A removed entry stays in the list, marked Remove, so it can still be
                        // shown; the checks and the rule run skip Remove entries.
                        newPeriodEntries[index] = new LogbookEntry(newPeriodEntries[index]) { RevisionType = RevisionType.Remove, IsPendingEntry = true };
                    }
                    break;
            }

            // Keeps the list in time order, which the neighbour lookup for drive follow-ups and
            // the earliest-entry lookup rely on. Notes-only updates reach this line without
            // changing any entry.
            newPeriodEntries.Sort((a, b) => a.EntryTimeStamp.CompareTo(b.EntryTimeStamp));
        }

        /// <summary>
        /// The entry as the update leaves it, staged (IsPendingEntry) under the id it has or will
        /// have.
        /// </summary>
        public LogbookEntry CreateLogbookEntryFromPendingUpdate(PendingEntryUpdate pendingEntryUpdate, DateTime? now = null, LogbookEntryType logbookEntryType = default(LogbookEntryType), bool simpleClone = false)
        {
            var original = pendingEntryUpdate.OriginalEntry;
            // Ignores every field of the update and needs a non-null OriginalEntry.
            if (simpleClone)
            {
                return new LogbookEntry(original);
            }

            var entry = original != null
                ? new LogbookEntry(original)
                : _logbookEntryManager.CreateNewEntry(pendingEntryUpdate.LogbookEventType, pendingEntryUpdate.EntryDateTime, logbookEntryType, null, null, null);
            // Id order: EntryId, then the original's id, then the id CreateNewEntry gave a brand
            // new entry.
            entry.Id = EntryIdOf(pendingEntryUpdate) ?? entry.Id;
            entry.EventType = pendingEntryUpdate.LogbookEventType;
            entry.EntryTimeStamp = pendingEntryUpdate.EntryDateTime;
            entry.Odo = pendingEntryUpdate.StartOdo;
            // Stored with the manual prefix; HasEntryBeenUpdated strips that prefix again before
            // comparing with Location.
            entry.ManualAddress = _commonFunctions.AddManualLocationPrefixToLocation(pendingEntryUpdate.Location);
            entry.RevisionType = pendingEntryUpdate.RevisionType;
            // With no time given, the record timestamp is the current UTC time.
            entry.TimeStamp = now ?? _timeManager.CurrentDateTimeUtc;
            entry.IsPendingEntry = true;
            return entry;
        }

        public void UpdatePeriodEntriesWithAdditionalChanges(IEnumerable<PendingEntryUpdate> additionalUpdates, List<LogbookEntry> newPeriodEntries, List<PendingEntryUpdate> pendingEntries)
        {
            foreach (var update in additionalUpdates)
            {
                MergePendingEntryUpdates(update, pendingEntries, newPeriodEntries);
            }
        }

        /// <summary>
        /// A changed end odometer of a driving entry, added or edited, becomes the start odometer
        /// of the duty status that follows it in the new period entries; an open drive has none.
        /// </summary>
        public List<PendingEntryUpdate> ValidateAndUpdateEntriesForDriving(List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries, DateTime now, List<LogbookEntry> currentPeriodEntries)
        {
            // Example: a drive's end odometer edited from 1200 to 1250 while the following entry
            // starts at 1200 yields an AutoAttributes revision of that entry with StartOdo 1250.
            // If the following entry already reads 1250, or the drive is not among the period
            // entries, nothing is produced. The last argument is not read.
            return pendingEntries
                .Where(u => u.LogbookEventType.IsDrive() && u.EndOdo.HasValue && u.EndOdo != u.OriginalEndOdo)
                .Select(u => new { Update = u, Entry = newPeriodEntries.Find(e => e.Id == EntryIdOf(u)) })
                .Select(x => new { x.Update, Next = x.Entry == null ? null : _commonFunctions.FindEntriesAround(newPeriodEntries, x.Entry).Next })
                .Where(x => x.Next != null && x.Next.Odo != x.Update.EndOdo)
                .Select(x => new PendingEntryUpdate
                {
                    OriginalEntry = x.Next,
                    ManualEntryMode = ManualEntryMode.AutoAttributes,
                    RevisionType = RevisionType.Revision,
                    LogbookEventType = x.Next.EventType,
                    EntryDateTime = x.Next.EntryTimeStamp,
                    Location = x.Next.ManualAddress,
                    StartOdo = x.Update.EndOdo
                })
                .ToList();
        }

        /// <summary>
        /// An automatic edit gets the notes of the entry it replaces, as new notes.
        /// </summary>
        public List<PendingEntryUpdate> CopyLogbookEntryNotesFromAutoEditedEntryToNewEntry(List<PendingEntryUpdate> pendingEntries, IEnumerable<LogbookEntry> newPeriodEntries, DateTime now)
        {
            // Only automatic updates that replace a stored entry qualify. Their NotesToAdd is
            // extended in place with clones of that entry's stored notes, and the same list is
            // returned.
            foreach (var update in pendingEntries.Where(u => u.ManualEntryMode.IsAuto() && u.OriginalEntry != null))
            {
                update.NotesToAdd = (update.NotesToAdd ?? new List<LogbookNote>())
                    .Concat(_logbookNoteManager.GetAllLocalLogbookNotesByEntryId(update.OriginalEntry.Id).Select(_commonFunctions.CloneLogbookNote))
                    .ToList();
            }

            return pendingEntries;
        }

        public bool HasEntryBeenUpdated(PendingEntryUpdate pendingEntryUpdate)
        {
            var original = pendingEntryUpdate.OriginalEntry;
            var notesChanged = pendingEntryUpdate.NotesToAdd?.Any() == true || pendingEntryUpdate.NotesToRemove?.Any() == true;
            // New entries, note changes and removals always count as updated.
            if (original == null || notesChanged || IsRemove(pendingEntryUpdate.ManualEntryMode))
            {
                return true;
            }

            // A notes-only update with no note changes counts as unchanged. Otherwise any field
            // differing counts, for example moving the time from 08:00 to 08:15.
            return pendingEntryUpdate.ManualEntryMode != ManualEntryMode.Notes && (original.EntryTimeStamp != pendingEntryUpdate.EntryDateTime
                || original.EventType != pendingEntryUpdate.LogbookEventType
                || original.Odo != pendingEntryUpdate.StartOdo
                || pendingEntryUpdate.EndOdo != pendingEntryUpdate.OriginalEndOdo
                || _commonFunctions.CleanLocationForDisplay(original.ManualAddress, LabelUtil.ManualLocationTextPrefix) != pendingEntryUpdate.Location);
        }

        public Dictionary<string, List<LogbookNote>> GetPendingNotes(List<PendingEntryUpdate> pendingEntries)
        {
            // Updates without an id or without notes are skipped, and several updates for one
            // entry have their notes concatenated under a single key.
            return pendingEntries.Where(u => EntryIdOf(u) != null && u.NotesToAdd?.Any() == true)
                .GroupBy(EntryIdOf)
                .ToDictionary(g => g.Key, g => g.SelectMany(u => u.NotesToAdd).ToList());
        }

        #endregion

        #region Checks

        /// <summary>
        /// The period entries with the pending edits applied, checked.
        /// </summary>
        public PendingEntriesValidationResult GetPendingNewPeriodEntries(List<PendingEntryUpdate> pendingEntries)
        {
            // Synthetic rolling entries are left out, and each remaining one is put into a new
            // LogbookEntry, so merging replaces list items instead of the rolling list's own
            // objects.
            var result = new PendingEntriesValidationResult
            {
                NewPeriodEntries = _logbookEntryManager.RollingList.Where(e => !e.IsSynthetic).Select(e => new LogbookEntry(e)).ToList()
            };
            // Iterates over a snapshot because the merge may add to pendingEntries, and changing a
            // List during its own foreach throws.
            foreach (var update in pendingEntries.ToList())
            {
                MergePendingEntryUpdates(update, pendingEntries, result.NewPeriodEntries);
            }

            ValidateEntriesWithSameEventType(pendingEntries, result.NewPeriodEntries, result);
            return result;
        }

        /// <summary>
        /// Two duty statuses in a row of the same type, one of them staged, is an error.
        /// </summary>
        public void ValidateEntriesWithSameEventType(IEnumerable<PendingEntryUpdate> pendingEntries, IEnumerable<LogbookEntry> newPeriodEntries, PendingEntriesValidationResult pendingEntriesValidationResult)
        {
            // Only duty statuses that are not removed count, in time order.
            var states = newPeriodEntries.Where(e => e.EventType.IsDutyStatus() && e.RevisionType != RevisionType.Remove).OrderBy(e => e.EntryTimeStamp).ToList();
            // Example: a stored status followed by a staged status of the same type is an error,
            // while two such stored statuses are not. At most one error is added, however many
            // pairs match.
            if (states.Zip(states.Skip(1), (a, b) => a.EventType == b.EventType && (a.IsPendingEntry || b.IsPendingEntry)).Any(same => same))
            {
                pendingEntriesValidationResult.ValidationErrors.Add(new ManualEntryError { ErrorType = ManualEntryValidationErrorType.TwoAdjacentEntriesCannotBeTheSame });
            }
        }

        /// <summary>
        /// The violations a rules run over the period entries finds, as of now; a stored violation
        /// of the same type and time stands for the one found.
        /// </summary>
        public IEnumerable<LogbookViolation> CheckForViolationsForManualEntries(List<LogbookEntry> periodEntries, List<LogbookViolation> violations, DateTime now)
        {
            // The rule run sees the entries in time order and without those marked Remove.
            var entries = periodEntries.Where(e => e.RevisionType != RevisionType.Remove).OrderBy(e => e.EntryTimeStamp).ToList();
            // Swapping in the stored violation keeps its id, so GetViolationUpdates sees it as
            // unchanged.
            return _logbookStateSimulator.SimulateRuleRun(now, entries).Violations
                .Select(found => violations.FirstOrDefault(v => IsSame(v, found)) ?? found)
                .ToList();
        }

        public List<PendingViolationUpdate> GetViolationUpdates(IEnumerable<LogbookViolation> existingViolations, List<LogbookViolation> ruleRunViolations)
        {
            var existing = existingViolations.ToList();
            // Example: stored A at 10:00 and B at 12:00, found A at 10:00 and C at 14:00; the
            // result is B removed and C added, with A untouched.
            return existing.Where(v => !ruleRunViolations.Any(r => IsSame(v, r))).Select(v => new PendingViolationUpdate { Violation = v, RevisionType = RevisionType.Remove })
                .Concat(ruleRunViolations.Where(r => !existing.Any(v => IsSame(v, r))).Select(r => new PendingViolationUpdate { Violation = r, RevisionType = RevisionType.New }))
                .ToList();
        }

        #endregion

        #region Publishing

        /// <summary>
        /// Nothing is stored when the check finds errors; a failure while storing is an unknown
        /// error. Either way the result is kept in ManualEntryValidationResult.
        /// </summary>
        public ManualEntryValidationResult PublishPendingManualEntries(DateTime summaryDayDate, List<PendingEntryUpdate> pendingEntries, List<PendingViolationUpdate> pendingViolations, List<LogbookEntry> newPeriodEntries)
        {
            var check = new PendingEntriesValidationResult { NewPeriodEntries = newPeriodEntries };
            // The check runs again on the entries passed in, since they may differ from those
            // checked while staging.
            ValidateEntriesWithSameEventType(pendingEntries, newPeriodEntries, check);
            var result = new ManualEntryValidationResult { ValidationErrors = check.ValidationErrors };

            if (!result.ValidationErrors.Any())
            {
                try
                {
                    // One timestamp for every write, so all versions, supersede times and removals
                    // from this save share it.
                    var now = _timeManager.CurrentDateTimeUtc;
                    _databaseManager.RunTransaction(new InTransaction(() =>
                    {
                        // Entries are written before violations, in the order the updates were
                        // staged.
                        pendingEntries.ForEach(update => Publish(update, newPeriodEntries, now));
                        pendingViolations.ForEach(update => Publish(update, now));
                    }));

                    // Staged state is cleared only after the transaction returns; after a failure
                    // it stays, so the edits remain staged.
                    PendingLogbookEntries = new List<LogbookEntry>();
                    PendingLogbookNotes = new Dictionary<string, List<LogbookNote>>();
                    PendingEntryUpdates = new List<PendingEntryUpdate>();
                    PendingViolationUpdates = new List<PendingViolationUpdate>();
                    // Called only after the cleared state, on success.
                    _logbookViolationManager.Reset();
                }
                catch (Exception)
                {
                    // Any exception from storing is reported as this single error instead of
                    // propagating.
                    result.ValidationErrors.Add(new ManualEntryError { ErrorType = ManualEntryValidationErrorType.UnknownError });
                }
            }

            // Stored for both outcomes, including when the check stopped the save.
            ManualEntryValidationResult = result;
            return result;
        }

        /// <summary>
        /// An edited entry is stored as a new version, with its notes; an automatic edit takes
        /// the entry's notes stored by then, so those of an entry added in the same save stay.
        /// </summary>
        private void Publish(PendingEntryUpdate update, List<LogbookEntry> newPeriodEntries, DateTime now)
        {
            switch (update.ManualEntryMode)
            {
                case ManualEntryMode.Notes:
                case ManualEntryMode.AutoNote:
                    UpdateLogbookEntryNotesForPendingEntryUpdate(update);
                    return;
                case ManualEntryMode.Remove:
                case ManualEntryMode.AutoRemove:
                    // Removal only writes a Remove version of the stored entry; its notes are left
                    // alone.
                    _logbookEntryManager.VersionLogbookEntry(EntryIdOf(update), now, RevisionType.Remove);
                    return;
                case ManualEntryMode.Add:
                case ManualEntryMode.AutoAdd:
                    var added = CreateLogbookEntryFromPendingUpdate(update, now, LogbookEntryType.Manual);
                    added.IsPendingEntry = false;
                    // The saved entry's id replaces the staged one so that the notes below attach
                    // to the stored entry.
                    update.EntryId = _logbookEntryManager.SaveLogbookEntry(added).Id;
                    UpdateLogbookEntryNotesForPendingEntryUpdate(update);
                    return;
                default:
                    // Edits, AutoAttributes and any other mode land here; automatic ones first
                    // gain the replaced entry's stored notes.
                    CopyLogbookEntryNotesFromAutoEditedEntryToNewEntry(new List<PendingEntryUpdate> { update }, newPeriodEntries, now);
                    var version = VersionAndSaveExistingLogbookEntry(CreateLogbookEntryFromPendingUpdate(update, now), EntryIdOf(update), now, update.RevisionType);
                    // Update.Notes is used when set, otherwise NotesToAdd; each note is cloned and
                    // saved against the new version's id, not the old one.
                    var notes = (update.Notes ?? update.NotesToAdd ?? new List<LogbookNote>()).Select(_commonFunctions.CloneLogbookNote).ToList();
                    _logbookNoteManager.SaveNewEntryNotes(version.Id, notes, false);
                    return;
            }
        }

        private void Publish(PendingViolationUpdate update, DateTime now)
        {
            if (update.RevisionType == RevisionType.Remove)
            {
                // Removal versions the stored violation by its id; additions are saved as the rule
                // run produced them.
                _logbookViolationManager.VersionLogbookViolation(update.Violation.Id, now, RevisionType.Remove);
            }
            else
            {
                _databaseManager.SaveLogbookViolation(update.Violation);
            }
        }

        /// <summary>
        /// The stored entry is superseded at now; with no stored entry the new one is stored as it
        /// is.
        /// </summary>
        public LogbookEntry VersionAndSaveExistingLogbookEntry(LogbookEntry newEntry, string idOfOldVersion, DateTime now, RevisionType revisionType)
        {
            var old = _logbookEntryManager.GetLogbookEntry(idOfOldVersion);
            if (old != null)
            {
                old.RevisionSupersededTimeStamp = now;
                _logbookEntryManager.SaveLogbookEntry(old);
                newEntry.Id = Guid.NewGuid().ToString();
                // Every version points at the first one in its chain. Example: v1 has id A; v2
                // gets a new id and OriginalEntry A; v3 also gets A, taken from v2.
                // GetVersionHistoryForEntry looks the chain up by that root.
                newEntry.OriginalEntry = old.OriginalEntry ?? old.Id;
            }

            // With no stored old version, the entry keeps its id and is saved with these fields as
            // a first version.
            newEntry.TimeStamp = now;
            newEntry.RevisionType = revisionType;
            // Marked pending so the new version is picked up for syncing.
            newEntry.SyncStatus = SyncStatus.Pending;
            newEntry.IsPendingEntry = false;
            return _logbookEntryManager.SaveLogbookEntry(newEntry);
        }

        public void UpdateLogbookEntryNotesForPendingEntryUpdate(PendingEntryUpdate pendingEntryUpdate, bool isViolation = false)
        {
            // Notes are added before the removals are deleted; an empty or null list skips its
            // step.
            if (pendingEntryUpdate.NotesToAdd?.Any() == true)
            {
                _logbookNoteManager.SaveNewEntryNotes(EntryIdOf(pendingEntryUpdate), pendingEntryUpdate.NotesToAdd, isViolation);
            }

            if (pendingEntryUpdate.NotesToRemove?.Any() == true)
            {
                _logbookNoteManager.DeleteLogbookNotes(pendingEntryUpdate.NotesToRemove);
            }
        }

        #endregion

        #region Versions and day lists

        public IList<LogbookEntry> GetVersionDaySnapshotForEntry(LogbookEntry entry)
        {
            // Passes both the entry's event time and its record time, so the snapshot can reflect
            // the logbook as it stood when this version was written.
            return _databaseManager.GetLogbookEntriesVersionSnapshot(entry.EntryTimeStamp, entry.TimeStamp);
        }

        public IList<LogbookSegment> GetVersionHistoryForEntry(LogbookEntry entry)
        {
            // Looks the history up by the chain's root id, which works for the first version and
            // for later ones alike.
            return _databaseManager.GetItemHistory(entry.OriginalEntry ?? entry.Id).Select(v => new LogbookSegment(v, null, _timeManager)).ToList();
        }

        /// <summary>
        /// The stored versions followed by the staged ones.
        /// </summary>
        public IList<LogbookSegment> GetVersionHistoryForPendingEntry(LogbookEntry entry, IList<LogbookEntry> pendingEntries)
        {
            // A staged entry matches only by the same id and IsPendingEntry set, so an added entry
            // with a new id brings no stored history.
            return GetVersionHistoryForEntry(entry)
                .Concat(pendingEntries.Where(p => p.Id == entry.Id && p.IsPendingEntry).Select(p => new LogbookSegment(p, null, _timeManager)))
                .ToList();
        }

        /// <summary>
        /// The staged edits and violation changes that fall in the day, local time.
        /// </summary>
        public List<LogbookDayListViewItem> GetPendingDayViewItems(List<PendingEntryUpdate> pendingEntries, List<PendingViolationUpdate> pendingViolations,
            DateTime dayListStartDate, DateTime dayListEndDate, PeriodTimelinesListItem periodTimelinesListItem, bool includeRemovedEntries = true)
        {
            // Times are converted to local time, and the day is start inclusive, end exclusive.
            Func<DateTime, bool> inDay = utc => _timeManager.ToLocalDateTime(utc) >= dayListStartDate && _timeManager.ToLocalDateTime(utc) < dayListEndDate;
            var entries = pendingEntries
                .Where(u => includeRemovedEntries || !IsRemove(u.ManualEntryMode))
                .Where(u => inDay(u.ManualEntryMode == ManualEntryMode.Notes ? u.OriginalEntry?.EntryTimeStamp ?? DateTime.MinValue : u.EntryDateTime))
                .Select(u => new LogbookDayListViewItem
                {
                    ModelId = EntryIdOf(u), DayDateTimeLocal = dayListStartDate, IsEditModeActive = true, IsState = u.LogbookEventType.IsDutyStatus(), ManualEntryMode = u.ManualEntryMode
                });
            var violations = pendingViolations
                .Where(v => (includeRemovedEntries || v.RevisionType != RevisionType.Remove) && inDay(v.Violation.EntryTimeStamp))
                .Select(v => new LogbookDayListViewItem
                {
                    ModelId = v.Violation.Id, DayDateTimeLocal = dayListStartDate, IsEditModeActive = true,
                    ManualEntryMode = v.RevisionType == RevisionType.Remove ? ManualEntryMode.AutoRemove : ManualEntryMode.AutoAdd
                });
            return entries.Concat(violations).ToList();
        }

        public List<LogbookDayListViewItem> GetLogbookDayListViewItems(PeriodTimelinesListItem periodTimelinesListItem, IEnumerable<LogbookSegment> dayEntries,
            IList<LogbookEntry> timelineEntries, Dictionary<string, List<LogbookNote>> notes = null)
        {
            // Every segment is offered as an edit, editable unless the timeline item is marked not
            // editable.
            return dayEntries.Select(s => new LogbookDayListViewItem
            {
                ModelId = s.ID,
                DayDateTimeLocal = periodTimelinesListItem.TimelineDateTime,
                IsEditModeActive = !periodTimelinesListItem.IsNotEditable,
                IsState = s.EventType.IsDutyStatus(),
                ManualEntryMode = ManualEntryMode.Edit
            }).ToList();
        }

        /// <summary>
        /// The day view lists come with the day view screen.
        /// </summary>
        public ManualEntryRefreshResult GetActiveLogbookEntriesForDay(PeriodTimelinesListItem item, List<LogbookSegment> timelineEntryList, List<LogbookEntry> pendingPeriodEntriesForUi,
            List<PendingEntryUpdate> pendingEntries, bool isPreviewModeActive, bool isEditModeEnabled, bool shouldShowChangeLog, DateTime summaryDayDate, DateTime dayListStartDate,
            DateTime dayListEndDate, bool hasPendingEntries, List<LogbookSegment> timelineViolations, List<LogbookViolation> pendingPeriodViolationsForUi)
        {
            // Callers always get NotSupportedException here.
            throw new NotSupportedException();
        }

        public void GetDayViewScreenEntries(PeriodTimelinesListItem item, List<LogbookSegment> timelineEntryList, List<LogbookEntry> pendingPeriodEntriesForUi,
            List<PendingEntryUpdate> pendingEntries, bool isPreviewModeActive, bool isEditModeEnabled, bool shouldShowChangeLog, DateTime summaryDayDateLocal,
            bool hasPendingEntries, Guid tempId, List<LogbookSegment> timelineViolations, List<LogbookViolation> pendingPeriodViolationsForUi)
        {
            // Callers always get NotSupportedException here.
            throw new NotSupportedException();
        }

        public void GetDayViewScreenEntries(PeriodTimelinesListItem item, DateTime summaryDayDateLocal, Guid tempId)
        {
            // Callers always get NotSupportedException here.
            throw new NotSupportedException();
        }

        #endregion
    }
}
