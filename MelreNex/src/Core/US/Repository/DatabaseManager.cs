/*
 * Stores the app's models in one SQLite database through sqlite-net, building the SQL by hand from
 * a reflection map of each model type. Almost every public method ends in Select, Save or Delete.
 * Each of these looks up a cached TableMap, checks sqlite_master for the table and runs under a
 * lock on the shared connection. Tables are created only when the first row of a type is saved, so
 * reads and deletes on a type never saved return empty results or 0. Multi-row writes and
 * cascading deletes run in one sqlite-net transaction.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MelreNex.Core.US.Interpreter;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.US.BaseModels;
using MelreNex.US.Driver;
using MelreNex.US.Logbook;
using MelreNex.US.Repository.Attributes;
using MelreNex.US.Rulesets;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using MvvmCross.Platform;
using Newtonsoft.Json;
using SQLiteConnection = SQLite.SQLiteConnection;

namespace MelreNex.Core.US.Repository
{
    /// <summary>
    /// The app's database: one SQLite file in the app's data folder. Each stored model has a table
    /// named after its class, made on the first save; its columns, key, auto-increment and uuid
    /// follow the model's own repository attributes (MelreNex.US.Repository.Attributes).
    /// </summary>
    public class DatabaseManager : IDatabaseManager
    {
        public const string DatabaseFileName = "melrenex.db3";

        /// <summary>
        /// Shared by all instances and filled lazily, so each model type is reflected over once per
        /// process; a type whose map construction throws is not cached and fails again on every
        /// use.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, TableMap> Maps = new ConcurrentDictionary<Type, TableMap>();

        /// <summary>
        /// Also the lock object for every database call this class makes.
        /// </summary>
        private readonly SQLiteConnection _connection;

        /// <summary>
        /// Takes the folder from the AppContext entry MelreNex.DataFolder, and falls back to a
        /// folder named appdata relative to the current directory when the entry is absent or not a
        /// string.
        /// </summary>
        public DatabaseManager()
            : this(Path.Combine(AppContext.GetData("MelreNex.DataFolder") as string ?? "appdata", DatabaseFileName))
        {
        }

        public DatabaseManager(string databasePath)
        {
            // GetFullPath lets a bare file name resolve against the current directory, so
            // GetDirectoryName yields a real folder instead of an empty string; the folder must
            // exist before SQLite can create the file.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(databasePath)));
            _connection = new SQLiteConnection(databasePath);
        }

        #region Generic storage

        public T GetItem<T>(string id) where T : BaseUuidModel, new()
        {
            return Select<T>("\"Id\" = ?", id).FirstOrDefault();
        }

        public T GetItem<T>(int id) where T : BaseAutoIncrementModel, new()
        {
            return Select<T>("\"ID\" = ?", id).FirstOrDefault();
        }

        public IEnumerable<T> GetAllItems<T>() where T : IBaseModel, new()
        {
            return Select<T>(null);
        }

        public T GetFirstAutoIncrementModel<T>() where T : IBaseAutoIncrementModel, new()
        {
            // The 1 = 1 gives Select's appended where clause a condition, so the SQL reads select
            // * from "T" where 1 = 1 order by "ID" limit 1 and returns the row with the lowest ID.
            return Select<T>("1 = 1 order by \"ID\" limit 1").FirstOrDefault();
        }

        public int CountItemsInTable<T>() where T : IBaseModel
        {
            var map = MapOf(typeof(T));
            // Gives 0 instead of a SQL error when nothing of this type has ever been saved.
            return Locked(() => Exists(map.Name) ? _connection.ExecuteScalar<int>("select count(*) from " + Quote(map.Name)) : 0);
        }

        public bool TableExists<T>() where T : IBaseModel, new()
        {
            return Locked(() => Exists(MapOf(typeof(T)).Name));
        }

        public int SaveItem(IBaseAutoIncrementModel item)
        {
            Save(item);
            // By this point Save has filled in a new auto-increment key, so the caller gets the
            // row's real ID.
            return item.ID;
        }

        public string SaveItem(IBaseUuidModel item)
        {
            Save(item);
            return item.Id;
        }

        public void SaveItem(IBaseModel item)
        {
            Save(item);
        }

        public void SaveItems(IEnumerable<BaseUuidModel> items)
        {
            // One transaction covers the whole batch: if any Save throws, sqlite-net rolls the
            // batch back and rethrows. Each Save re-enters the lock on the same thread.
            Locked(() => _connection.RunInTransaction(() =>
            {
                foreach (var item in items)
                {
                    Save(item);
                }
            }));
        }

        public void SaveMigratedItems(IEnumerable<BaseUuidModel>[] uuidItems, IEnumerable<BaseAutoIncrementModel>[] autoIncrementItems = null)
        {
            Locked(() => _connection.RunInTransaction(() =>
            {
                // Uuid groups are saved before auto-increment groups, and the Cast lets both
                // sequences concatenate as IBaseModel. A null autoIncrementItems counts as no
                // groups.
                foreach (var item in uuidItems.SelectMany(i => i).Cast<IBaseModel>()
                    .Concat((autoIncrementItems ?? new IEnumerable<BaseAutoIncrementModel>[0]).SelectMany(i => i)))
                {
                    Save(item);
                }
            }));
        }

        public int DeleteItem<T>(int id) where T : IBaseModel
        {
            return Delete(typeof(T), "\"ID\" = ?", id);
        }

        public int DeleteItem<T>(string id) where T : IBaseModel
        {
            return Delete(typeof(T), "\"Id\" = ?", id);
        }

        public void DeleteAllRows<T>() where T : IBaseModel
        {
            // Delete always appends a where clause, so 1 = 1 stands for all rows; the table itself
            // stays.
            Delete(typeof(T), "1 = 1");
        }

        public Task ClearAllTablesAsync()
        {
            return Task.Run(() => Locked(() => _connection.RunInTransaction(() =>
            {
                // Internal tables such as sqlite_sequence are skipped, so auto-increment counters
                // survive and new IDs continue after the cleared ones.
                var tables = _connection.QueryScalars<string>("select name from sqlite_master where type = 'table' and name not like 'sqlite_%'");
                foreach (var table in tables)
                {
                    // Rows are deleted but tables are kept, so later reads find empty tables
                    // rather than missing ones.
                    _connection.Execute("delete from " + Quote(table));
                }
            })));
        }

        public void UpdateItemsSyncStatus<T>(List<string> ids, SyncStatus syncStatus, DateTime? modifiedTimeStamp = default(DateTime?))
        {
            var map = MapOf(typeof(T));
            // Takes whichever of the two stamp columns comes first among the mapped properties; if
            // the type has neither, the stamp argument is ignored.
            var stampColumn = map.Columns.Select(c => c.Name).FirstOrDefault(n => n == "ModifiedTimeStamp" || n == "TimeStamp");
            var set = modifiedTimeStamp.HasValue && stampColumn != null ? ", " + Quote(stampColumn) + " = ?" : string.Empty;
            Locked(() => _connection.RunInTransaction(() =>
            {
                // A missing table makes the loop a no-op instead of an update error.
                foreach (var id in Exists(map.Name) ? ids : new List<string>())
                {
                    // Argument order must follow the placeholders. With a stamp the SQL is set
                    // "SyncStatus" = ?, "ModifiedTimeStamp" = ? where "Id" = ?, so the args are
                    // status, stamp, id.
                    var args = modifiedTimeStamp.HasValue && stampColumn != null
                        ? new object[] { syncStatus, modifiedTimeStamp.Value, id }
                        : new object[] { syncStatus, id };
                    _connection.Execute("update " + Quote(map.Name) + " set \"SyncStatus\" = ?" + set + " where \"Id\" = ?", args);
                }
            }));
        }

        #endregion

        #region Transactions

        public bool StartTransaction()
        {
            // Returns false instead of throwing when sqlite-net rejects the call; the lock is held
            // only during the call itself, not for the transaction it opens.
            return Try(() => _connection.BeginTransaction());
        }

        public bool CommitTransaction()
        {
            return Try(() => _connection.Commit());
        }

        public bool RollbackTransaction()
        {
            return Try(() => _connection.Rollback());
        }

        public void RunTransaction(InTransaction trans)
        {
            // Unlike StartTransaction, this holds the lock for the whole of the work, and an
            // exception rolls the work back and propagates.
            Locked(() => _connection.RunInTransaction(trans.Work));
        }

        #endregion

        #region Logbook entries

        public LogbookEntry SaveLogbookEntry(LogbookEntry entry)
        {
            Save(entry);
            return entry;
        }

        public IEnumerable<LogbookEntry> GetItemHistory(string id)
        {
            // Returns the entry itself plus every revision that points to it through
            // OriginalEntry, ordered by TimeStamp rather than EntryTimeStamp.
            return Select<LogbookEntry>("\"Id\" = ? or \"OriginalEntry\" = ? order by \"TimeStamp\"", id, id);
        }

        public IList<LogbookEntry> GetLogbookEntriesForDutyPeriod(DateTime startDateTime, bool ascending, long? driverId)
        {
            // Driver is compared with IS rather than =, so a null driverId matches rows whose
            // Driver is null; with = it would match none.
            return Select<LogbookEntry>("\"EntryTimeStamp\" >= ? and \"Driver\" is ?" + ByTime(ascending), startDateTime, driverId);
        }

        public IList<LogbookEntry> GetLogbookEntriesByPeriod(string periodId, bool ascending)
        {
            return Select<LogbookEntry>("\"Period\" = ?" + ByTime(ascending), periodId);
        }

        public IList<LogbookEntry> GetLogbookEntriesVersionSnapshot(DateTime? entryDateTime, DateTime? snapshotVersionDateTime)
        {
            // The day window starts at the terminal day that contains the entry time, as computed
            // by ITimeManager.
            var day = Mvx.Resolve<ITimeManager>().GetStartOfTerminalDayInUtc(entryDateTime ?? DateTime.MinValue);
            var version = snapshotVersionDateTime ?? DateTime.MaxValue;
            // Keeps the revisions valid at the version time: stored at or before it and superseded
            // after it. An entry stored at 10:00 and superseded at 12:00 is returned for a version
            // of 11:00 but not for 12:00.
            return Select<LogbookEntry>("\"EntryTimeStamp\" >= ? and \"EntryTimeStamp\" < ?" + ByTime(true), day, day.AddDays(1))
                .Where(e => (e.TimeStamp ?? DateTime.MinValue) <= version && (e.RevisionSupersededTimeStamp ?? DateTime.MaxValue) > version)
                .ToList();
        }

        public IList<LogbookEntry> GetLogbookEntriesByDay(DateTime day, long? driverId)
        {
            // The window is half-open, so an entry exactly at day plus 24 hours belongs to the
            // next day.
            return Select<LogbookEntry>("\"EntryTimeStamp\" >= ? and \"EntryTimeStamp\" < ? and \"Driver\" is ?" + ByTime(true), day, day.AddHours(24), driverId);
        }

        public IList<LogbookEntry> GetLogbookEntriesByGid(long? driverId, List<string> gids)
        {
            // All of the driver's entries are loaded and then filtered in memory; the result comes
            // back in no defined order, not in the order of gids.
            return Select<LogbookEntry>("\"Driver\" is ?", driverId).Where(e => gids.Contains(e.Id)).ToList();
        }

        public int CountLogbookEntriesByPeriodId(string periodId)
        {
            // Counts by loading all of the period's rows.
            return GetLogbookEntriesByPeriod(periodId, true).Count;
        }

        public IList<LogbookEntry> GetLogbookEntriesByStartDateRollingPeriod(DateTime startDateParam, bool ascending, string currentPeriod, List<string> driverPeriods)
        {
            // Not filtered by driver: an entry qualifies through its Period alone, and a null
            // driverPeriods leaves only currentPeriod.
            return Select<LogbookEntry>("\"EntryTimeStamp\" >= ?" + ByTime(ascending), startDateParam)
                .Where(e => e.Period == currentPeriod || (driverPeriods != null && driverPeriods.Contains(e.Period)))
                .ToList();
        }

        public LogbookEntry GetPreviousStateLogbookEntry(DateTime currentEntryDateTime, long? driverId)
        {
            // The private overload returns ascending rows strictly before the date, so
            // LastOrDefault picks the latest duty-status entry before it.
            return GetLogbookEntriesPriorToGivenDate(currentEntryDateTime, driverId).LastOrDefault(e => e.EventType.IsDutyStatus());
        }

        public LogbookEntry GetPreviousChangeDutyPeriodLogbookEntry(DateTime currentEntryDateTime, long? driverId)
        {
            return GetLogbookEntriesPriorToGivenDate(currentEntryDateTime, driverId).LastOrDefault(e => e.EventType == LogbookEventType.ChangeDutyPeriod);
        }

        public LogbookEntry GetNextDutyStatusEntry(LogbookEntry entry, long? driverId)
        {
            // Only entries strictly later than the given one count, so an entry at the same
            // EntryTimeStamp is not returned.
            return Select<LogbookEntry>("\"EntryTimeStamp\" > ? and \"Driver\" is ?" + ByTime(true), entry.EntryTimeStamp, driverId)
                .FirstOrDefault(e => e.EventType.IsDutyStatus());
        }

        public IList<LogbookEntry> GetLogbookEntriesForDriver(long driverId)
        {
            return Select<LogbookEntry>("\"Driver\" = ?" + ByTime(true), driverId);
        }

        public IList<LogbookEntry> GetLogbookEntriesByStatus(long? driverId, SyncStatus status)
        {
            return Select<LogbookEntry>("\"Driver\" is ? and \"SyncStatus\" = ?" + ByTime(true), driverId, status);
        }

        public LogbookEntry GetLastFinishWorkByDriver(long? driverId)
        {
            // Descending order makes the first row the most recent FinishWork.
            return Select<LogbookEntry>("\"Driver\" is ? and \"EventType\" = ?" + ByTime(false), driverId, LogbookEventType.FinishWork).FirstOrDefault();
        }

        public IList<LogbookEntry> GetAllRemovedLogbookEntries(long? driverId, bool ascending)
        {
            return Select<LogbookEntry>("\"Driver\" is ? and \"RevisionType\" = ?" + ByTime(ascending), driverId, RevisionType.Remove);
        }

        public IList<LogbookEntry> GetLogbookEntriesPriorToGivenDate(DateTime date, long driverId)
        {
            // The cast selects the private long? overload; without it this call would resolve to
            // itself and recurse without end.
            return GetLogbookEntriesPriorToGivenDate(date, (long?)driverId);
        }

        public LogbookEntry GetFirstLogbookStateChangeEntry()
        {
            // Searches across all drivers and returns the earliest duty-status entry in the table.
            return Select<LogbookEntry>("1 = 1" + ByTime(true)).FirstOrDefault(e => e.EventType.IsDutyStatus());
        }

        public void DeleteCascadeLogbookEntry(string id)
        {
            Locked(() => _connection.RunInTransaction(() =>
            {
                // Notes go first and both deletes share one transaction, so either both succeed or
                // neither does. Only notes of the given id itself are removed, not notes of its
                // revisions.
                Delete(typeof(LogbookNote), "\"LogId\" = ?", id);
                Delete(typeof(LogbookEntry), "\"Id\" = ? or \"OriginalEntry\" = ?", id, id);
            }));
        }

        private IList<LogbookEntry> GetLogbookEntriesPriorToGivenDate(DateTime date, long? driverId)
        {
            return Select<LogbookEntry>("\"EntryTimeStamp\" < ? and \"Driver\" is ?" + ByTime(true), date, driverId);
        }

        #endregion

        #region Notes, violations, periods

        public int CountLogbookNotesByEntryId(string entryId)
        {
            return GetAllLogbookNotesByEntryId(entryId).Count;
        }

        public IList<LogbookNote> GetAllLogbookNotesByEntryId(string entryId)
        {
            return Select<LogbookNote>("\"LogId\" = ? order by \"CreatedTimeStamp\"", entryId);
        }

        public LogbookViolation SaveLogbookViolation(LogbookViolation violation)
        {
            Save(violation);
            return violation;
        }

        public LogbookViolation UpdateLogbookViolationSyncStatus(string id, SyncStatus syncStatus)
        {
            var violation = GetItem<LogbookViolation>(id);
            // An unknown id returns null and writes nothing; a found violation is rewritten as a
            // whole row through insert or replace.
            if (violation != null)
            {
                violation.SyncStatus = syncStatus;
                Save(violation);
            }

            return violation;
        }

        public IList<LogbookViolation> GetLogbookViolationsFromStartDate(DateTime startDateTime, long? driverId)
        {
            return Select<LogbookViolation>("\"EntryTimeStamp\" >= ? and \"Driver\" is ?" + ByTime(true), startDateTime, driverId);
        }

        public IList<LogbookViolation> GetLogbookViolationByPeriod(string periodId)
        {
            return Select<LogbookViolation>("\"Period\" = ?" + ByTime(true), periodId);
        }

        public IList<LogbookViolation> GetLogbookViolationsByGid(long? driverId, List<string> gids)
        {
            return Select<LogbookViolation>("\"Driver\" is ?", driverId).Where(v => gids.Contains(v.Id)).ToList();
        }

        public IList<LogbookViolation> GetLogbookViolationsBySyncStatus(long? driverId, SyncStatus status)
        {
            return Select<LogbookViolation>("\"Driver\" is ? and \"SyncStatus\" = ?" + ByTime(true), driverId, status);
        }

        public IList<LogbookViolation> GetRemovedLogbookViolationsForDriver(long? driverId, bool ascending)
        {
            return Select<LogbookViolation>("\"Driver\" is ? and \"RevisionType\" = ?" + ByTime(ascending), driverId, RevisionType.Remove);
        }

        public void DeleteCascadeLogbookViolation(string id)
        {
            Locked(() => _connection.RunInTransaction(() =>
            {
                Delete(typeof(LogbookNote), "\"LogId\" = ?", id);
                Delete(typeof(LogbookViolation), "\"Id\" = ? or \"OriginalEntry\" = ?", id, id);
            }));
        }

        public IList<LogbookPeriod> GetLogbookPeriodsByDriverId(long? driverId)
        {
            return Select<LogbookPeriod>("\"Driver\" is ? order by \"StartDate\"", driverId);
        }

        public IList<string> GetLogbookPeriodsIdByDriverId(long driverId)
        {
            return GetLogbookPeriodsByDriverId(driverId).Select(p => p.Id).ToList();
        }

        public ILogbookPeriod GetActiveLogbookPeriodByDriverId(long driverId)
        {
            // An open period has no EndDate; if several are open, the one that started last wins.
            return Select<LogbookPeriod>("\"Driver\" = ? and \"EndDate\" is null order by \"StartDate\" desc", driverId).FirstOrDefault();
        }

        #endregion

        #region Rulesets, settings, drivers, vehicles

        public Ruleset SaveRuleset(Ruleset ruleset)
        {
            Save(ruleset);
            return ruleset;
        }

        public void SaveRulesets(List<Ruleset> rulesets)
        {
            // All rulesets are saved in one transaction through SaveItems.
            SaveItems(rulesets);
        }

        public IList<Ruleset> GetKnownRulesets()
        {
            return Select<Ruleset>(null);
        }

        public IList<string> GetKnownRulesetGids()
        {
            return GetKnownRulesets().Select(r => r.Id).ToList();
        }

        public IList<string> GetCurrentRulesetsAsJsonString()
        {
            // Each ruleset becomes its own Json.NET string, one list element per stored ruleset.
            return GetKnownRulesets().Select(r => JsonConvert.SerializeObject(r)).ToList();
        }

        public void UpdateRulesetLastDownloadTime()
        {
            var settings = GetAppSettings();
            // Reads the settings row, creating it if absent, then rewrites the whole row with the
            // new time.
            settings.LastRulesetDownload = Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc;
            Save(settings);
        }

        public DateTime GetLastRulesetDownloadTime()
        {
            return GetAppSettings().LastRulesetDownload;
        }

        public LogbookRulesetUserEvent SaveRulesetUserEvent(LogbookRulesetUserEvent rulesetUserEvent)
        {
            Save(rulesetUserEvent);
            return rulesetUserEvent;
        }

        public void SaveRulesetUserEvents(List<LogbookRulesetUserEvent> rulesetUserEvents)
        {
            SaveItems(rulesetUserEvents);
        }

        public IList<LogbookRulesetUserEvent> GetLogbookRulesetUserEventsByDriverId(long? driverId)
        {
            return Select<LogbookRulesetUserEvent>("\"Driver\" is ?", driverId);
        }

        public IList<LogbookRulesetUserEvent> GetLogbookRulesetUserEventsByGid(long? driverId, List<string> gids)
        {
            return GetLogbookRulesetUserEventsByDriverId(driverId).Where(e => gids.Contains(e.Id)).ToList();
        }

        public IList<LogbookRulesetUserEvent> GetLogbookRulesetEventsByStatus(SyncStatus status, long? driverId)
        {
            return Select<LogbookRulesetUserEvent>("\"SyncStatus\" = ? and \"Driver\" is ?", status, driverId);
        }

        /// <summary>
        /// The one settings row, made and stored on first use.
        /// </summary>
        public AppSettingsModel GetAppSettings()
        {
            // Lookup and creation share one lock, so two threads cannot both find no row and each
            // insert one; the nested Save re-enters the same lock.
            return Locked(() =>
            {
                var settings = GetFirstAutoIncrementModel<AppSettingsModel>();
                if (settings == null)
                {
                    settings = new AppSettingsModel();
                    Save(settings);
                }

                return settings;
            });
        }

        public DriverModel GetDriverByDepotId(long depotId)
        {
            return Select<DriverModel>("\"DepotId\" = ?", depotId).FirstOrDefault();
        }

        public IVehicleModel GetVehicleByRego(string rego)
        {
            // SQLite's NOCASE folds only ASCII letters, so abc123 finds a vehicle stored as
            // ABC123.
            return Select<VehicleModel>("\"Registration\" = ? collate nocase", rego).FirstOrDefault();
        }

        public IVehicleModel GetVehicleByDepotId(long depotId)
        {
            return Select<VehicleModel>("\"DepotId\" = ?", depotId).FirstOrDefault();
        }

        #endregion

        #region Mapping and SQL

        /// <summary>
        /// Inserts or replaces the model in its table. A uuid key that is empty gets a new Guid, and
        /// an auto-increment key that is 0 gets the number the database gives the new row.
        /// </summary>
        private void Save(object item)
        {
            var map = MapOf(item.GetType());
            Locked(() =>
            {
                EnsureTable(map);
                var key = map.Key;
                // A null or empty uuid key gets a fresh Guid string before the insert, so the row
                // is written with its final Id.
                if (key != null && key.IsUuid && string.IsNullOrEmpty(key.Property.GetValue(item) as string))
                {
                    key.Property.SetValue(item, Guid.NewGuid().ToString());
                }

                // A key of 0 marks a new row. For example, an AppSettingsModel with ID 0 is
                // inserted without its ID column; if SQLite gives the row 7, the property becomes
                // 7.
                var newAutoIncrement = key != null && key.IsAutoIncrement && Convert.ToInt64(key.Property.GetValue(item)) == 0;
                // With no key at all, every Save inserts a new row; with a non-zero or uuid key,
                // insert or replace overwrites any existing row that has that key.
                var columns = map.Columns.Where(c => !(newAutoIncrement && c == key)).ToList();
                _connection.Execute(
                    string.Format("insert or replace into {0} ({1}) values ({2})", Quote(map.Name),
                        string.Join(", ", columns.Select(c => Quote(c.Name))), string.Join(", ", columns.Select(c => "?"))),
                    columns.Select(c => c.Property.GetValue(item)).ToArray());
                if (newAutoIncrement)
                {
                    // last_insert_rowid is a long, so ChangeType converts it to the key's declared
                    // type, such as int.
                    key.Property.SetValue(item, Convert.ChangeType(_connection.ExecuteScalar<long>("select last_insert_rowid()"), key.Property.PropertyType));
                }
            });
        }

        /// <summary>
        /// Rows of T's table matching the condition (SQL with ? parameters); none when the table
        /// does not exist yet.
        /// </summary>
        private List<T> Select<T>(string condition, params object[] args)
        {
            var map = MapOf(typeof(T));
            // Reading goes through sqlite-net's own mapping of T, while table creation and writes
            // use TableMap, so the two must agree on column names.
            return Locked(() => Exists(map.Name)
                ? _connection.Query(_connection.GetMapping(typeof(T)), "select * from " + Quote(map.Name) + (condition == null ? string.Empty : " where " + condition), args).Cast<T>().ToList()
                : new List<T>());
        }

        private int Delete(Type type, string condition, params object[] args)
        {
            var map = MapOf(type);
            return Locked(() => Exists(map.Name) ? _connection.Execute("delete from " + Quote(map.Name) + " where " + condition, args) : 0);
        }

        private void EnsureTable(TableMap map)
        {
            // Only Save calls this, so tables appear on the first write and never from a read.
            if (!Exists(map.Name))
            {
                _connection.Execute(string.Format("create table {0} ({1})", Quote(map.Name), string.Join(", ", map.Columns.Select(c => c.Declaration))));
            }
        }

        private bool Exists(string table)
        {
            // Checked against sqlite_master on every call rather than cached, so tables created or
            // dropped elsewhere on the connection are seen at once.
            return _connection.ExecuteScalar<int>("select count(*) from sqlite_master where type = 'table' and name = ?", table) > 0;
        }

        private T Locked<T>(Func<T> work)
        {
            // Monitor locks are re-entrant, which lets Save and GetFirstAutoIncrementModel run
            // inside methods that already hold this lock.
            lock (_connection)
            {
                return work();
            }
        }

        private void Locked(Action work)
        {
            lock (_connection)
            {
                work();
            }
        }

        private bool Try(Action work)
        {
            try
            {
                Locked(work);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string ByTime(bool ascending)
        {
            // ByTime(false) yields order by "EntryTimeStamp" desc, which is appended after the
            // where condition.
            return " order by \"EntryTimeStamp\"" + (ascending ? string.Empty : " desc");
        }

        private static string Quote(string name)
        {
            // Doubles any embedded quotes, so a name a"b becomes "a""b" and cannot end the
            // identifier early.
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static TableMap MapOf(Type type)
        {
            // Under a race GetOrAdd may run the factory twice, but both maps are equal and only
            // one is kept.
            return Maps.GetOrAdd(type, t => new TableMap(t));
        }

        /// <summary>
        /// A model's table: its public read-write properties, less those marked Ignore.
        /// </summary>
        private class TableMap
        {
            public TableMap(Type type)
            {
                // Only the simple class name is used, so same-named classes from different
                // namespaces share one table.
                Name = type.Name;
                Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(IgnoreAttribute), true))
                    .Select(p => new ColumnMap(p))
                    .ToList();
                // The first primary-key property, or null when none is marked, in which case Save
                // skips key handling.
                Key = Columns.FirstOrDefault(c => c.IsPrimaryKey);
            }

            public string Name { get; }

            public List<ColumnMap> Columns { get; }

            public ColumnMap Key { get; }
        }

        private class ColumnMap
        {
            public ColumnMap(PropertyInfo property)
            {
                Property = property;
                IsPrimaryKey = property.IsDefined(typeof(PrimaryKeyAttribute), true);
                IsAutoIncrement = property.IsDefined(typeof(AutoIncrementAttribute), true);
                IsUuid = property.IsDefined(typeof(UuidAttribute), true);
                // Name reads Property, so Property must be set first. Nullable types are
                // unwrapped: an int ID marked primary key and auto-increment declares "ID" integer
                // primary key autoincrement, and double? becomes float.
                Declaration = Quote(Name) + " " + SqlType(Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType)
                    + (IsPrimaryKey ? " primary key" : string.Empty) + (IsAutoIncrement ? " autoincrement" : string.Empty);
            }

            public PropertyInfo Property { get; }

            public string Name => Property.Name;

            public bool IsPrimaryKey { get; }

            public bool IsAutoIncrement { get; }

            public bool IsUuid { get; }

            public string Declaration { get; }

            /// <summary>
            /// Column types as sqlite-net binds and reads the values: dates as ticks, enums and
            /// booleans as integers.
            /// </summary>
            private static string SqlType(Type type)
            {
                if (type == typeof(int) || type == typeof(long) || type == typeof(bool) || type.IsEnum || type == typeof(short) || type == typeof(byte))
                {
                    return "integer";
                }

                if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
                {
                    return "float";
                }

                if (type == typeof(string) || type == typeof(Guid))
                {
                    return "varchar";
                }

                if (type == typeof(DateTime) || type == typeof(TimeSpan))
                {
                    return "bigint";
                }

                if (type == typeof(byte[]))
                {
                    return "blob";
                }

                // Any other property type fails when the model's map is first built, so such a
                // property needs the Ignore attribute for the model to be stored.
                throw new NotSupportedException("No column type for " + type);
            }
        }

        #endregion
    }
}
