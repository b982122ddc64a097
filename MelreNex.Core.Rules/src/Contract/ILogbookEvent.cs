/*
 * Defines what every logbook event exposes: an id, a timestamp, a read-only type, a deep copy and
 * a synthetic-event flag.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    public interface ILogbookEvent
    {
        string Id { get; set; }
        DateTime EventTimeStamp { get; set; }
        LogbookEventTypeEnum EventType { get; }
        ILogbookEvent DeepCopy();

        bool SyntheticEventBecauseOriginalWasRolledOutOfDutyPeriod { get; set; }
    }

}
