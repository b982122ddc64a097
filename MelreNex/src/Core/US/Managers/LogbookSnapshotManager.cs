/*
 * Stores certified logbook snapshots and reads them back through the driver database. A snapshot
 * has three levels of rows: the snapshot itself, one activity row per logbook segment, and note
 * rows under each activity. PersistSnapshotRecord writes all three levels inside one delegate run
 * by RunTransaction. The getters fetch by ID or by identifier and copy the lists they return.
 * DeleteAllSnapshotData clears all three tables.
 */
using System.Collections.Generic;

using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Models.Interfaces;
using MelreNex.Core.US.Repository;
using MelreNex.Core.US.Utils;
using MelreNex.Core.US.Utils.Converters;
using MelreNex.US.Logbook;
using MelreNex.US.Time;

using MvvmCross.Platform;

namespace MelreNex.Core.US.Managers
{
    public class LogbookSnapshotManager : ILogbookSnapshotManager
    {
        public const string ATTR_SNAPSHOT_TYPE = "Certified";

        public const string ATTR_KEY_EMAIL_ADDRESS = "EMAIL";
        public const string ATTR_KEY_DRIVER_ID = "DRIVER_ID";
        public const string ATTR_KEY_SNAPSHOT_ID = "SNAPSHOT_ID";
        public const string ATTR_KEY_SNAPSHOT_TYPE = "SNAPSHOT_TYPE";

        /// <summary>
        /// One static helper instance, shared by all managers, reads attributes and computes time
        /// differences.
        /// </summary>
        private static readonly CommonFunctions Cf = new CommonFunctions();

        public LogbookSnapshotModel GetLogbookSnapshotEntry(int snapshotId)
        {
            return GARROTODriverDatabase.GetItem<LogbookSnapshotModel>(snapshotId);
        }

        public LogbookSnapshotModel GetLogbookSnapshotEntryByIdentifier(string snapshotIdentifier)
        {
            return GARROTODriverDatabase.GetSnapshotByIdentifier(snapshotIdentifier);
        }

        public IList<LogbookSnapshotActivityModel> GetAllLogbookSnapshotActivitiesBySnapshotId(int snapshotId)
        {
            // The rows are copied into a new List, so callers get an IList they can change without
            // touching the database result.
            return new List<LogbookSnapshotActivityModel>(GARROTODriverDatabase.GetAllSnapshotActivitiesBySnapshotId(snapshotId));
        }

        public IList<LogbookSnapshotNoteModel> GetAllLogbookSnapshotNotesByActivityId(int activityId)
        {
            return new List<LogbookSnapshotNoteModel>(GARROTODriverDatabase.GetAllSnapshotNotesByActivityId(activityId));
        }

        /// <summary>
        /// Saves the snapshot and its event entry, then builds and saves one activity row per
        /// segment in data, with that segment's notes under it. It returns the same snapshot object
        /// that was passed in.
        /// </summary>
        public LogbookSnapshotModel PersistSnapshotRecord(LogbookSnapshotModel snapshot, LogbookEntry snapshotEventEntry, List<LogbookSegment> data)
        {
            var timeManager = Mvx.Resolve<ITimeManager>();

            var entries = new List<LogbookEntry>();
            foreach (var item in data)
            {
                entries.Add(LogbookEntryConverter.ConvertBack(item, timeManager));
            }

            var transactionObject = new InTransaction(() =>
            {
                // The snapshot is saved before its ID is read for each activity row, so this order
                // must stay.
                GARROTODriverDatabase.SaveItem(snapshot);

                GARROTODriverDatabase.SaveItem(snapshotEventEntry);

                LogbookEntry activity = null;
                LogbookSnapshotActivityModel snapshotActivity = null;
                LogbookSnapshotNoteModel snapshotNote = null;

                foreach (var logbookSegment in data)
                {
                    activity = LogbookEntryConverter.ConvertBack(logbookSegment, timeManager);

                    snapshotActivity = new LogbookSnapshotActivityModel();
                    snapshotActivity.SnapshotId = snapshot.ID;
                    snapshotActivity.EventType = activity.EventType.ToString();

                    // Only violation events get a sub type, taken from the VIOLATION_TYPE
                    // attribute; other event types leave EventSubType unset.
                    if(LogbookEventType.Violation.Equals(activity.EventType))
                    {
                        snapshotActivity.EventSubType = Cf.GetAttributeValue(activity.Attributes, "VIOLATION_TYPE");
                    }

                    snapshotActivity.EntryType = activity.EntryType.ToString();
                    snapshotActivity.StartTime = activity.EntryTimeStamp;
                    snapshotActivity.ReadableLocation = activity.Address;
                    snapshotActivity.ReadableLocationExtra = activity.ManualAddress;
                    snapshotActivity.OrderHint = activity.Order;
                    snapshotActivity.OdometerReading = activity.Odo;
                    snapshotActivity.VehicleReg = activity.VehicleRego;
                    snapshotActivity.Longitude = activity.Longitude;
                    snapshotActivity.Latitude = activity.Latitude;
                    // The activity ends where its segment ends, in UTC like its start.
                    snapshotActivity.EndTime = timeManager.ToUniversalTime(logbookSegment.EndTime ?? logbookSegment.StartTime);

                    // The difference comes in seconds, at minute precision.
                    snapshotActivity.DurationMinutes = (int)Cf.GetTimeDifferenceInSecondsMinutesPrecision(snapshotActivity.StartTime.GetValueOrDefault(), snapshotActivity.EndTime.GetValueOrDefault()) / 60;
                    // Only work events count toward work minutes: a 90-minute work activity stores
                    // 90 here, and any other event type stores 0.
                    snapshotActivity.WorkDurationMinutes = activity.EventType.IsWork() ? snapshotActivity.DurationMinutes : 0;

                    GARROTODriverDatabase.SaveItem(snapshotActivity);

                    foreach (var note in logbookSegment.AssociatedNotes)
                    {
                        snapshotNote = new LogbookSnapshotNoteModel();
                        // The activity is saved before the note rows, because each note points to
                        // the activity's ID.
                        snapshotNote.SnapshotActivityId = snapshotActivity.ID;
                        snapshotNote.Note = note.Note;
                        snapshotNote.CreatedTimeStamp = note.CreatedTimeStamp;

                        GARROTODriverDatabase.SaveItem(snapshotNote);
                    }
                }
            });

            GARROTODriverDatabase.RunTransaction(transactionObject);

            return snapshot;
        }

        /// <summary>
        /// Clears all three snapshot tables one after another, starting with snapshots and ending
        /// with notes, each by its own call and outside RunTransaction.
        /// </summary>
        public void DeleteAllSnapshotData()
        {
            GARROTODriverDatabase.DeleteAllRows<LogbookSnapshotModel>();
            GARROTODriverDatabase.DeleteAllRows<LogbookSnapshotActivityModel>();
            GARROTODriverDatabase.DeleteAllRows<LogbookSnapshotNoteModel>();
        }        
    }
}
