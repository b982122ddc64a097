/*
 * Creates, stores, reads and versions the signed-in driver's logbook violations through
 * IDatabaseManager. New violations start Pending for both sync and depot. Stored rows are not
 * edited in place: VersionLogbookViolation stamps the stored row as superseded and saves a copy
 * with a new id, and reads keep only the rows IsInEffect accepts. The duty-period list is cached
 * in _dutyPeriodViolations: it is loaded on first read, rebuilt by Update, and dropped by Reset
 * and by both bulk changes so that the next read queries again. The remaining methods turn
 * violation types and attribute strings into the notes shown to the driver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Utils;
using MelreNex.US.Driver;
using MelreNex.US.Logbook;
using MelreNex.US.Time;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The signed-in driver's violations, stored through IDatabaseManager. A violation in effect
    /// is neither superseded by a later version nor removed.
    /// </summary>
    public class LogbookViolationManager : ILogbookViolationManager
    {
        private readonly IDatabaseManager _databaseManager;
        private readonly IDriverManager _driverManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ITimeManager _timeManager;
        /// <summary>
        /// Cache behind DutyPeriodViolations, where null means not loaded. Single saves and
        /// versions leave it as it is; only Reload fills it, and Reset, including the calls from
        /// the bulk methods, clears it.
        /// </summary>
        private List<LogbookViolation> _dutyPeriodViolations;

        public LogbookViolationManager(IDatabaseManager databaseManager, IDriverManager driverManager, ILogbookEntryManager logbookEntryManager, ITimeManager timeManager)
        {
            _databaseManager = databaseManager;
            _driverManager = driverManager;
            _logbookEntryManager = logbookEntryManager;
            _timeManager = timeManager;
        }

        /// <summary>
        /// The driver key stamped on new violations and used to filter reads: the current driver's
        /// DepotId, or null when no driver is signed in.
        /// </summary>
        private long? DriverId => _driverManager.CurrentDriver?.DepotId;

        /// <summary>
        /// A row counts only while nothing has superseded it and it is not a Remove version, so
        /// removing a violation hides both the row it replaced and the Remove version itself.
        /// </summary>
        private static bool IsInEffect(LogbookViolation violation) => violation.RevisionSupersededTimeStamp == null && violation.RevisionType != RevisionType.Remove;

        /// <summary>
        /// EntryTimeStamp is when the violation happened and TimeStamp is when the record was made;
        /// now defaults to the current UTC time, and a caller can pass its own.
        /// </summary>
        public LogbookViolation CreateLogbookViolation(LogbookViolationType violationType, DateTime violationDateTime, DateTime? now = null)
        {
            return new LogbookViolation
            {
                Id = Guid.NewGuid().ToString(),
                Driver = DriverId,
                Device = DeviceManager.DeviceID,
                EntryTimeStamp = violationDateTime,
                LogbookViolationType = violationType,
                TimeStamp = now ?? _timeManager.CurrentDateTimeUtc,
                SyncStatus = SyncStatus.Pending,
                DepotStatus = LogbookViolationDepotStatus.Pending
            };
        }

        public LogbookViolation AddAndSaveViolation(DateTime violationTime, LogbookViolationType violationType)
        {
            // Returns what SaveLogbookViolation returns, not the object built here.
            return _databaseManager.SaveLogbookViolation(CreateLogbookViolation(violationType, violationTime));
        }

        public List<LogbookViolation> GetViolationsFromDate(DateTime startDateTime)
        {
            // The database returns the driver's rows from the start date onward, and rows that
            // were versioned away or removed are filtered out here.
            return _databaseManager.GetLogbookViolationsFromStartDate(startDateTime, DriverId).Where(IsInEffect).ToList();
        }

        /// <summary>
        /// The violations in effect since the start of the duty period, read again by Update.
        /// </summary>
        public IEnumerable<LogbookViolation> DutyPeriodViolations => _dutyPeriodViolations ?? Reload();

        public void Update()
        {
            Reload();
        }

        public void Reset()
        {
            _dutyPeriodViolations = null;
        }

        private List<LogbookViolation> Reload()
        {
            // The period starts at the first entry of PeriodEntryList; with no entries,
            // DateTime.MinValue makes the query take every violation in effect.
            var periodStart = _logbookEntryManager.PeriodEntryList.FirstOrDefault()?.EntryTimeStamp ?? DateTime.MinValue;
            return _dutyPeriodViolations = GetViolationsFromDate(periodStart);
        }

        /// <summary>
        /// The stored violation is superseded at now by a copy with a new id that points back to
        /// it.
        /// </summary>
        public LogbookViolation VersionLogbookViolation(string id, DateTime now, RevisionType revisionType, bool overwriteRevisionType = true)
        {
            var original = _databaseManager.GetItem<LogbookViolation>(id);
            if (original == null)
            {
                return null;
            }

            // The version starts from a second read of the same row and then gets a new id and
            // timestamp, while original is stamped as superseded below.
            var version = _databaseManager.GetItem<LogbookViolation>(id);
            version.Id = Guid.NewGuid().ToString();
            // OriginalEntry always points at the first row of the chain: versioning A gives B
            // pointing to A, and versioning B gives C pointing to A again, not to B.
            version.OriginalEntry = original.OriginalEntry ?? original.Id;
            version.TimeStamp = now;
            version.SyncStatus = SyncStatus.Pending;
            // With overwriteRevisionType false, the version keeps the original's revision type and
            // revisionType is ignored.
            version.RevisionType = overwriteRevisionType ? revisionType : original.RevisionType;
            original.RevisionSupersededTimeStamp = now;
            // The original is saved before the version, and both use the same now, so the
            // superseded time equals the version's TimeStamp.
            _databaseManager.SaveLogbookViolation(original);
            return _databaseManager.SaveLogbookViolation(version);
        }

        public int InvalidateAndVersionViolationsAfterDateTime(DateTime startTime)
        {
            var violations = GetViolationsFromDate(startTime);
            var now = _timeManager.CurrentDateTimeUtc;
            // Every removal shares one now; each violation in effect gets a Remove version, so
            // afterwards neither the old rows nor their new versions are in effect.
            violations.ForEach(v => VersionLogbookViolation(v.Id, now, RevisionType.Remove));
            // The cached duty-period list may still hold the removed rows, so it is dropped.
            Reset();
            // The count is of the violations read before versioning, which equals the number of
            // violations removed.
            return violations.Count;
        }

        public void DeleteAllLogbookViolations()
        {
            _databaseManager.DeleteAllRows<LogbookViolation>();
            // Without this, the cache would still list the deleted rows.
            Reset();
        }

        public List<LogbookViolation> GetLogbookViolationsFailedToSync(long? driverId)
        {
            // Uses the driver id as given rather than the signed-in driver, and does not filter
            // with IsInEffect.
            return _databaseManager.GetLogbookViolationsBySyncStatus(driverId, SyncStatus.SyncError).ToList();
        }

        public List<LogbookViolation> FilterForDay(IEnumerable<LogbookViolation> violations, DateTime dayUtc)
        {
            // The day is the half-open UTC range from dayUtc up to dayUtc plus 24 hours: for
            // dayUtc at 00:00, a violation at 23:59:59 counts, and one at the next 00:00 belongs
            // to the next day.
            return violations.Where(IsInEffect).Where(v => v.EntryTimeStamp >= dayUtc && v.EntryTimeStamp < dayUtc.AddHours(24)).ToList();
        }

        public string GetViolationSystemNote(LogbookViolationType violationType)
        {
            // Any type not listed falls through to the general note.
            switch (violationType)
            {
                case LogbookViolationType.Driving:
                    return "Driving limit exceeded";
                case LogbookViolationType.DrivingWindow:
                    return "Driving after the end of the duty window";
                case LogbookViolationType.DrivingWithoutRest:
                    return "Driving without the required break";
                case LogbookViolationType.DutyPeriod:
                    return "Duty limit of the period exceeded";
                case LogbookViolationType.ExceededWeekDutyTime:
                    return "Weekly duty limit exceeded";
                default:
                    return "Hours of service exceeded";
            }
        }

        /// <summary>
        /// The driving without rest text names the rule's break limits.
        /// </summary>
        public string GetViolationTypeText(LogbookRuleModel currentRule, LogbookViolationType violationType)
        {
            // Only driving without rest, with a rule given, gets the rule-based text. The rule's
            // fields are seconds, so a DurationBeforeMinBreak of 28800 becomes an 8-hour TimeSpan
            // and a MinBreak of 1800 a 30-minute one before ToHours and ToMinutes format them.
            return violationType == LogbookViolationType.DrivingWithoutRest && currentRule != null
                ? $"{TimeSpan.FromSeconds(currentRule.DurationBeforeMinBreak).ToHours()} hr driving without a {TimeSpan.FromSeconds(currentRule.MinBreak).ToMinutes()} min break"
                : GetViolationSystemNote(violationType);
        }

        /// <summary>
        /// The note for the VIOLATION_TYPE the attributes hold, or null.
        /// </summary>
        public string GetViolationTextAttribute(string attributes)
        {
            var depotType = LogbookAttributes.GetValue(attributes, "VIOLATION_TYPE");
            // A missing VIOLATION_TYPE gives null; otherwise FromDepotType maps the depot's value
            // to a violation type.
            return depotType == null ? null : GetViolationSystemNote(depotType.FromDepotType());
        }

        /// <summary>
        /// The same note, only for duty limit violations.
        /// </summary>
        public string GetDutyPeriodViolationTextAttribute(string attributes)
        {
            var depotType = LogbookAttributes.GetValue(attributes, "VIOLATION_TYPE");
            // Only ON_DUTY and WEEK_DUTY pass; any other value, or none, gives null.
            return depotType == "ON_DUTY" || depotType == "WEEK_DUTY" ? GetViolationTextAttribute(attributes) : null;
        }
    }
}
