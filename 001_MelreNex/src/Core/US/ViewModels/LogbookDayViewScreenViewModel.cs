using MelreNex.Core.US.ViewModels.Model;
using MelreNex.US.MVVM;

namespace MelreNex.Core.US.ViewModels
{
    /// <summary>
    /// One day of the logbook, opened from the period timelines with that day's row.
    /// </summary>
    public class LogbookDayViewScreenViewModel : BaseViewModel
    {
        public PeriodTimelinesListItem Day { get; private set; }

        public void Init(PeriodTimelinesListItem day)
        {
            Day = day;
        }
    }
}
