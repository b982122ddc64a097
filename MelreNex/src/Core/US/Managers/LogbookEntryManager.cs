/*
 * Keeps an in-memory rolling list of the current driver's unsuperseded logbook entries from
 * RollingListStart. The list is loaded lazily from the database under _lock, and PeriodEntryList
 * is cached from it. Saves go through SaveLogbookEntry, which writes the database, updates the
 * rolling list for in-range entries of the current driver and drops the period cache.
 * VersionLogbookEntry marks the stored entry superseded and saves a copy with a new id, so the
 * list swaps old for new. Segment views pair each entry with the next one. Load reads the driver
 * id at that moment, so a changed driver shows only after Reset or UpdateAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Driver;
using MelreNex.US.Location;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using Newtonsoft.Json.Linq;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The signed-in driver's logbook entries: the rolling list (the current versions of the
    /// entries from the start of the terminal day seven days ago, in time order), the duty period,
    /// new entries and their versions. Entries are stored through IDatabaseManager.
    /// </summary>
    public class LogbookEntryManager : ILogbookEntryManager
    {
        private const int RollingDays = 7;

        private readonly IDatabaseManager _databaseManager;
        private readonly ITimeManager _timeManager;
        private readonly IDriverManager _driverManager;
        private readonly IVehicleManager _vehicleManager;
        /// <summary>
        /// Guards _rollingList and IsRollingListLoaded together.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Readers only get copies, because RollingList returns ToList, so changes here never reach
        /// lists handed out earlier.
        /// </summary>
        private List<LogbookEntry> _rollingList = new List<LogbookEntry>();
        /// <summary>
        /// A null value means not built yet. It is built on the first read of PeriodEntryList and
        /// cleared by every save and by Reset.
        /// </summary>
        private List<LogbookEntry> _periodEntryList;

        public LogbookEntryManager(IDatabaseManager databaseManager, ITimeManager timeManager, IDriverManager driverManager, IVehicleManager vehicleManager)
        {
            _databaseManager = databaseManager;
            _timeManager = timeManager;
            _driverManager = driverManager;
            _vehicleManager = vehicleManager;
        }

        private long? DriverId => _driverManager.CurrentDriver?.DepotId;

        /// <summary>
        /// Example: if the current terminal day starts at 00:00 UTC on day D, the list starts at
        /// 00:00 on day D-7, covering seven whole past days plus today.
        /// </summary>
        private DateTime RollingListStart => _timeManager.GetStartOfTerminalDayInUtc(_timeManager.CurrentDateTimeUtc).AddDays(-RollingDays);

        #region Rolling list

        public bool IsRollingListLoaded { get; private set; }

        public IReadOnlyList<LogbookEntry> RollingList
        {
            get
            {
                lock (_lock)
                {
                    // The first read loads the list inside the lock, so concurrent first readers
                    // load it only once.
                    if (!IsRollingListLoaded)
                    {
                        Load();
                    }

                    return _rollingList.ToList();
                }
            }
        }

        public void AddRollingListEntry(LogbookEntry entry)
        {
            lock (_lock)
            {
                // Any entry with the same Id is removed first, so a re-saved entry replaces its
                // old copy. A superseded entry is only removed, not added back, which is how a
                // versioned original leaves the list.
                _rollingList.RemoveAll(e => e.Id == entry.Id);
                if (entry.RevisionSupersededTimeStamp == null)
                {
                    _rollingList.Add(entry);
                }

                // The list is re-sorted by EntryTimeStamp after each change, because next-entry
                // lookups and segments depend on time order.
                _rollingList = _rollingList.OrderBy(e => e.EntryTimeStamp).ToList();
            }
        }

        public Task UpdateAsync()
        {
            // The reload runs on a thread-pool thread, and readers of RollingList wait on the lock
            // until it finishes.
            return Task.Run(() =>
            {
                lock (_lock)
                {
                    Load();
                }
            });
        }

        public LogbookEntry CurrentDutyStatusEntry
        {
            // Returns the last duty-status entry at or before now; later-dated entries are
            // ignored, and the result is null if there is none.
            get { return RollingList.LastOrDefault(e => e.EventType.IsDutyStatus() && e.EntryTimeStamp <= _timeManager.CurrentDateTimeUtc); }
        }

        public void Reset()
        {
            lock (_lock)
            {
                _rollingList = new List<LogbookEntry>();
                IsRollingListLoaded = false;
                ResetPeriodData();
            }
        }

        public void ResetPeriodData()
        {
            _periodEntryList = null;
        }

        private void Load()
        {
            // Superseded versions are dropped, so only each entry's current version is kept.
            _rollingList = _databaseManager.GetLogbookEntriesForDutyPeriod(RollingListStart, true, DriverId)
                .Where(e => e.RevisionSupersededTimeStamp == null)
                .ToList();
            IsRollingListLoaded = true;
        }

        #endregion

        #region Storing and versions

        public LogbookEntry SaveLogbookEntry(LogbookEntry entry)
        {
            _databaseManager.SaveLogbookEntry(entry);
            // Only the current driver's entries dated from RollingListStart join the list; others
            // are only stored. The period cache is dropped on every save.
            if (entry.Driver == DriverId && entry.EntryTimeStamp >= RollingListStart)
            {
                AddRollingListEntry(entry);
            }

            ResetPeriodData();
            return entry;
        }

        public LogbookEntry GetNextLogbookEntry(LogbookEntry entry, out DateTime currentDateTime)
        {
            currentDateTime = _timeManager.CurrentDateTimeUtc;
            // The entry is saved first so that it sits at its time position in the list. The
            // result is null when the entry is last or not in the list, for example when it
            // belongs to another driver or is dated before the start.
            SaveLogbookEntry(entry);
            var list = RollingList;
            var index = list.ToList().FindIndex(e => e.Id == entry.Id);
            return index >= 0 && index + 1 < list.Count ? list[index + 1] : null;
        }

        public LogbookEntry GetLogbookEntry(string entryId)
        {
            return _databaseManager.GetItem<LogbookEntry>(entryId);
        }

        /// <summary>
        /// The stored entry is superseded at now by a copy with a new id that points back to it.
        /// </summary>
        public LogbookEntry VersionLogbookEntry(string id, DateTime now, RevisionType revisionType, bool overwriteRevisionType = true)
        {
            var original = GetLogbookEntry(id);
            // An unknown id returns null and saves nothing.
            if (original == null)
            {
                return null;
            }

            var version = new LogbookEntry(original)
            {
                Id = Guid.NewGuid().ToString(),
                OriginalEntry = original.OriginalEntry ?? original.Id,
                TimeStamp = now,
                SyncStatus = SyncStatus.Pending,
                RevisionType = overwriteRevisionType ? revisionType : original.RevisionType
            };
            // The original is saved as superseded first, which removes it from the rolling list;
            // the version is then added. Both carry the same time, now.
            original.RevisionSupersededTimeStamp = now;
            SaveLogbookEntry(original);
            return SaveLogbookEntry(version);
        }

        public LogbookEntry InvalidateLogbookEntry(LogbookEntry entry)
        {
            // The returned Remove version stays in the rolling list, since only superseded entries
            // are filtered out. Certification checks and GetPreviousDayLastValidLogbookEntry skip
            // it.
            return VersionLogbookEntry(entry.Id, _timeManager.CurrentDateTimeUtc, RevisionType.Remove);
        }

        /// <summary>
        /// Marks the entry as changed, to be sent again, and tells the handler to reload.
        /// </summary>
        public LogbookEntry UpdateLogbookEntryStatusUpdated(string entryId, EventHandler<UpdateEntryEventArgs> onUpdateEntryEvent = null)
        {
            var entry = GetLogbookEntry(entryId);
            if (entry != null)
            {
                // The entry is changed in place without a new version. The handler is called only
                // when the entry exists; otherwise null is returned.
                entry.SyncStatus = SyncStatus.Pending;
                entry.TimeStamp = _timeManager.CurrentDateTimeUtc;
                SaveLogbookEntry(entry);
                onUpdateEntryEvent?.Invoke(this, new UpdateEntryEventArgs { ReloadEntriesFromDb = true });
            }

            return entry;
        }

        public List<LogbookEntry> GetLogbookEntriesFailedToSync(long? driverId)
        {
            return _databaseManager.GetLogbookEntriesByStatus(driverId, SyncStatus.SyncError).ToList();
        }

        public void DeleteLogbookEntriesAll()
        {
            _databaseManager.DeleteAllRows<LogbookEntry>();
            // The in-memory state is reset after the rows are deleted, so the next read loads an
            // empty list.
            Reset();
        }

        public void SaveLogbookLoginLogoutEntry(LogbookEventType eventType, DateTime? startTime)
        {
            // A system entry with no location, odometer or attributes, timed now unless a start
            // time is given.
            SaveLogbookEntry(CreateNewEntry(eventType, startTime ?? _timeManager.CurrentDateTimeUtc, LogbookEntryType.System, null, null, null));
        }

        public LogbookEntry GetFirstLogbookStateChangeEntry()
        {
            return _databaseManager.GetFirstLogbookStateChangeEntry();
        }

        #endregion

        #region New entries

        /// <summary>
        /// A new entry of the signed-in driver in the current vehicle; it is stored by
        /// SaveLogbookEntry.
        /// </summary>
        public LogbookEntry CreateNewEntry(LogbookEventType eventType, DateTime entryStartTime, LogbookEntryType logbookEntryType, ILocation currentLocation, double? enteredOdo, string attributes, RevisionType revisionType = RevisionType.None, bool isDepotOdometerValue = false)
        {
            // The driver and vehicle are read when the entry is created: Driver is null with
            // nobody signed in, and VehicleRego is null with no current vehicle. EntryTimeStamp is
            // when the event happened; TimeStamp is when the record was made. Device comes from
            // DeviceManager.DeviceID, which is created and stored on first use.
            return new LogbookEntry
            {
                Id = Guid.NewGuid().ToString(),
                Driver = DriverId,
                Device = DeviceManager.DeviceID,
                VehicleRego = _vehicleManager.CurrentVehicle?.Registration,
                EventType = eventType,
                EntryType = logbookEntryType,
                EntryTimeStamp = entryStartTime,
                TimeStamp = _timeManager.CurrentDateTimeUtc,
                Odo = enteredOdo,
                OdometerReadingSource = _vehicleManager.GetOdoReadingSource(enteredOdo, isDepotOdometerValue),
                Latitude = currentLocation?.Latitude,
                Longitude = currentLocation?.Longitude,
                Address = currentLocation?.LocationText,
                ManualAddress = currentLocation?.ManualLocationText,
                Attributes = attributes,
                RevisionType = revisionType,
                SyncStatus = SyncStatus.Pending
            };
        }

        public LogbookEntry CreateLogbookSnapshotEntry(string instanceIdentifier, ILocation location, string snapshotAttributes, DateTime? startDateTime = null)
        {
            var entry = CreateNewEntry(LogbookEventType.Snapshot, startDateTime ?? _timeManager.CurrentDateTimeUtc, LogbookEntryType.System, location, null, snapshotAttributes);
            // A given identifier replaces the random id so the entry matches its snapshot; a null
            // identifier keeps the random id.
            entry.Id = instanceIdentifier ?? entry.Id;
            return entry;
        }

        public LogbookEntry CreateChangeVehicleEntry(string rego, double odoReading, ILocation location)
        {
            var entry = CreateNewEntry(LogbookEventType.ChangeVehicle, _timeManager.CurrentDateTimeUtc, LogbookEntryType.Manual, location, odoReading, null);
            entry.VehicleRego = rego;
            return entry;
        }

        public LogbookEntry CreateLogbookCertifiedEntry(DateTime certifyDateTime, string snapshotIdentifier, byte[] signature = null)
        {
            // Compact JSON: the identifier "S1" gives {"SNAPSHOT_ID":"S1"}.
            var attributes = new JObject { ["SNAPSHOT_ID"] = snapshotIdentifier }.ToString(Newtonsoft.Json.Formatting.None);
            var entry = CreateNewEntry(LogbookEventType.Certified, certifyDateTime, LogbookEntryType.System, null, null, attributes);
            entry.DriverSignature = signature;
            return entry;
        }

        /// <summary>
        /// Off duty from the start of the rolling list, the state of a driver with no entries.
        /// </summary>
        public LogbookEntry CreateDefaultEntry()
        {
            // The entry is created but not saved.
            return CreateNewEntry(LogbookEventType.OffDuty, RollingListStart, LogbookEntryType.System, null, null, null);
        }

        #endregion

        #region Certified days

        public bool IsCertifiedEntry(LogbookEntry entry, DateTime toCheckDate)
        {
            // Days are compared by their terminal-day start, so a certification at 23:30 does not
            // cover 01:00 of the next day. Removed certifications do not count.
            return entry.EventType == LogbookEventType.Certified && entry.RevisionType != RevisionType.Remove
                && _timeManager.GetStartOfTerminalDayInUtc(entry.EntryTimeStamp) == _timeManager.GetStartOfTerminalDayInUtc(toCheckDate);
        }

        public bool IsDayAlreadyCertified(List<LogbookEntry> entries, DateTime toCheckDate)
        {
            return entries.Any(e => IsCertifiedEntry(e, toCheckDate));
        }

        /// <summary>
        /// The past days of the rolling list, with entries, that hold no certified entry.
        /// </summary>
        public List<DateTime> GetUncertifiedDays()
        {
            var entries = RollingList.ToList();
            var today = _timeManager.GetStartOfTerminalDayInUtc(_timeManager.CurrentDateTimeUtc);
            // Only days with a duty-status entry before today's start are considered, one per
            // distinct day start. A day is kept if no certified entry in the rolling list covers
            // it, and days are listed in the order of their entries.
            return entries.Where(e => e.EventType.IsDutyStatus() && e.EntryTimeStamp < today)
                .Select(e => _timeManager.GetStartOfTerminalDayInUtc(e.EntryTimeStamp))
                .Distinct()
                .Where(day => !IsDayAlreadyCertified(entries, day))
                .ToList();
        }

        public List<LogbookEntry> GetAllStateLogbookEntriesForCertify(DateTime? startDateUtc, DateTime? finishDateUtc, long? driverId)
        {
            // A null start reads from the earliest entry, and the finish is exclusive. Only
            // current duty-status versions are kept.
            return _databaseManager.GetLogbookEntriesForDutyPeriod(startDateUtc ?? DateTime.MinValue, true, driverId)
                .Where(e => e.EventType.IsDutyStatus() && e.RevisionSupersededTimeStamp == null && (finishDateUtc == null || e.EntryTimeStamp < finishDateUtc))
                .ToList();
        }

        #endregion

        #region Duty period, days and segments

        /// <summary>
        /// The entries since the last duty period change of the rolling list.
        /// </summary>
        public List<LogbookEntry> PeriodEntryList
        {
            get { return _periodEntryList ?? (_periodEntryList = GetDutyPeriodLogbookEntries(true)); }
        }

        public List<LogbookSegment> DutyPeriodSegments
        {
            // Each read builds new segment objects from the cached entries.
            get { return ToSegments(PeriodEntryList); }
        }

        public List<LogbookEntry> GetDutyPeriodLogbookEntries(bool ascending)
        {
            var entries = RollingList.ToList();
            // FindLastIndex returns -1 when there is no period change, and Math.Max turns that
            // into the whole list. The change entry itself comes first: [A, CDP, B, C] gives [CDP,
            // B, C].
            var start = entries.FindLastIndex(e => e.EventType == LogbookEventType.ChangeDutyPeriod);
            var period = entries.Skip(Math.Max(start, 0)).ToList();
            return ascending ? period : Enumerable.Reverse(period).ToList();
        }

        public List<LogbookEntry> GetEntriesForDay(DateTime dayTerminal)
        {
            // The day's start is taken in local terminal time and converted to UTC before the
            // 24-hour window is applied.
            return FilterEntriesForDay(RollingList, _timeManager.ToUniversalTime(_timeManager.GetStartOfTerminalDayInLocal(dayTerminal)));
        }

        public List<LogbookSegment> GetEntriesForDayAsSegments(DateTime dayTerminal)
        {
            return ToSegments(GetEntriesForDay(dayTerminal));
        }

        public List<LogbookEntry> FilterEntriesForDay(IEnumerable<LogbookEntry> entries, DateTime dayUtc)
        {
            // The window is half-open, [dayUtc, dayUtc + 24h), and the result is sorted by time.
            return entries.Where(e => e.EntryTimeStamp >= dayUtc && e.EntryTimeStamp < dayUtc.AddHours(24)).OrderBy(e => e.EntryTimeStamp).ToList();
        }

        public List<LogbookSegment> GetFilteredLogbookEntries(DateTime date, bool includeEndTime = false)
        {
            // The day is read from the database rather than the rolling list, so it works for days
            // outside the rolling range; superseded versions are dropped.
            var segments = ToSegments(_databaseManager.GetLogbookEntriesByDay(_timeManager.GetStartOfTerminalDayInUtc(date), DriverId)
                .Where(e => e.RevisionSupersededTimeStamp == null).ToList());
            if (!includeEndTime)
            {
                // Segment end times are cleared unless includeEndTime is true.
                segments.ForEach(s => s.EndTime = null);
            }

            return segments;
        }

        public List<LogbookSegment> GetFilteredDayEntriesForView(List<LogbookSegment> entriesToFilter, DateTime dayListStartDate, bool toLocalTime = true)
        {
            var now = _timeManager.CurrentDateTimeUtc;
            var dayEnd = dayListStartDate.AddDays(1);
            // This is an overlap test: a segment running from 22:00 to 02:00 is kept for both
            // days. An open segment ends now. dayListStartDate must use the same clock as the
            // converted times, which is local when toLocalTime is true.
            return entriesToFilter.Where(s =>
                {
                    var start = toLocalTime ? _timeManager.ToLocalDateTime(s.StartTime) : s.StartTime;
                    var end = toLocalTime ? _timeManager.ToLocalDateTime(s.EndTime ?? now) : s.EndTime ?? now;
                    return start < dayEnd && end > dayListStartDate;
                })
                .ToList();
        }

        public LogbookSegment GetPreviousDayLastValidLogbookEntry(IList<LogbookSegment> periodEntries, DateTime processDate)
        {
            // Returns the latest duty-status segment starting before processDate, skipping Remove
            // revisions, or null if there is none.
            return periodEntries.Where(s => s.StartTime < processDate && s.RevisionType != RevisionType.Remove && s.EventType.IsDutyStatus())
                .OrderBy(s => s.StartTime)
                .LastOrDefault();
        }

        /// <summary>
        /// At the start of each terminal day from startOfRangeUtc a synthetic copy of the duty
        /// status then in force is added, unless an entry starts at that moment.
        /// </summary>
        public List<LogbookEntry> PadEntriesWithSyntheticEvents(DateTime startOfRangeUtc, List<LogbookEntry> entries, bool shouldCreateSyntheticsUpToToday = true)
        {
            var result = entries.OrderBy(e => e.EntryTimeStamp).ToList();
            // Padding runs up to now when asked or when the list is empty; otherwise it stops at
            // the last entry's time.
            var end = shouldCreateSyntheticsUpToToday || result.Count == 0 ? _timeManager.CurrentDateTimeUtc : result.Last().EntryTimeStamp;
            // Adding 25 hours and then taking the day start moves to the next terminal day even
            // when a day is 23 to 25 hours long.
            for (var day = _timeManager.GetStartOfTerminalDayInUtc(startOfRangeUtc); day <= end; day = _timeManager.GetStartOfTerminalDayInUtc(day.AddHours(25)))
            {
                // Days before the first duty status get no synthetic entry.
                var state = result.LastOrDefault(e => e.EntryTimeStamp < day && e.EventType.IsDutyStatus());
                // An entry of any type at exactly the day start blocks the synthetic one.
                if (state != null && !result.Any(e => e.EntryTimeStamp == day))
                {
                    // The copy gets a new id, the synthetic flag and no notes, and the list is
                    // re-sorted so later days see it.
                    result.Add(new LogbookEntry(state) { Id = Guid.NewGuid().ToString(), EntryTimeStamp = day, IsSynthetic = true, Notes = null });
                    result = result.OrderBy(e => e.EntryTimeStamp).ToList();
                }
            }

            return result;
        }

        private List<LogbookSegment> ToSegments(List<LogbookEntry> entries)
        {
            // Each segment gets its entry and the next one, with null for the last, so the entries
            // must already be in time order.
            return entries.Select((e, i) => new LogbookSegment(e, i + 1 < entries.Count ? entries[i + 1] : null, _timeManager)).ToList();
        }

        #endregion

        #region Times and odometers

        public List<LogbookEntry> LogbookModelsToLocalTime(List<LogbookEntry> entriesToConvert, TimeZoneInfo timeZone = null)
        {
            // Copies are returned and the originals are left unchanged. Only EntryTimeStamp is
            // converted, using the current time zone when none is given.
            return entriesToConvert.Select(e => new LogbookEntry(e)
            {
                EntryTimeStamp = _timeManager.ToLocalDateTime(e.EntryTimeStamp, timeZone ?? _timeManager.CurrentTimeZoneInfo)
            }).ToList();
        }

        public DateTime GetEntryEndTime(LogbookEntry entry, DateTime? now = null)
        {
            // The rolling list is already time-ordered, so no sort is done.
            return GetEntryEndTime(RollingList.ToList(), entry, now, false);
        }

        /// <summary>
        /// The start of the next entry in the list, or now for the last one.
        /// </summary>
        public DateTime GetEntryEndTime(IList<LogbookEntry> entries, LogbookEntry entry, DateTime? now = null, bool sort = true)
        {
            var ordered = sort ? entries.OrderBy(e => e.EntryTimeStamp).ToList() : entries.ToList();
            var index = ordered.FindIndex(e => e.Id == entry.Id);
            // With entries at 08:00 and 10:00, the 08:00 entry ends at 10:00. The last entry, or
            // one not found, ends at now or at the given now.
            return index >= 0 && index + 1 < ordered.Count ? ordered[index + 1].EntryTimeStamp : now ?? _timeManager.CurrentDateTimeUtc;
        }

        /// <summary>
        /// The odometer of the next entry that has one, else the entry's own.
        /// </summary>
        public double GetEntryEndOdo(LogbookEntry entry)
        {
            var next = RollingList.FirstOrDefault(e => e.EntryTimeStamp > entry.EntryTimeStamp && e.Odo.HasValue);
            // The odometer comes from the next later entry that has one, then the entry's own,
            // then 0.
            return next?.Odo ?? entry.Odo ?? 0;
        }

        /// <summary>
        /// Seconds of rest from the end of the required sleeper berth until the next work; the out
        /// value is the rest after the tagged equivalence entry. Unless simulating, both are kept
        /// on the result.
        /// </summary>
        public double GetRestDurationAfterRequiredSleeperBerth(LastConsecutiveRestDurationResult lastConsecutiveRestDurationResult, out double restDurationAfterTaggedEquivalenceEntry, IList<LogbookEntry> entries = null, bool simulate = false)
        {
            // Entries are sorted by time, whatever order they were passed in.
            var list = (entries ?? RollingList.ToList()).OrderBy(e => e.EntryTimeStamp).ToList();
            var restAfter = RestFrom(list, lastConsecutiveRestDurationResult.RequiredSleeperEndTime);
            restDurationAfterTaggedEquivalenceEntry = RestFrom(list, lastConsecutiveRestDurationResult.EndtimeEntryModel?.EntryTimeStamp);
            if (!simulate)
            {
                // Both rest values are stored on the result only when not simulating; the out
                // value is set either way.
                lastConsecutiveRestDurationResult.RestDurationAfterRequiredSleeper = restAfter;
                lastConsecutiveRestDurationResult.RestDurationAfterTaggedEquivalenceEntry = restDurationAfterTaggedEquivalenceEntry;
            }

            return restAfter;
        }

        private double RestFrom(List<LogbookEntry> ordered, DateTime? from)
        {
            if (from == null)
            {
                // With no start time, the rest is 0 seconds.
                return 0;
            }

            // Rest ends at the first duty-status entry at or after the start that is not rest or
            // finish work, or at now if there is none. From 02:00 to work at 06:30 gives 16200
            // seconds.
            var next = ordered.FirstOrDefault(e => e.EntryTimeStamp >= from && e.EventType.IsDutyStatus() && !e.EventType.IsRestOrFinishWork());
            return ((next?.EntryTimeStamp ?? _timeManager.CurrentDateTimeUtc) - from.Value).TotalSeconds;
        }

        #endregion

        #region Grouping

        public Dictionary<string, LogbookEntry> GroupEntriesById(IEnumerable<LogbookEntry> entries)
        {
            var result = new Dictionary<string, LogbookEntry>();
            foreach (var entry in entries)
            {
                // For a repeated id, the later entry wins.
                result[entry.Id] = entry;
            }

            return result;
        }

        public Dictionary<string, LogbookEntry> GroupEntriesWithNotesById(List<LogbookEntry> entries)
        {
            foreach (var entry in entries)
            {
                // Notes are loaded from the database onto the passed objects themselves, replacing
                // any notes they had.
                entry.Notes = _databaseManager.GetAllLogbookNotesByEntryId(entry.Id).ToList();
            }

            return GroupEntriesById(entries);
        }

        #endregion
    }
}
