/*
 * Declares storage for certified-day snapshots. A snapshot is read by numeric id or by string
 * identifier, its activities by snapshot id, and each activity's notes by activity id.
 * PersistSnapshotRecord takes the snapshot with its event entry and the segments it covers.
 */
using System.Collections.Generic;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Models.Interfaces;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Managers.Interfaces
{
    /// <summary>
    /// Stores and reads certified-day snapshots with their activities and notes.
    /// </summary>
    public interface ILogbookSnapshotManager
    {
        LogbookSnapshotModel GetLogbookSnapshotEntry(int snapshotId);

        LogbookSnapshotModel GetLogbookSnapshotEntryByIdentifier(string snapshotIdentifier);

        IList<LogbookSnapshotActivityModel> GetAllLogbookSnapshotActivitiesBySnapshotId(int snapshotId);

        IList<LogbookSnapshotNoteModel> GetAllLogbookSnapshotNotesByActivityId(int activityId);

        LogbookSnapshotModel PersistSnapshotRecord(LogbookSnapshotModel snapshot, LogbookEntry snapshotEventEntry, List<LogbookSegment> data);

        void DeleteAllSnapshotData();
    }
}
