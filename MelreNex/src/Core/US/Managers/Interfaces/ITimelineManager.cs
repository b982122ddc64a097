using System.Collections.Generic;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.ViewModels.Model;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Managers.Interfaces
{
    /// <summary>
    /// The duty-status timelines of the current and past days, with their markers.
    /// </summary>
    public interface ITimelineManager
    {
        List<LogbookSegment> TimelineEntryList { get; }

        string[] StatusList { get; }

        IList<LogbookMarkerModel> MarkersList { get; }

        IEnumerable<LogbookSegment> ViolationMarkersList { get; }

        IList<PeriodTimelinesListItem> Timelines { get; }

        void ForceUpdatePeriodTimeLines();
    }
}
