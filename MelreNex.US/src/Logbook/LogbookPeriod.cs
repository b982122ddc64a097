/*
 * Describes a driver's logbook period twice: an interface with four core fields, and a stored
 * class that adds a snapshot string, day totals, a violation count, device, entry count and
 * timestamps.
 */
using System;
using MelreNex.US.BaseModels;

namespace MelreNex.US.Logbook
{
    /// <summary>
    /// A driver's logbook period, from StartDate to EndDate (open while EndDate is null).
    /// </summary>
    public interface ILogbookPeriod : IBaseUuidModel
    {
        long? Driver { get; set; }
        DateTime StartDate { get; set; }
        DateTime? EndDate { get; set; }
        SyncStatus SyncStatus { get; set; }
    }

    /// <summary>
    /// Members beyond the interface's four, such as PeriodSnapshot and the totals, are reachable
    /// only through this class type.
    /// </summary>
    public class LogbookPeriod : BaseUuidModel, ILogbookPeriod
    {
        public long? Driver { get; set; }
        public string PeriodSnapshot { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public SyncStatus SyncStatus { get; set; }

        /// <summary>
        /// Still present next to SyncStatus; the Obsolete mark makes any read or write raise a
        /// compiler warning.
        /// </summary>
        [Obsolete("Should use SyncStatus instead")]
        public LogbookStatus Status { get; set; }

        public DateTime CreatedTimeStamp { get; set; }
        public DateTime ModifiedTimeStamp { get; set; }
        public DateTime? FirstStartWork { get; set; }
        public int? TotaWorkTime { get; set; }
        public int? TotaBreakTime { get; set; }
        public int? NumberOfViolations { get; set; }
        public string Device { get; set; }
        public long EntryCount { get; set; }
    }
}
