using System;
using System.Collections.Generic;
using MelreNex.US.BaseModels;
using MelreNex.US.Repository.Attributes;
using MelreNex.US.Vehicle;
using Newtonsoft.Json;

namespace MelreNex.US.Logbook
{
    /// <summary>
    /// One stored logbook entry. Notes, IsPendingEntry and IsSynthetic describe it on screen and
    /// in a rules run and are not stored with it.
    /// </summary>
    public class LogbookEntry : BaseUuidModel, ILogbookEntry
    {
        public LogbookEntry()
        {
        }

        /// <summary>
        /// A copy of every field; the notes list is a new list of the same notes.
        /// </summary>
        public LogbookEntry(LogbookEntry entry)
        {
            Id = entry.Id;
            Driver = entry.Driver;
            Period = entry.Period;
            Device = entry.Device;
            Sequence = entry.Sequence;
#pragma warning disable 618
            Status = entry.Status;
#pragma warning restore 618
            Vehicle = entry.Vehicle;
            VehicleRego = entry.VehicleRego;
            Order = entry.Order;
            SyncStatus = entry.SyncStatus;
            EventType = entry.EventType;
            EntryType = entry.EntryType;
            EntryTimeStamp = entry.EntryTimeStamp;
            Odo = entry.Odo;
            Latitude = entry.Latitude;
            Longitude = entry.Longitude;
            TimeStamp = entry.TimeStamp;
            DepotStatus = entry.DepotStatus;
            Attributes = entry.Attributes;
            Address = entry.Address;
            ManualAddress = entry.ManualAddress;
            RevisionType = entry.RevisionType;
            RevisionEditor = entry.RevisionEditor;
            OriginalEntry = entry.OriginalEntry;
            RevisionSupersededTimeStamp = entry.RevisionSupersededTimeStamp;
            DriverSignature = entry.DriverSignature;
            OdometerReadingSource = entry.OdometerReadingSource;
            IsPendingEntry = entry.IsPendingEntry;
            IsSynthetic = entry.IsSynthetic;
            Notes = entry.Notes == null ? null : new List<LogbookNote>(entry.Notes);
        }

        public long? Driver { get; set; }
        public string Period { get; set; }
        public string Device { get; set; }
        public long Sequence { get; set; }

        [Obsolete("Should use SyncStatus instead")]
        public LogbookStatus Status { get; set; }

        public string Vehicle { get; set; }
        public string VehicleRego { get; set; }
        public int Order { get; set; }
        public SyncStatus SyncStatus { get; set; }
        public LogbookEventType EventType { get; set; }
        public LogbookEntryType EntryType { get; set; }
        public DateTime EntryTimeStamp { get; set; }
        public double? Odo { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public DateTime? TimeStamp { get; set; }
        public LogbookEntryDepotStatus DepotStatus { get; set; }
        public string Attributes { get; set; }
        public string Address { get; set; }
        public string ManualAddress { get; set; }
        public RevisionType RevisionType { get; set; }
        public string RevisionEditor { get; set; }
        public string OriginalEntry { get; set; }
        public DateTime? RevisionSupersededTimeStamp { get; set; }
        public byte[] DriverSignature { get; set; }
        public OdometerReadingSourceEnum OdometerReadingSource { get; set; }

        /// <summary>
        /// An edit waiting to be applied, shown beside the stored entries.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public bool IsPendingEntry { get; set; }

        /// <summary>
        /// Made for a rules run or a display, for instance at the start of a day; never stored.
        /// </summary>
        [Ignore]
        [JsonIgnore]
        public bool IsSynthetic { get; set; }

        [Ignore]
        public List<LogbookNote> Notes { get; set; }
    }
}
