/*
 * Brings locally stored data up to the schema version this build expects (the constant 6) whenever
 * the version saved in AppSettings is lower. Migrate does the check on a background task and hands
 * off to internalMigrateData, which picks its steps from the stored version. Those steps copy old
 * inspection and logbook tables into string-keyed models, recompute sync status, move violation
 * entries into their own table, fill in driver ids from periods, and log the driver out.
 * Dictionaries from old integer ids to new string ids keep child rows linked to their parents. The
 * stored version is written only after every step has run, so if a step throws, a later call to
 * Migrate repeats the whole migration.
 */
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Repository;
using MelreNex.US.BaseModels;
using MelreNex.US.Database;
using MelreNex.US.Driver;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Settings;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace MelreNex.Core.US.Managers
{
    public class DataMigrationManager : IDataMigrationManager
    {
        /// <summary>
        /// Target schema version. Migration runs only when the stored version is below it, and
        /// internalMigrateData compares the stored version against the thresholds 2 and 5.
        /// </summary>
        private const int _databaseVersionNumber = 6;

        private readonly ILogger _logger;
        private readonly IDatabaseManager _databaseManager;

        public DataMigrationManager(ILogger logger, IDatabaseManager dbManager)
        {
            _logger = logger;
            _databaseManager = dbManager;
        }

        /// <summary>
        /// Set to true as soon as a migration starts, before any work runs. It stays true even if
        /// that work throws, and stays false when the versions already match.
        /// </summary>
        public bool HasMigrationExecuted { get; private set; }

        public int DatabaseVersionNumber
        {
            get { return _databaseVersionNumber; }
        }

        /// <summary>
        /// The async lambda is awaited through Task.Run, so callers wait for the whole migration,
        /// including the logout, to finish. For example, a stored version of 6 logs and returns at
        /// once, while a stored version of 3 runs the full migration.
        /// </summary>
        public async Task Migrate()
        {
            await Task.Run(async () =>
            {
                var lastVersion = AppSettings.DatabaseVersionNumber;
                // A stored version equal to or above the target skips all work. This includes a
                // stored value greater than 6.
                var ignoreDbMigration = _databaseVersionNumber <= lastVersion;
                if (ignoreDbMigration)
                {
                    LogInfo(string.Format("No need to migrate data: newVersion={0}, lastVersion={1}", _databaseVersionNumber, lastVersion));

                    return;
                }

                // Set before the migration so the flag reflects that a migration was attempted,
                // even if it later fails.
                HasMigrationExecuted = true;
                LogInfo("Migrating data");

                var sw = new Stopwatch();
                sw.Start();

                await internalMigrateData();

                sw.Stop();

                var elapsed = sw.Elapsed;
                LogInfo(string.Format("Migrated data, time cost: {0}", elapsed));
            });
        }

        /// <summary>
        /// Every check reads the old stored version, because the new value is saved only at the
        /// end. Stored 0 or 1 runs: inspection copy, full version-two conversion, violation move,
        /// driver fill, logout. Stored 2 to 5 runs: inspection copy, status remap, violation move,
        /// driver fill, logout.
        /// </summary>
        private async Task internalMigrateData()
        {
            if (AppSettings.DatabaseVersionNumber >= 2)
            {
                // From version 2 on, the logbook data is already in the new LogbookPeriod and
                // LogbookEntry tables, so only SyncStatus is recomputed from Status.
                UpgradeInspectionDbTables();

                UpgradeDbMapLogbookStatusToSyncStatus();
            }
            else
            {
                UpgradeInspectionDbTables();

                // Versions below 2 still hold logbook data in the old model tables, so those
                // tables are converted into the new ones.
                UpgradeDbToVersionTwo();
            }

            // Migrate only gets here when the stored version is below 6, so this block runs on
            // every migration that reaches this point. It depends on the logbook tables filled by
            // the steps above.
            if (AppSettings.DatabaseVersionNumber <= 5)
            {
                MigrateLogbookViolationDataFromEntryToViolationTable();

                PopulateDriverIdToEntryAndViolationTable();
                // The driver manager is resolved from the MvvmCross container at call time. The
                // logout is awaited, so Migrate does not complete until it finishes.
                await Mvx.Resolve<IDriverManager>().LogoutAsync(true);
            }

            // Saved last so that a throw in any earlier step leaves the old version in place.
            AppSettings.DatabaseVersionNumber = _databaseVersionNumber;
        }

        /// <summary>
        /// Copies old InspectionDetailsModel and InspectionItemModel rows into the UUID-keyed
        /// InspectionDetails and InspectionItem tables. It runs only when the old table exists and
        /// the new one is empty, so a repeat run after a successful copy adds nothing. For example,
        /// old detail ID 7 with DepotId 1234 becomes Id "1234", and an item pointing at 7 then
        /// points at "1234".
        /// </summary>
        private void UpgradeInspectionDbTables()
        {
            var inspectionCount = this._databaseManager.CountItemsInTable<InspectionDetails>();
            var tableInspectionExist = this._databaseManager.TableExists<InspectionDetailsModel>();
            if (tableInspectionExist && inspectionCount == 0)
            {
                IList<InspectionDetails> inspectionList = new List<InspectionDetails>();
                IList<InspectionItem> inspectionItems = new List<InspectionItem>();

                var inspectionDetailsList = this._databaseManager.GetAllItems<InspectionDetailsModel>();
                var inspectionMapIds = new Dictionary<long, string>();
                foreach (var insp in inspectionDetailsList)
                {
                    var inspectionDetail = new InspectionDetails();
                    if (insp.DepotId.HasValue)
                    {
                        // A depot id, when present, becomes the new string key. Otherwise a fresh
                        // GUID is used, so rows that never reached the depot still get a unique
                        // key.
                        inspectionDetail.Id = insp.DepotId.Value.ToString();
                    }
                    else
                    {
                        inspectionDetail.Id = Guid.NewGuid().ToString();
                    }

                    inspectionDetail.Version = insp.Version;
                    inspectionDetail.DriverId = insp.DriverId;
                    inspectionDetail.RegistrationPlate = insp.RegistrationPlate;
                    inspectionDetail.RegistrationIssuingAuthority = insp.RegistrationIssuingAuthority;
                    inspectionDetail.Category = insp.Category;
                    inspectionDetail.OverallResult = insp.OverallResult;
                    inspectionDetail.CreatedTimeStamp = insp.CreatedTimeStamp;
                    inspectionDetail.Status = insp.Status;
                    inspectionDetail.AttemptsAtUpdatingServer = insp.AttemptsAtUpdatingServer;

                    inspectionList.Add(inspectionDetail);
                    // Records which new Id each old integer ID became, so items can be relinked
                    // below. Dictionary.Add throws if the same old ID appears twice.
                    inspectionMapIds.Add(insp.ID, inspectionDetail.Id);
                }

                var inspectionItemList = this._databaseManager.GetAllItems<InspectionItemModel>();
                foreach (var item in inspectionItemList)
                {
                    var insItem = new InspectionItem();
                    // Items always get a new GUID. Their old ID is not kept, because nothing else
                    // references items.
                    insItem.Id = Guid.NewGuid().ToString();

                    string inspectionDetailsId;
                    // An item whose parent was not in the old details table keeps its old parent
                    // number as text. For example, 9 becomes "9".
                    if (!inspectionMapIds.TryGetValue(item.InspectionDetailsId, out inspectionDetailsId))
                    {
                        inspectionDetailsId = item.InspectionDetailsId.ToString();
                    }
                    insItem.InspectionDetailsId = inspectionDetailsId;
                    insItem.Identifier = item.Identifier;
                    insItem.Category = item.Category;
                    insItem.Title = item.Title;
                    insItem.Description = item.Description;
                    insItem.InspectionResult = item.InspectionResult;
                    insItem.Notes = item.Notes;
                    insItem.GroupLabel = item.GroupLabel;

                    inspectionItems.Add(insItem);
                }

                // Details and items go to SaveMigratedItems together in one call, details first.
                var databaseItemsArray = new IEnumerable<BaseUuidModel>[] { inspectionList, inspectionItems };
                _databaseManager.SaveMigratedItems(databaseItemsArray);
            }
        }

        /// <summary>
        /// Recomputes SyncStatus from Status for every period and entry already in the new tables.
        /// All rows are loaded, changed in memory, and saved back, one SaveItems call per table.
        /// </summary>
        private void UpgradeDbMapLogbookStatusToSyncStatus()
        {
            #region Period

            var logbookPeriodList = _databaseManager.GetAllItems<LogbookPeriod>();

            var logbookPeriodSyncList = new List<LogbookPeriod>();

            foreach (var logbook in logbookPeriodList)
            {
                logbook.SyncStatus = MapLogbookStatusToSyncStatus(logbook.Status);
                logbookPeriodSyncList.Add(logbook);
            }

            this._databaseManager.SaveItems(logbookPeriodSyncList);

            #endregion 

            #region Logbook Entry

            var logbookEntryList = _databaseManager.GetAllItems<LogbookEntry>();

            var logbookEntrySyncList = new List<LogbookEntry>();

            foreach (var logbook in logbookEntryList)
            {
                logbook.SyncStatus = MapLogbookStatusToSyncStatus(logbook.Status);
                logbookEntrySyncList.Add(logbook);
            }

            _databaseManager.SaveItems(logbookEntrySyncList);

            #endregion
        }

        /// <summary>
        /// Converts old integer-keyed period, entry and note rows into the new models in three
        /// passes. The order matters because entries look up period ids and notes look up entry ids
        /// from the maps built by the earlier passes. Nothing happens when the old period table is
        /// missing.
        /// </summary>
        private void UpgradeDbToVersionTwo()
        {
            var tableExist = this._databaseManager.TableExists<LogbookPeriodModel>();
            if (tableExist)
            {
                IList<LogbookPeriod> logbookPeriods = new List<LogbookPeriod>();
                IList<LogbookEntry> logbookLogbookEntries = new List<LogbookEntry>();
                IList<LogbookNote> logbookNotes = new List<LogbookNote>();

                #region 1. Update Logbook Period

                var logbookPeriodList = this._databaseManager.GetAllItems<LogbookPeriodModel>();
                var logbookPeriodMapIds = new Dictionary<long, string>();
                foreach(var logbook in logbookPeriodList)
                {
                    var logbookPeriod = new LogbookPeriod();
                    if (logbook.DepotId.HasValue)
                    {
                        logbookPeriod.Id = logbook.DepotId.Value.ToString();
                    }
                    else
                    {
                        logbookPeriod.Id = Guid.NewGuid().ToString();
                    }

                    logbookPeriod.Driver = logbook.DriverId;
                    logbookPeriod.PeriodSnapshot = logbook.PeriodSnapshotIdentifier;
                    // A missing StartDate becomes DateTime's default value before the UTC
                    // conversion. EndDate and FirstStartWork stay null when absent.
                    logbookPeriod.StartDate = logbook.StartDate.GetValueOrDefault().ToUniversalTime();
                    if (logbook.EndDate != null)
                    {
                        logbookPeriod.EndDate = logbook.EndDate.Value.ToUniversalTime();
                    }

                    logbookPeriod.SyncStatus = MapLogbookStatusToSyncStatus(logbook.Status);
                    logbookPeriod.CreatedTimeStamp = logbook.CreatedTimeStamp.GetValueOrDefault().ToUniversalTime();
                    logbookPeriod.ModifiedTimeStamp = logbook.LastModifiedDate.GetValueOrDefault().ToUniversalTime();

                    if (logbook.FirstStartWork.HasValue)
                    {
                        logbookPeriod.FirstStartWork = logbook.FirstStartWork.GetValueOrDefault().ToUniversalTime();
                    }
                    else
                    {
                        logbookPeriod.FirstStartWork = null;
                    }

                    logbookPeriod.TotaWorkTime = logbook.TotaWorkTime;
                    logbookPeriod.TotaBreakTime = logbook.TotaBreakTime;
                    logbookPeriod.NumberOfViolations = logbook.NumberOfViolations;
                    logbookPeriod.Device = logbook.DeviceId;
                    logbookPeriod.EntryCount = logbook.EntryCount;

                    logbookPeriods.Add(logbookPeriod);
                    // Maps old period ID to new period Id for the entry pass. Add throws on a
                    // repeated old ID.
                    logbookPeriodMapIds.Add(logbook.ID, logbookPeriod.Id);
                }

                #endregion

                #region 2. Update Log Entry (aka logbook)

                var logbookList = this._databaseManager.GetAllItems<LogbookModel>();
                var logbookEntryMapIds = new Dictionary<long, string>();
                foreach (var db in logbookList)
                {
                    var logbookEntry = new LogbookEntry();
                    if (db.DepotId.HasValue)
                    {
                        logbookEntry.Id = db.DepotId.Value.ToString();
                    }
                    else
                    {
                        logbookEntry.Id = Guid.NewGuid().ToString();
                    }

                    string periodId;
                    // When the period was not found in the map, DepotPeriodId is used instead. If
                    // that is also null, the period becomes "0".
                    if (!logbookPeriodMapIds.TryGetValue(db.PeriodId, out periodId))
                    {
                        periodId = db.DepotPeriodId.GetValueOrDefault().ToString();
                    }
                    logbookEntry.Period = periodId;

                    logbookEntry.Device = db.DeviceId;
                    logbookEntry.VehicleRego = db.VehicleRego;
                    logbookEntry.Order = db.OrderHint;
                    logbookEntry.SyncStatus = MapLogbookStatusToSyncStatus(db.Status);
                    logbookEntry.EventType = db.EventType;
                    logbookEntry.EntryType = db.EntryType;
                    logbookEntry.EntryTimeStamp = db.StartTime.GetValueOrDefault().ToUniversalTime();
                    // Prefers the single odometer reading and falls back to the start reading when
                    // it is null.
                    logbookEntry.Odo = db.OdoReading.HasValue ? db.OdoReading : db.OdoReadingStart;
                    logbookEntry.Latitude = db.StartLatitude;
                    logbookEntry.Longitude = db.StartLongitude;
                    // Uses the modified time when it is set, and otherwise the created time, both
                    // converted to UTC.
                    logbookEntry.TimeStamp = (db.ModifiedTimeStamp == null
                                                ? db.CreatedTimeStamp.GetValueOrDefault().ToUniversalTime()
                                                : db.ModifiedTimeStamp.GetValueOrDefault().ToUniversalTime());
                    logbookEntry.DepotStatus = db.DepotStatus;
                    logbookEntry.Attributes = db.Attributes;
                    logbookEntry.Address = db.LocationText;
                    logbookEntry.ManualAddress = db.ManualLocationText;
                    logbookEntry.DriverSignature = db.DriverSignatureContent;

                    logbookLogbookEntries.Add(logbookEntry);
                    logbookEntryMapIds.Add(db.ID, logbookEntry.Id);
                }

                #endregion

                #region 3. Update Log Notes

                var logbookNoteList = this._databaseManager.GetAllItems<LogbookNoteModel>();
                foreach (var db in logbookNoteList)
                {
                    var logbookNote = new LogbookNote();
                    // Notes keep their integer ID, because they are saved through the
                    // auto-increment group below, not as UUID models.
                    logbookNote.ID = db.ID;
                    string logId;
                    // Relinks a note to its entry's new Id. A note whose entry was not converted
                    // keeps the old number as text.
                    if (!logbookEntryMapIds.TryGetValue(db.LogId, out logId))
                    {
                        logId = db.LogId.ToString();
                    }
                    logbookNote.LogId = logId;
                    logbookNote.CreatedTimeStamp = db.CreatedTimeStamp;
                    logbookNote.Note = db.Note;
                    logbookNote.NoteType = db.NoteType;
                    logbookNote.Longitude = db.Longitude;
                    logbookNote.Latitude = db.Latitude;

                    logbookNotes.Add(logbookNote);
                }

                #endregion

                var databaseItemsArray = new IEnumerable<BaseUuidModel>[] { logbookPeriods, logbookLogbookEntries };
                // Periods and entries are UUID-keyed, while notes are auto-increment, so
                // SaveMigratedItems receives them as two separate groups.
                var autoDatabaseItemsArray = new IEnumerable<BaseAutoIncrementModel>[] { logbookNotes };
                _databaseManager.SaveMigratedItems(databaseItemsArray, autoDatabaseItemsArray);
            }
        }

        /// <summary>
        /// NotStarted, Pending and InProgress map to Pending. Verified maps to Complete.
        /// AwaitingSync and ReadyForDriverSign map to Partial. Any other value falls back to
        /// Pending.
        /// </summary>
        private SyncStatus MapLogbookStatusToSyncStatus(LogbookStatus status)
        {
            switch (status)
            {
                case LogbookStatus.NotStarted:
                case LogbookStatus.Pending:
                case LogbookStatus.InProgress:
                    return SyncStatus.Pending;
                case LogbookStatus.Verified:
                    return SyncStatus.Complete;
                case LogbookStatus.AwaitingSync:
                case LogbookStatus.ReadyForDriverSign:
                    return SyncStatus.Partial;

                default:
                    return SyncStatus.Pending;
            }
        }

        /// <summary>
        /// Moves every entry whose EventType is Violation into the LogbookViolation table under the
        /// same Id. The saves and deletes are wrapped in one InTransaction and run through
        /// RunTransaction. Conversion happens before the transaction, so a conversion error stops
        /// the step before anything is written.
        /// </summary>
        private void MigrateLogbookViolationDataFromEntryToViolationTable()
        {
            List<LogbookEntry> violationEntries = _databaseManager.GetAllItems<LogbookEntry>()
                .Where(i => i.EventType == LogbookEventType.Violation)
                .ToList();

            List<LogbookViolation> violations = violationEntries.Select(entry => ConvertLogbookEntryToLogbookViolation(entry))
                .ToList();

            InTransaction saveLogbookViolationTransaction = new InTransaction(() =>
            {
                foreach(LogbookViolation violation in violations)
                {
                    this._databaseManager.SaveItem(violation);
                }

                foreach(LogbookEntry entry in violationEntries)
                {
                    this._databaseManager.DeleteItem<LogbookEntry>(entry.Id);
                }
            });

            this._databaseManager.RunTransaction(saveLogbookViolationTransaction);
        }

        private static LogbookViolation ConvertLogbookEntryToLogbookViolation(LogbookEntry violationEntry)
        {
            LogbookViolation violation = new LogbookViolation();
            // The violation kind is read from the entry's VIOLATION_TYPE attribute and converted
            // with FromDepotType.
            string violationType = violationEntry.GetAttributeValue("VIOLATION_TYPE");
            violation.LogbookViolationType = violationType.FromDepotType();
            // An entry has only one timestamp, so the end timestamp is set to the same value as
            // the start.
            violation.EntryEndTimeStamp = violationEntry.EntryTimeStamp;
            violation.Id = violationEntry.Id;
            violation.EntryTimeStamp = violationEntry.EntryTimeStamp;
            violation.Device = violationEntry.Device;
            // Only a Pending depot status stays Pending. Every other entry status becomes Sent.
            violation.DepotStatus = violationEntry.DepotStatus == LogbookEntryDepotStatus.Pending ?
                LogbookViolationDepotStatus.Pending : LogbookViolationDepotStatus.Sent;
            violation.IsPendingEntry = violationEntry.IsPendingEntry;
            violation.Order = violationEntry.Order;
            violation.OriginalEntry = violationEntry.OriginalEntry;
            violation.Period = violationEntry.Period;
            violation.RevisionEditor = violationEntry.RevisionEditor;
            violation.RevisionSupersededTimeStamp = violationEntry.RevisionSupersededTimeStamp;
            violation.RevisionType = violationEntry.RevisionType;
            violation.TimeStamp = violationEntry.TimeStamp;
            violation.Sequence = violationEntry.Sequence;
            violation.Status = violationEntry.Status;
            violation.SyncStatus = violationEntry.SyncStatus;
            violation.Notes = violationEntry.Notes;
            violation.Driver = violationEntry.Driver;

            return violation;
        }

        /// <summary>
        /// Fills the missing Driver on entries and violations from their period's driver. Periods
        /// without a driver are left out of the map. ToDictionary throws if two periods share an
        /// Id. This runs after the violation move, so moved violations are covered too.
        /// </summary>
        private void PopulateDriverIdToEntryAndViolationTable()
        {
            LogInfo("Populating Driver Id");

            var sw = Stopwatch.StartNew();

            var periodIdToDriverId = _databaseManager.GetAllItems<LogbookPeriod>()
                .Where(p => p.Driver.HasValue)
                .ToDictionary(p => p.Id, p => p.Driver.Value);

            DoPopulateDriverIdToLogbookEntry(periodIdToDriverId);
            DoPopulateDriverIdToLogbookViolation(periodIdToDriverId);

            sw.Stop();
            LogInfo("Populated Driver ID: " + sw.Elapsed);
        }

        /// <summary>
        /// Only entries with no Driver are touched. For example, an entry in period "1234", whose
        /// driver is 55, gets Driver 55 and is saved individually. An entry whose period is not in
        /// the map is logged as an orphan and left unchanged.
        /// </summary>
        private void DoPopulateDriverIdToLogbookEntry(IDictionary<string, long> periodIdToDriverId)
        {
            var applicableLogbook = _databaseManager.GetAllItems<LogbookEntry>()
                .Where(i => !i.Driver.HasValue).ToList();

            long driverId = 0;
            foreach (var log in applicableLogbook)
            {
                if (periodIdToDriverId.TryGetValue(log.Period, out driverId))
                {
                    log.Driver = driverId;

                    _databaseManager.SaveItem(log);
                }
                else
                {
                    LogInfo(string.Format("Orphan LogbookEntry: id={0}, periodId={1}", log.Id, log.Period));
                }
            }
        }

        /// <summary>
        /// Works like the entry pass, for violations with no Driver. Orphans are logged by Id and
        /// period and left without a driver.
        /// </summary>
        private void DoPopulateDriverIdToLogbookViolation(IDictionary<string, long> periodIdToDriverId)
        {
            var applicableLogbookViolations = _databaseManager.GetAllItems<LogbookViolation>()
                .Where(i => !i.Driver.HasValue).ToList();

            long driverId = 0;
            foreach (var violation in applicableLogbookViolations)
            {
                if (periodIdToDriverId.TryGetValue(violation.Period, out driverId))
                {
                    violation.Driver = driverId;

                    _databaseManager.SaveItem(violation);
                }
                else
                {
                    LogInfo(string.Format("Orphan LogbookViolation: id={0}, periodId={1}", violation.Id, violation.Period));
                }
            }
        }

        /// <summary>
        /// All progress and orphan messages from this class go through here at Info level.
        /// </summary>
        private void LogInfo(string message)
        {
            this._logger.LogMessage(message, LogLevel.Info);
        }
    }
}
