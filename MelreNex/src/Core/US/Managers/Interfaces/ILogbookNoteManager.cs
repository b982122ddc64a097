/*
 * Declares storage and lookup of logbook notes for entries and violations: saving single or
 * several notes, counting, deleting and querying them by id, entry or date range, and updating
 * additional details for an event.
 */
using MelreNex.US.Logbook;
using System.Collections.Generic;
using MelreNex.Core.US.Models;

namespace MelreNex.Core.US.Managers.Interfaces
{
	public interface ILogbookNoteManager
	{
		IList<LogbookNote> GetAllLocalLogbookNotes();

		List<LogbookNote> GetNotesForViolation(string id);

		/// <summary>
		/// The single-note save methods return an int, while SaveNewEntryNotes returns a
		/// List&lt;int&gt;, one result per saved note.
		/// </summary>
		int SaveLogbookViolationNote(string violationId, string note, LogbookNoteType noteType);

		int SaveNewEntryNote(LogbookEntry associatedModel, string note);

        LogbookEntryAdditionalDetails UpdateAdditionalDetailsForEvent(LogbookEntry currentEntry, LogbookEntryAdditionalDetails logbookEntryAdditionalDetails);

        int SaveNewEntryNote(string entryId, string note);

		void DeleteLogbookNotes(List<LogbookNote> notes);

        /// <summary>
        /// notifyOnSuccess defaults to true. isViolation marks the entryId as belonging to a
        /// violation rather than an entry.
        /// </summary>
        List<int> SaveNewEntryNotes(string entryId, List<LogbookNote> notes, bool isViolation, bool notifyOnSuccess = true);

        IList<LogbookNote> GetLocalLogbookNotesByDateRange(System.DateTime startDate, System.DateTime endDate);

        /// <summary>
        /// periodEntries defaults to null, and isAddDynamicNotes defaults to true.
        /// </summary>
        List<LogbookNote> GetNotesForLogbookEntry(LogbookEntry entry, IList<LogbookEntry> periodEntries = null, bool isAddDynamicNotes = true);

        IList<LogbookNote> GetAllLocalLogbookNotesByEntryId(string entryId);

        LogbookNote GetLocalLogbookNote(int id);

		int CountLogbookNotes();

        int CountLogbookNotesByEntryId(string entryId);

		/// <summary>
		/// isViolation defaults to false, matching the same flag on
		/// UpdateLogbookEntryNotesForPendingEntryUpdate.
		/// </summary>
		void DeleteLogbookNote(LogbookNote note, bool isViolation = false);

		int SaveLogbookEntryNote(string entryId, string note, LogbookNoteType noteType);

		/// <summary>
		/// shouldStartOwnTransaction defaults to true. Pass false when the call runs inside a
		/// transaction the caller already holds.
		/// </summary>
		int SaveLogbookEntryNote(LogbookNote logbookNote, bool shouldStartOwnTransaction = true);
	}
}
