using System;
using MelreNex.US.BaseModels;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// A certified day's snapshot, found again by its Identifier.
    /// </summary>
    public class LogbookSnapshotModel : BaseAutoIncrementModel
    {
        public string Identifier { get; set; }
    }

    /// <summary>
    /// One activity of a snapshot, as it stood when the day was certified.
    /// </summary>
    public class LogbookSnapshotActivityModel : BaseAutoIncrementModel
    {
        public int SnapshotId { get; set; }
        public string EventType { get; set; }
        public string EventSubType { get; set; }
        public string EntryType { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string ReadableLocation { get; set; }
        public string ReadableLocationExtra { get; set; }
        public int OrderHint { get; set; }
        public double? OdometerReading { get; set; }
        public string VehicleReg { get; set; }
        public double? Longitude { get; set; }
        public double? Latitude { get; set; }
        public int DurationMinutes { get; set; }
        public int WorkDurationMinutes { get; set; }
    }
}
