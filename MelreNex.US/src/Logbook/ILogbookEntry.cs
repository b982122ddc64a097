/*
 * One logbook record keyed by UUID. It holds what happened (event and entry type), when, where,
 * and on which vehicle and odometer reading. It also carries its sync and depot state, revision
 * fields (type, editor, original entry, superseded time) and an optional signature.
 */
using System;
using MelreNex.US.BaseModels;

namespace MelreNex.US.Logbook
{
    public interface ILogbookEntry : IBaseUuidModel
    {
        string Period { get; set; }
        string Device { get; set; }
        long Sequence { get; set; }

        /// <summary>
        /// Kept but obsolete; new code reads and writes SyncStatus.
        /// </summary>
        [Obsolete("Should use SyncStatus instead")]
        LogbookStatus Status { get; set; }

        string Vehicle { get; set; }
        string VehicleRego { get; set; }
        int Order { get; set; }
        SyncStatus SyncStatus { get; set; }
        LogbookEventType EventType { get; set; }
        LogbookEntryType EntryType { get; set; }
        DateTime EntryTimeStamp { get; set; }
        double? Odo { get; set; }
        double? Latitude { get; set; }
        double? Longitude { get; set; }
        DateTime? TimeStamp { get; set; }
        LogbookEntryDepotStatus DepotStatus { get; set; }
        string Attributes { get; set; }
        string Address { get; set; }
        string ManualAddress { get; set; }
        RevisionType RevisionType { get; set; }
        string RevisionEditor { get; set; }
        string OriginalEntry { get; set; }
        DateTime? RevisionSupersededTimeStamp { get; set; }
        byte[] DriverSignature { get; set; }
    }

    /// <summary>
    /// NonFinal is 0, so an unset DepotStatus reads as the state the driver can still edit.
    /// </summary>
    public enum LogbookEntryDepotStatus
    {
        // Can be edited by driver
        NonFinal,

        // Driver can't edit
        Final,

        // depot has updated it
        Valid,
        Invalid,
        Pending
    }
}
