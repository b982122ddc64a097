/*
 * Holds one duty-status change as a logbook event: its kind is fixed at construction, while its
 * id, time and synthetic flag can still be set.
 */
using System;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// A duty-status change of the driver at a time.
    /// </summary>
    public class LogbookEntryEvent : ILogbookEvent
    {
        public LogbookEntryEvent(LogbookEntryEventType entryEventType, DateTime eventTimeStamp, string id, bool syntheticEventBecauseOriginalWasRolledOutOfDutyPeriod)
        {
            EntryEventType = entryEventType;
            EventTimeStamp = eventTimeStamp;
            Id = id;
            SyntheticEventBecauseOriginalWasRolledOutOfDutyPeriod = syntheticEventBecauseOriginalWasRolledOutOfDutyPeriod;
        }

        /// <summary>
        /// Get-only, so the kind of change cannot be altered after construction, on this event or
        /// on any copy.
        /// </summary>
        public LogbookEntryEventType EntryEventType { get; }
        public string Id { get; set; }
        public DateTime EventTimeStamp { get; set; }
        public LogbookEventTypeEnum EventType => LogbookEventTypeEnum.Entry;
        public bool SyntheticEventBecauseOriginalWasRolledOutOfDutyPeriod { get; set; }

        public ILogbookEvent DeepCopy()
        {
            // A shallow copy is enough here: the event holds no list, and EntryEventType cannot be
            // reassigned on either copy.
            return (ILogbookEvent)MemberwiseClone();
        }
    }
}
