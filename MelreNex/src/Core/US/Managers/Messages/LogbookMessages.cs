using System;
using System.Collections.Generic;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;
using MelreNex.US.Vehicle;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers.Messages
{
    /// <summary>
    /// Violations found by a rules run, tied to the start of the driving window.
    /// </summary>
    public class RuleViolationsHaveBeenAddedMessage : MvxMessage
    {
        public RuleViolationsHaveBeenAddedMessage(object sender, List<LogbookViolation> violations, DateTime? windowStart) : base(sender)
        {
            Violations = violations;
            WindowStart = windowStart;
        }

        public List<LogbookViolation> Violations { get; set; }
        public DateTime? WindowStart { get; set; }
    }

    /// <summary>
    /// The timeline manager has new status, marker and timeline lists.
    /// </summary>
    public class TimelineHaveBeenUpdatedMessage : MvxMessage
    {
        public TimelineHaveBeenUpdatedMessage(object sender) : base(sender)
        {
        }
    }

    /// <summary>
    /// Notes were added to or removed from an entry.
    /// </summary>
    public class EntryNotesUpdatedMessage : MvxMessage
    {
        public EntryNotesUpdatedMessage(object sender) : base(sender)
        {
        }
    }

    /// <summary>
    /// The driver certified one or more days.
    /// </summary>
    public class EntriesCertifiedMessage : MvxMessage
    {
        public EntriesCertifiedMessage(object sender) : base(sender)
        {
        }
    }

    /// <summary>
    /// The executor heartbeat, carrying the current UTC time.
    /// </summary>
    public class TimerUpdatedMessage : MvxMessage
    {
        public TimerUpdatedMessage(object sender, DateTime nowUtc) : base(sender)
        {
            NowUtc = nowUtc;
        }

        public DateTime NowUtc { get; }
    }

    /// <summary>
    /// The vehicle found by AutoPopulateDistanceReadingTask, or null.
    /// </summary>
    public class AutoPopulateDistanceReadingTaskCompleteMessage : MvxMessage
    {
        public AutoPopulateDistanceReadingTaskCompleteMessage(object sender) : base(sender)
        {
        }

        public VehicleModel Result { get; set; }
    }

    /// <summary>
    /// An edit of an entry submitted by the driver, to be applied by the manual entry manager.
    /// </summary>
    public class PendingEditedEntryMessage : MvxMessage
    {
        public PendingEditedEntryMessage(object sender, PendingEntryUpdate pendingEntryUpdate, ManualEntryMode manualEntryMode, RevisionType revisionType, bool isPersonalConveyance, bool isEditingPendingEntry) : base(sender)
        {
            PendingEntryUpdate = pendingEntryUpdate;
            ManualEntryMode = manualEntryMode;
            RevisionType = revisionType;
            IsPersonalConveyance = isPersonalConveyance;
            IsEditingPendingEntry = isEditingPendingEntry;
        }

        public PendingEntryUpdate PendingEntryUpdate { get; }
        public ManualEntryMode ManualEntryMode { get; }
        public RevisionType RevisionType { get; }
        public bool IsPersonalConveyance { get; }
        public bool IsEditingPendingEntry { get; }
    }

    /// <summary>
    /// Driver actions to add, such as certifying the days given.
    /// </summary>
    public class AddDriverActionsMessage : MvxMessage
    {
        public AddDriverActionsMessage(object sender) : base(sender)
        {
        }
    }
}
