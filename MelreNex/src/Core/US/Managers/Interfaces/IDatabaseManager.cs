/*
 * Declares the local data store for the logbook app. It covers generic save, get, count and delete
 * over two model families, UUID-keyed and auto-increment, plus many logbook-specific queries by
 * driver, period, date, gid and sync status. It also offers manual and delegate-based transactions
 * and a bulk write for migrated data. Most driver-scoped queries take a nullable long driverId.
 */
using System.Collections;
using System.Threading.Tasks;
using MelreNex.Core.US.Interpreter;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Models.Interfaces;
using MelreNex.Core.US.Repository;
using MelreNex.US.BaseModels;
using MelreNex.US.Driver;
using MelreNex.US.Logbook;
using MelreNex.US.Rulesets;
using MelreNex.US.Vehicle;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.US.Managers.Interfaces
{
    public interface IDatabaseManager
	{
        LogbookViolation UpdateLogbookViolationSyncStatus(string id, SyncStatus syncStatus);

		/// <summary>
		/// driverId is nullable here, while GetLogbookEntriesForDriver and
		/// GetActiveLogbookPeriodByDriverId require a value.
		/// </summary>
		IList<LogbookPeriod> GetLogbookPeriodsByDriverId(long? driverId);

		IList<LogbookEntry> GetLogbookEntriesForDutyPeriod(DateTime startDateTime, bool ascending, long? driverId);

		IEnumerable<LogbookEntry> GetItemHistory(string id);

		LogbookViolation SaveLogbookViolation(LogbookViolation violation);

		Ruleset SaveRuleset(Ruleset ruleset);

		void SaveRulesets(List<Ruleset> rulesets);

		void UpdateRulesetLastDownloadTime();

		LogbookRulesetUserEvent SaveRulesetUserEvent(LogbookRulesetUserEvent rulesetUserEvent);

		void SaveRulesetUserEvents(List<LogbookRulesetUserEvent> rulesetUserEvents);

		/// <summary>
		/// The two DeleteItem overloads differ only in key type: int for auto-increment models and
		/// string for UUID models. Both return an int.
		/// </summary>
		int DeleteItem<T>(int id)
            where T : IBaseModel;
        
		int DeleteItem<T>(string id)
            where T : IBaseModel;

        /// <summary>
        /// This generic delete removes all rows for a model type in one call, with no id.
        /// </summary>
        void DeleteAllRows<T>()
            where T : IBaseModel;

        IList<LogbookViolation> GetLogbookViolationsFromStartDate(DateTime startDateTime, long? driverId);

        IList<LogbookEntry> GetLogbookEntriesByPeriod(string periodId, bool ascending);
		
		/// <summary>
		/// Both dates are nullable: the entry date, and the version time the snapshot is taken at.
		/// </summary>
		IList<LogbookEntry> GetLogbookEntriesVersionSnapshot(
            DateTime? entryDateTime, 
            DateTime? snapshotVersionDateTime);

		/// <summary>
        /// Returns all the logbook entries for a driver over the 24 hour period from the day passed in.
        /// </summary>
        IList<LogbookEntry> GetLogbookEntriesByDay(DateTime day, long? driverId);

        IList<LogbookEntry> GetLogbookEntriesByGid(long? driverId, List<string> gids);

        /// <summary>
        /// This string-keyed getter requires a BaseUuidModel with a parameterless constructor. The
        /// int-keyed overload below requires BaseAutoIncrementModel instead.
        /// </summary>
        T GetItem<T>(string id) where T : BaseUuidModel, new();

		IEnumerable<T> GetAllItems<T>() where T : IBaseModel, new();

        T GetFirstAutoIncrementModel<T>() where T : IBaseAutoIncrementModel, new();

		/// <summary>
		/// SaveItem has three overloads. The auto-increment overload returns an int, the UUID
		/// overload returns a string, and the IBaseModel overload returns nothing.
		/// </summary>
		int SaveItem(IBaseAutoIncrementModel item);

        T GetItem<T>(int id) where T : BaseAutoIncrementModel, new();

        int CountItemsInTable<T>() where T : IBaseModel;

        int CountLogbookNotesByEntryId(string entryId);

        IList<LogbookNote> GetAllLogbookNotesByEntryId(string entryId);

        string SaveItem(IBaseUuidModel item);

        int CountLogbookEntriesByPeriodId(string periodId);

        LogbookEntry SaveLogbookEntry(LogbookEntry entry);

        /// <summary>
        /// The start date, the current period id and a list of the driver's period ids together
        /// define the rolling window.
        /// </summary>
        IList<LogbookEntry> GetLogbookEntriesByStartDateRollingPeriod(DateTime startDateParam, bool ascending, string currentPeriod, List<string> driverPeriods);

        LogbookEntry GetPreviousStateLogbookEntry(DateTime currentEntryDateTime, long? driverId);

        IList<LogbookViolation> GetLogbookViolationByPeriod(string periodId);

		IList<LogbookViolation> GetLogbookViolationsByGid(long? driverId, List<string> gids);

		IList<LogbookRulesetUserEvent> GetLogbookRulesetUserEventsByGid(long? driverId, List<string> gids);

		IList<LogbookEntry> GetLogbookEntriesForDriver(long driverId);

        /// <summary>
        /// This takes a sequence of BaseUuidModel for a batch save. Auto-increment models have no
        /// batch counterpart here.
        /// </summary>
        void SaveItems(IEnumerable<BaseUuidModel> items);

        void SaveItem(IBaseModel item);

        IList<LogbookViolation> GetLogbookViolationsBySyncStatus(long? driverId, SyncStatus status);

		LogbookEntry GetLastFinishWorkByDriver(long? driverId);

        void DeleteCascadeLogbookEntry(string id);

        void DeleteCascadeLogbookViolation(string id);

		/// <summary>
		/// The ids are strings, and modifiedTimeStamp is optional and defaults to null.
		/// </summary>
		void UpdateItemsSyncStatus<T>(List<string> ids, SyncStatus syncStatus, DateTime? modifiedTimeStamp = default(DateTime?));

        IList<LogbookEntry> GetLogbookEntriesByStatus(long? driverId, SyncStatus status);

        Task ClearAllTablesAsync();

		IVehicleModel GetVehicleByRego(string rego);

		IVehicleModel GetVehicleByDepotId(long depotId);

		ILogbookPeriod GetActiveLogbookPeriodByDriverId(long driverId);

		IList<string> GetLogbookPeriodsIdByDriverId(long driverId);

		IList<LogbookEntry> GetAllRemovedLogbookEntries(long? driverId, bool ascending);

		IList<LogbookViolation> GetRemovedLogbookViolationsForDriver(long? driverId, bool ascending);

		/// <summary>
		/// StartTransaction, CommitTransaction and RollbackTransaction each report their outcome as
		/// a bool. Callers who manage a transaction by hand get one flag per step.
		/// </summary>
		bool StartTransaction();

		bool CommitTransaction();

		bool RollbackTransaction();

		/// <summary>
		/// This is the delegate-based alternative to the manual transaction methods above. The work
		/// is passed in as an InTransaction.
		/// </summary>
		void RunTransaction(InTransaction trans);

        IList<LogbookEntry> GetLogbookEntriesPriorToGivenDate(DateTime date, long driverId);

        LogbookEntry GetFirstLogbookStateChangeEntry();

        IList<string> GetKnownRulesetGids();

        IList<string> GetCurrentRulesetsAsJsonString();

        IList<Ruleset> GetKnownRulesets();

        IList<LogbookRulesetUserEvent> GetLogbookRulesetUserEventsByDriverId(long? driverId);

        /// <summary>
        /// This is the read side of UpdateRulesetLastDownloadTime.
        /// </summary>
        DateTime GetLastRulesetDownloadTime();

	    IList<LogbookRulesetUserEvent> GetLogbookRulesetEventsByStatus(SyncStatus status, long? driverId);

	    AppSettingsModel GetAppSettings();

	    DriverModel GetDriverByDepotId(long depotId);

		LogbookEntry GetPreviousChangeDutyPeriodLogbookEntry(DateTime currentEntryDateTime, long? driverId);

		LogbookEntry GetNextDutyStatusEntry(LogbookEntry entry, long? driverId);

        /// <summary>
        /// This has the same generic constraint as GetAllItems: an IBaseModel with a parameterless
        /// constructor.
        /// </summary>
        bool TableExists<T>() where T : IBaseModel, new();

		/// <summary>
		/// Writes new data migrated from old database versions
		/// </summary>
		void SaveMigratedItems(IEnumerable<BaseUuidModel>[] uuidItems, IEnumerable<BaseAutoIncrementModel>[] autoIncrementItems = null);
	}
}
