/*
 * Declares the contract for staging manual logbook edits before they are published. Pending entry
 * updates, violation updates and notes are held as properties. Methods validate those updates,
 * rebuild period entries from them, recheck violations and build day-view items and version
 * histories from them. The types connect the steps: GetViolationUpdates returns the same list type
 * that PublishPendingManualEntries accepts as pendingViolations. GetPendingNotes returns the same
 * dictionary shape as PendingLogbookNotes.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.US.ViewModels.Model;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;
using MelreNex.Core.ViewModels.Model;

namespace MelreNex.Core.US.Managers
{
	public interface ILogbookManualEntryManager
	{
		List<LogbookEntry> PendingLogbookEntries { get; set; }

        /// <summary>
        /// Notes are grouped under a string key, in the same dictionary shape that GetPendingNotes
        /// returns and that GetLogbookDayListViewItems takes as notes.
        /// </summary>
        Dictionary<string, List<LogbookNote>> PendingLogbookNotes { get; set; }

        /// <summary>
        /// The edits the driver submitted, and the violation changes that the rules find over the
        /// staged entries, until publishing.
        /// </summary>
        List<PendingEntryUpdate> PendingEntryUpdates { get; }

        /// <summary>
        /// This property has only a getter, so callers change the list's contents rather than
        /// replace the list.
        /// </summary>
        List<PendingViolationUpdate> PendingViolationUpdates { get; }

        /// <summary>
        /// The pending entry and violation updates are passed in together with the rebuilt period
        /// entries, and the outcome comes back as a ManualEntryValidationResult, the same type as
        /// the settable property below.
        /// </summary>
        ManualEntryValidationResult PublishPendingManualEntries(
            DateTime summaryDayDate,
            List<PendingEntryUpdate> pendingEntries,
            List<PendingViolationUpdate> pendingViolations,
			List<LogbookEntry> newPeriodEntries
			);

		/// <summary>
		/// The current time is a parameter, so the caller fixes the reference time used for the
		/// check.
		/// </summary>
		IEnumerable<LogbookViolation> CheckForViolationsForManualEntries(
		  List<LogbookEntry> periodEntries,
		 List<LogbookViolation> violations,
		 DateTime now);

		LogbookEntry VersionAndSaveExistingLogbookEntry(
			LogbookEntry newEntry,
			string idOfOldVersion,
			DateTime now,
			RevisionType revisionType);

		/// <summary>
		/// This takes the stored violations and those from a fresh rule run. The returned list has
		/// the type that PublishPendingManualEntries expects for pendingViolations.
		/// </summary>
		List<PendingViolationUpdate> GetViolationUpdates(
			IEnumerable<LogbookViolation> existingViolations,
			List<LogbookViolation> ruleRunViolations);

		ManualEntryValidationResult ManualEntryValidationResult { get; set; }
		
		PendingEntriesValidationResult GetPendingNewPeriodEntries(List<PendingEntryUpdate> pendingEntries);

        IList<LogbookEntry> GetVersionDaySnapshotForEntry(LogbookEntry entry);

	    /// <summary>
	    /// This returns a ManualEntryRefreshResult and takes both the summary day and the day-list
	    /// start and end dates, unlike the void GetDayViewScreenEntries overloads.
	    /// </summary>
	    ManualEntryRefreshResult GetActiveLogbookEntriesForDay(
            PeriodTimelinesListItem item, 
            List<LogbookSegment> timelineEntryList,
            List<LogbookEntry> pendingPeriodEntriesForUi,
            List<PendingEntryUpdate> pendingEntries,
            bool isPreviewModeActive, 
            bool isEditModeEnabled, 
            bool shouldShowChangeLog, 
            DateTime summaryDayDate, 
            DateTime dayListStartDate,
            DateTime dayListEndDate,
            bool hasPendingEntries,
            List<LogbookSegment> timelineViolations,
            List<LogbookViolation> pendingPeriodViolationsForUi
            );

	    /// <summary>
	    /// It returns nothing, so any result reaches the caller through the passed item and lists
	    /// or through manager state.
	    /// </summary>
	    void GetDayViewScreenEntries
	        (
	        PeriodTimelinesListItem item,
	        List<LogbookSegment> timelineEntryList,
	        List<LogbookEntry> pendingPeriodEntriesForUi,
	        List<PendingEntryUpdate> pendingEntries,
	        bool isPreviewModeActive,
	        bool isEditModeEnabled,
	        bool shouldShowChangeLog,
	        DateTime summaryDayDateLocal,
	        bool hasPendingEntries,
	        Guid tempId,
            List<LogbookSegment> timelineViolations,
            List<LogbookViolation> pendingPeriodViolationsForUi
            );

	    /// <summary>
	    /// This is the short overload: it takes only the timeline item, the local summary day and
	    /// tempId, without the lists and mode flags.
	    /// </summary>
	    void GetDayViewScreenEntries
	        (
	            PeriodTimelinesListItem item,
	            DateTime summaryDayDateLocal,
	            Guid tempId
	        );

		IList<LogbookSegment> GetVersionHistoryForPendingEntry(LogbookEntry entry, IList<LogbookEntry> pendingEntries);

        /// <summary>
        /// This returns a new list of pending updates rather than nothing, so callers can use the
        /// returned list in place of the one they passed in.
        /// </summary>
        List<PendingEntryUpdate> CopyLogbookEntryNotesFromAutoEditedEntryToNewEntry(List<PendingEntryUpdate> pendingEntries, IEnumerable<LogbookEntry> newPeriodEntries, DateTime now);

        List<PendingEntryUpdate> ValidateAndUpdateEntriesForDriving(List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries, DateTime now, List<LogbookEntry> currentPeriodEntries);

        void UpdatePeriodEntriesWithAdditionalChanges(IEnumerable<PendingEntryUpdate> additionalUpdates, List<LogbookEntry> newPeriodEntries, List<PendingEntryUpdate> pendingEntries);
        
		/// <summary>
		/// The boolean tells this call whether pendingEntryUpdate is an update to an existing
		/// pending update. The returned list stands as the new set of pending updates.
		/// </summary>
		List<PendingEntryUpdate> HandlePendingUpdate(
			PendingEntryUpdate pendingEntryUpdate,
			List<PendingEntryUpdate> currentPendingEntryUpdates,
			bool isUpdateToExistingPendingUpdate);
        
	    /// <summary>
	    /// isViolation is optional and defaults to false.
	    /// </summary>
	    void UpdateLogbookEntryNotesForPendingEntryUpdate(
            PendingEntryUpdate pendingEntryUpdate,
            bool isViolation = false);
        
	    bool HasEntryBeenUpdated(PendingEntryUpdate pendingEntryUpdate);

		IList<LogbookSegment> GetVersionHistoryForEntry(LogbookEntry entry);

		Dictionary<string, List<LogbookNote>> GetPendingNotes(List<PendingEntryUpdate> pendingEntries);

		/// <summary>
		/// All parameters after the update are optional: now defaults to null, logbookEntryType to
		/// default(LogbookEntryType), the enum's zero value, and simpleClone to false.
		/// </summary>
		LogbookEntry CreateLogbookEntryFromPendingUpdate(
            PendingEntryUpdate pendingEntryUpdate,
            DateTime? now = null,
            LogbookEntryType logbookEntryType = default(LogbookEntryType),
			bool simpleClone = false);

        /// <summary>
        /// This returns nothing and takes a PendingEntriesValidationResult, the type that
        /// GetPendingNewPeriodEntries returns.
        /// </summary>
        void ValidateEntriesWithSameEventType(
            IEnumerable<PendingEntryUpdate> pendingEntries,
            IEnumerable<LogbookEntry> newPeriodEntries,
            PendingEntriesValidationResult pendingEntriesValidationResult);
        
	    /// <summary>
	    /// includeRemovedEntries defaults to true, so callers must pass false to exclude removed
	    /// entries.
	    /// </summary>
	    List<LogbookDayListViewItem> GetPendingDayViewItems(
			List<PendingEntryUpdate> pendingEntries,
			List<PendingViolationUpdate> pendingViolations,
		    DateTime dayListStartDate,
		    DateTime dayListEndDate,
			PeriodTimelinesListItem periodTimelinesListItem,
            bool includeRemovedEntries = true);

	    void MergePendingEntryUpdates(PendingEntryUpdate update, List<PendingEntryUpdate> pendingEntries, List<LogbookEntry> newPeriodEntries);

	    /// <summary>
	    /// notes defaults to null and has the same dictionary shape as PendingLogbookNotes.
	    /// </summary>
	    List<LogbookDayListViewItem> GetLogbookDayListViewItems(
            PeriodTimelinesListItem periodTimelinesListItem,
            IEnumerable<LogbookSegment> dayEntries,
            IList<LogbookEntry> timelineEntries,
	        Dictionary<string, List<LogbookNote>> notes = null);
	}
}
