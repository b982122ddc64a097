using System;
using System.Collections.Generic;
using MelreNex.Core.US.Enums;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// An entry added, edited or given notes by the driver, waiting to be validated and applied.
    /// </summary>
    public class PendingEntryUpdate
    {
        public string EntryId { get; set; }
        public RevisionType RevisionType { get; set; }
        public ManualEntryMode ManualEntryMode { get; set; }
        public LogbookEventType LogbookEventType { get; set; }
        public DateTime EntryDateTime { get; set; }
        public string Location { get; set; }
        public double? StartOdo { get; set; }
        public double? EndOdo { get; set; }
        public double? OriginalEndOdo { get; set; }
        public LogbookEntry OriginalEntry { get; set; }
        public List<LogbookNote> Notes { get; set; }
        public List<LogbookNote> NotesToAdd { get; set; }
        public List<LogbookNote> NotesToRemove { get; set; }
    }

    /// <summary>
    /// A violation changed by pending entry edits: New to add it, Remove to take it out.
    /// </summary>
    public class PendingViolationUpdate
    {
        public LogbookViolation Violation { get; set; }
        public RevisionType RevisionType { get; set; }
    }

    /// <summary>
    /// One reason why the pending edits can't be saved.
    /// </summary>
    public class ManualEntryError
    {
        public ManualEntryValidationErrorType ErrorType { get; set; }

        public string Message => ErrorType.Readable();
    }

    /// <summary>
    /// The errors found in the pending edits; none when they can be saved.
    /// </summary>
    public class ManualEntryValidationResult
    {
        public List<ManualEntryError> ValidationErrors { get; set; } = new List<ManualEntryError>();
    }

    /// <summary>
    /// Pending entries checked as the start of a new period: the period's entries with the
    /// pending edits applied, and the errors found.
    /// </summary>
    public class PendingEntriesValidationResult
    {
        public List<LogbookEntry> NewPeriodEntries { get; set; } = new List<LogbookEntry>();
        public List<ManualEntryError> ValidationErrors { get; set; } = new List<ManualEntryError>();
    }

    /// <summary>
    /// A day's entries after pending edits are applied.
    /// </summary>
    public class ManualEntryRefreshResult
    {
    }

    /// <summary>
    /// One row of a day's list of entries, and how it may be edited.
    /// </summary>
    public class LogbookDayListViewItem
    {
        public string ModelId { get; set; }
        public DateTime DayDateTimeLocal { get; set; }
        public bool IsEditModeActive { get; set; }
        public bool IsState { get; set; }
        public ManualEntryMode ManualEntryMode { get; set; }
    }

    /// <summary>
    /// The entries before and after an entry.
    /// </summary>
    public class LogbookEntryResult
    {
        public LogbookEntry Previous { get; set; }
        public LogbookEntry Next { get; set; }
    }

    /// <summary>
    /// A segment with the segments before and after it.
    /// </summary>
    public class LogbookEntryWrapperResult
    {
        public LogbookSegment Previous { get; set; }
        public LogbookSegment Current { get; set; }
        public LogbookSegment Next { get; set; }
    }

    /// <summary>
    /// Details given with a duty-status change, such as notes.
    /// </summary>
    public class LogbookEntryAdditionalDetails
    {
    }
}
