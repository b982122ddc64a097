/*
 * Keeps notes for logbook entries and violations in the local database, keyed by the string in
 * LogId, so entry and violation notes share every read and write path. The read methods pass
 * straight through to the database manager. Saving a single note first goes through the overload
 * that takes strings, which stamps the creation time, and then through the overload that takes a
 * note object. The bulk save and bulk delete publish one change message for the whole batch
 * instead of one per note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Repository;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// Notes on entries and violations (LogId is the entry's or violation's id), stored through
    /// IDatabaseManager. Saving or deleting notes publishes EntryNotesUpdatedMessage.
    /// </summary>
    public class LogbookNoteManager : ILogbookNoteManager
    {
        private readonly IDatabaseManager _databaseManager;
        private readonly ITimeManager _timeManager;
        private readonly IMvxMessenger _mvxMessenger;

        public LogbookNoteManager(IDatabaseManager databaseManager, ITimeManager timeManager, IMvxMessenger mvxMessenger)
        {
            _databaseManager = databaseManager;
            _timeManager = timeManager;
            _mvxMessenger = mvxMessenger;
        }

        #region Reading

        public IList<LogbookNote> GetAllLocalLogbookNotes()
        {
            return _databaseManager.GetAllItems<LogbookNote>().ToList();
        }

        public IList<LogbookNote> GetAllLocalLogbookNotesByEntryId(string entryId)
        {
            return _databaseManager.GetAllLogbookNotesByEntryId(entryId).ToList();
        }

        /// <summary>
        /// Uses the same lookup as entry notes, because a violation's notes carry the violation's
        /// id in LogId.
        /// </summary>
        public List<LogbookNote> GetNotesForViolation(string id)
        {
            return _databaseManager.GetAllLogbookNotesByEntryId(id).ToList();
        }

        /// <summary>
        /// The stored notes; no notes are generated at run time.
        /// </summary>
        public List<LogbookNote> GetNotesForLogbookEntry(LogbookEntry entry, IList<LogbookEntry> periodEntries = null, bool isAddDynamicNotes = true)
        {
            return _databaseManager.GetAllLogbookNotesByEntryId(entry.Id).ToList();
        }

        public IList<LogbookNote> GetLocalLogbookNotesByDateRange(DateTime startDate, DateTime endDate)
        {
            // Loads every note and filters in memory, with both bounds inclusive: a note created
            // at exactly endDate is returned.
            return GetAllLocalLogbookNotes().Where(n => n.CreatedTimeStamp >= startDate && n.CreatedTimeStamp <= endDate).ToList();
        }

        public LogbookNote GetLocalLogbookNote(int id)
        {
            // The id here is the note's integer row key, not the LogId of the entry it belongs to.
            return _databaseManager.GetItem<LogbookNote>(id);
        }

        public int CountLogbookNotes()
        {
            return _databaseManager.CountItemsInTable<LogbookNote>();
        }

        public int CountLogbookNotesByEntryId(string entryId)
        {
            return _databaseManager.CountLogbookNotesByEntryId(entryId);
        }

        /// <summary>
        /// The details hold nothing that notes change.
        /// </summary>
        public LogbookEntryAdditionalDetails UpdateAdditionalDetailsForEvent(LogbookEntry currentEntry, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails)
        {
            return logbookEntryAdditionalDetails;
        }

        #endregion

        #region Saving and deleting

        public int SaveLogbookEntryNote(LogbookNote logbookNote, bool shouldStartOwnTransaction = true)
        {
            // Passing false lets a caller that already holds a transaction add this save to it;
            // the change message is still published straight after the save.
            if (shouldStartOwnTransaction)
            {
                _databaseManager.RunTransaction(new InTransaction(() => _databaseManager.SaveItem(logbookNote)));
            }
            else
            {
                _databaseManager.SaveItem(logbookNote);
            }

            _mvxMessenger.Publish(new EntryNotesUpdatedMessage(this));
            // Returns the ID the note holds after SaveItem, which is how callers learn the row key
            // of a new note.
            return logbookNote.ID;
        }

        public int SaveLogbookEntryNote(string entryId, string note, LogbookNoteType noteType)
        {
            // The creation time is the time manager's current UTC time, and it is the value the
            // date-range query compares against.
            return SaveLogbookEntryNote(new LogbookNote(entryId, note, null, null, noteType) { CreatedTimeStamp = _timeManager.CurrentDateTimeUtc });
        }

        public int SaveLogbookViolationNote(string violationId, string note, LogbookNoteType noteType)
        {
            // Violation notes take exactly the same path as entry notes; only the id passed in
            // tells them apart.
            return SaveLogbookEntryNote(violationId, note, noteType);
        }

        public int SaveNewEntryNote(string entryId, string note)
        {
            return SaveLogbookEntryNote(entryId, note, LogbookNoteType.Note);
        }

        public int SaveNewEntryNote(LogbookEntry associatedModel, string note)
        {
            return SaveNewEntryNote(associatedModel.Id, note);
        }

        /// <summary>
        /// The notes are stored on the entry in one transaction, each as a new row: the ids a screen
        /// gives staged notes are its own.
        /// </summary>
        public List<int> SaveNewEntryNotes(string entryId, List<LogbookNote> notes, bool isViolation, bool notifyOnSuccess = true)
        {
            _databaseManager.RunTransaction(new InTransaction(() => notes.ForEach(note =>
            {
                // The caller's note objects are changed in place: both ID and LogId are
                // overwritten before each save.
                note.ID = 0;
                note.LogId = entryId;
                _databaseManager.SaveItem(note);
            })));

            // Passing false lets a caller save several batches and announce the change once
            // itself; when true, the message is sent only after the whole transaction has run.
            if (notifyOnSuccess)
            {
                _mvxMessenger.Publish(new EntryNotesUpdatedMessage(this));
            }

            // The IDs are read back from the caller's list after saving, in the same order as the
            // notes passed in.
            return notes.Select(n => n.ID).ToList();
        }

        public void DeleteLogbookNote(LogbookNote note, bool isViolation = false)
        {
            _databaseManager.DeleteItem<LogbookNote>(note.ID);
            _mvxMessenger.Publish(new EntryNotesUpdatedMessage(this));
        }

        public void DeleteLogbookNotes(List<LogbookNote> notes)
        {
            // The deletes run without a transaction, and the message is published even when the
            // list is empty.
            notes.ForEach(note => _databaseManager.DeleteItem<LogbookNote>(note.ID));
            _mvxMessenger.Publish(new EntryNotesUpdatedMessage(this));
        }

        #endregion
    }
}
