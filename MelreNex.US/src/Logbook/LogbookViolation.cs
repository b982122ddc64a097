/*
 * A violation row carries the same ordering, sync, revision and depot fields as a logbook entry,
 * plus an end time and a violation type. The Ignore markers keep IsPendingEntry and Notes out of
 * storage, and IsPendingEntry also out of JSON.
 */
using System;
using System.Collections.Generic;
using MelreNex.US.BaseModels;
using MelreNex.US.Repository.Attributes;
using Newtonsoft.Json;

namespace MelreNex.US.Logbook
{
    /// <summary>
    /// One stored violation of an hours-of-service rule, from EntryTimeStamp to EntryEndTimeStamp.
    /// </summary>
    public class LogbookViolation : BaseUuidModel, ILogbookViolation
    {
        public long? Driver { get; set; }

        /// <summary>
        /// Skipped by both storage and JSON, so it lives only in memory and is false on any
        /// violation that was read back.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public bool IsPendingEntry { get; set; }

        public string Period { get; set; }
        public int Order { get; set; }
        public long Sequence { get; set; }
        public string Device { get; set; }
        public DateTime EntryTimeStamp { get; set; }
        public DateTime? EntryEndTimeStamp { get; set; }
        public string Attributes { get; set; }
        /// <summary>
        /// Unlike LogbookEntry's Status, this one carries no Obsolete mark, so using it raises no
        /// warning.
        /// </summary>
        public LogbookStatus Status { get; set; }
        public SyncStatus SyncStatus { get; set; }
        public LogbookViolationDepotStatus DepotStatus { get; set; }
        public DateTime? TimeStamp { get; set; }
        public RevisionType RevisionType { get; set; }
        public string RevisionEditor { get; set; }
        public string OriginalEntry { get; set; }
        public DateTime? RevisionSupersededTimeStamp { get; set; }
        public LogbookViolationType LogbookViolationType { get; set; }

        /// <summary>
        /// Only Ignore is set here, so Notes stays out of storage but is still written to JSON.
        /// </summary>
        [Ignore]
        public List<LogbookNote> Notes { get; set; }
    }
}
