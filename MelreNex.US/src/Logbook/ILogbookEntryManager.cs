/*
 * Central logbook contract. It holds the current duty period and a rolling list of entries, and
 * creates entries of each kind (duty changes, snapshots, vehicle changes, certifications, login
 * and logout). It versions and invalidates entries and answers day- and period-based queries in
 * UTC or local time. Several queries take an explicit entry list as well as reading the held
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelreNex.US.Location;
using MelreNex.US.Services;

namespace MelreNex.US.Logbook
{
    public interface ILogbookEntryManager
    {
        List<LogbookEntry> PeriodEntryList { get; }
        /// <summary>
        /// PeriodEntryList is a mutable List, but RollingList is read-only, so through this
        /// interface entries join the rolling list only by AddRollingListEntry.
        /// </summary>
        IReadOnlyList<LogbookEntry> RollingList { get; }
        void AddRollingListEntry(LogbookEntry entry);

        LogbookEntry CurrentDutyStatusEntry { get; }
        LogbookEntry InvalidateLogbookEntry(LogbookEntry entry);
        List<LogbookSegment> DutyPeriodSegments { get; }

        List<LogbookSegment> GetFilteredDayEntriesForView(List<LogbookSegment> entriesToFilter, DateTime dayListStartDate, bool toLocalTime = true);

        LogbookSegment GetPreviousDayLastValidLogbookEntry(IList<LogbookSegment> periodEntries, DateTime processDate);
        List<LogbookSegment> GetFilteredLogbookEntries(DateTime date, bool includeEndTime = false);
        /// <summary>
        /// All three arguments are nullable; the Utc suffixes name the expected kind of the two
        /// dates.
        /// </summary>
        List<LogbookEntry> GetAllStateLogbookEntriesForCertify(DateTime? startDateUtc, DateTime? finishDateUtc, long? driverId);

        Task UpdateAsync();

        List<LogbookEntry> LogbookModelsToLocalTime(List<LogbookEntry> entriesToConvert, TimeZoneInfo timeZone = null);
        double GetEntryEndOdo(LogbookEntry entry);
        List<LogbookEntry> GetDutyPeriodLogbookEntries(bool ascending);
        LogbookEntry GetLogbookEntry(string entryId);
        Dictionary<string, LogbookEntry> GroupEntriesById(IEnumerable<LogbookEntry> entries);
        Dictionary<string, LogbookEntry> GroupEntriesWithNotesById(List<LogbookEntry> entries);

        /// <summary>
        /// Only startDateTime is optional, defaulting to null.
        /// </summary>
        LogbookEntry CreateLogbookSnapshotEntry(string instanceIdentifier, ILocation location, string snapshotAttributes, DateTime? startDateTime = null);

        /// <summary>
        /// The odometer is a required double here, unlike the nullable enteredOdo of
        /// CreateNewEntry.
        /// </summary>
        LogbookEntry CreateChangeVehicleEntry(string rego, double odoReading, ILocation location);

        LogbookEntry SaveLogbookEntry(LogbookEntry entry);

        /// <summary>
        ///     Updates an entry (so the caller doesn't need to call `SaveLogbookEntry`), sorts the current list (in case the entry
        ///     date has changed), and finally returns the next element following the passed `entry`
        /// </summary>
        /// <param name="entry">Should be an already created/saved LogbookEntry</param>
        /// <param name="currentDateTime"></param>
        /// <returns>The next LogbookEntry based on the current list sort.  Will return NULL if the passed entry is the last/max-date entry</returns>
        LogbookEntry GetNextLogbookEntry(LogbookEntry entry, out DateTime currentDateTime);

        DateTime GetEntryEndTime(LogbookEntry entry, DateTime? now = null);

        /// <summary>
        /// This overload adds an explicit list and a sort flag that defaults to true; both
        /// overloads take an optional now.
        /// </summary>
        DateTime GetEntryEndTime(IList<LogbookEntry> entries, LogbookEntry entry, DateTime? now = null,
            bool sort = true);
        /// <summary>
        /// Returns one duration and reports a second through the out parameter; entries defaults to
        /// null and simulate to false.
        /// </summary>
        double GetRestDurationAfterRequiredSleeperBerth(LastConsecutiveRestDurationResult lastConsecutiveRestDurationResult, out double restDurationAfterTaggedEquivalenceEntry, IList<LogbookEntry> entries = null, bool simulate = false);
        LogbookEntry VersionLogbookEntry(string id, DateTime now, RevisionType revisionType,
            bool overwriteRevisionType = true);
        /// <summary>
        /// Six arguments are required; revisionType defaults to None and isDepotOdometerValue to
        /// false.
        /// </summary>
        LogbookEntry CreateNewEntry(LogbookEventType eventType, DateTime entryStartTime,
            LogbookEntryType logbookEntryType,
            ILocation currentLocation, double? enteredOdo, string attributes, RevisionType revisionType = RevisionType.None,
            bool isDepotOdometerValue = false);

        /// <summary>
        /// The signature is a byte array like ILogbookEntry.DriverSignature and may be left null.
        /// </summary>
        LogbookEntry CreateLogbookCertifiedEntry(DateTime certifyDateTime, string snapshotIdentifier, byte[] signature = null);

        bool IsCertifiedEntry(LogbookEntry entry, DateTime toCheckDate);
        /// <summary>
        /// IsCertifiedEntry checks one entry and IsDayAlreadyCertified checks a list, each against
        /// a date.
        /// </summary>
        bool IsDayAlreadyCertified(List<LogbookEntry> entries, DateTime toCheckDate);
        List<DateTime> GetUncertifiedDays();
        LogbookEntry GetFirstLogbookStateChangeEntry();
        LogbookEntry CreateDefaultEntry();
        void Reset();

        void ResetPeriodData();
        /// <summary>
        /// The optional handler, null by default, receives UpdateEntryEventArgs.
        /// </summary>
        LogbookEntry UpdateLogbookEntryStatusUpdated(string entryId, EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null);

        List<LogbookEntry> GetLogbookEntriesFailedToSync(long? driverId);
        void DeleteLogbookEntriesAll();
        void SaveLogbookLoginLogoutEntry(LogbookEventType eventType, DateTime? startTime);

        bool IsRollingListLoaded { get; }
        List<LogbookEntry> GetEntriesForDay(DateTime dayTerminal);
        /// <summary>
        /// shouldCreateSyntheticsUpToToday defaults to true.
        /// </summary>
        List<LogbookEntry> PadEntriesWithSyntheticEvents(DateTime startOfRangeUtc, List<LogbookEntry> entries, bool shouldCreateSyntheticsUpToToday = true);

        /// <summary>
        /// Accepts any IEnumerable and returns a List, whereas GetEntriesForDay takes only a date.
        /// </summary>
        List<LogbookEntry> FilterEntriesForDay(IEnumerable<LogbookEntry> entries, DateTime dayUtc);

        List<LogbookSegment> GetEntriesForDayAsSegments(DateTime dayTerminal);
    }
}
