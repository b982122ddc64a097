/*
 * Two record classes for the old logbook storage: one for entries and one for notes that carry a
 * LogId. Both are plain IBaseModel property bags with no behaviour. DatabaseManager gives each a
 * table named after its class, with one column per public read-write property, and stores nullable
 * values as null.
 */
using System;
using MelreNex.US.BaseModels;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// A logbook entry as stored before database version 2; DataMigrationManager moves it to LogbookEntry.
    /// </summary>
    [Obsolete("Use LogbookEntry instead.")]
    public class LogbookModel : IBaseModel
    {
        /// <summary>
        /// No repository attribute marks ID as the key, so DatabaseManager treats it as an ordinary
        /// column and each save adds a new row.
        /// </summary>
        public int ID { get; set; }
        public long? DepotId { get; set; }
        public long PeriodId { get; set; }
        public long? DepotPeriodId { get; set; }
        public string DeviceId { get; set; }
        public string VehicleRego { get; set; }
        public int OrderHint { get; set; }
        public LogbookStatus Status { get; set; }
        public LogbookEventType EventType { get; set; }
        public LogbookEntryType EntryType { get; set; }
        public DateTime? StartTime { get; set; }
        public double? OdoReading { get; set; }
        public double? OdoReadingStart { get; set; }
        public double? StartLatitude { get; set; }
        public double? StartLongitude { get; set; }
        public DateTime? ModifiedTimeStamp { get; set; }
        public DateTime? CreatedTimeStamp { get; set; }
        public LogbookEntryDepotStatus DepotStatus { get; set; }
        public string Attributes { get; set; }
        public string LocationText { get; set; }
        public string ManualLocationText { get; set; }
        /// <summary>
        /// Mapped to a blob column; the enum properties above map to integers and the dates to
        /// ticks.
        /// </summary>
        public byte[] DriverSignatureContent { get; set; }
    }

    /// <summary>
    /// A note as stored before database version 2; DataMigrationManager moves it to LogbookNote.
    /// </summary>
    [Obsolete("Use LogbookNote instead.")]
    public class LogbookNoteModel : IBaseModel
    {
        public int ID { get; set; }
        public long LogId { get; set; }
        public DateTime CreatedTimeStamp { get; set; }
        public string Note { get; set; }
        public LogbookNoteType NoteType { get; set; }
        public double? Longitude { get; set; }
        public double? Latitude { get; set; }
    }
}
