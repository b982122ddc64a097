using System;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// The break limits of the rule in force, each in seconds.
    /// </summary>
    public class LogbookRuleModel
    {
        /// <summary>
        /// Driving or duty time after which a minimum break is due.
        /// </summary>
        public double DurationBeforeMinBreak { get; set; }

        public double MinBreak { get; set; }

        /// <summary>
        /// Rest that starts a new duty period.
        /// </summary>
        public double MinBreakAfterPeriod { get; set; }

        /// <summary>
        /// Rest that satisfies the daily rest.
        /// </summary>
        public double MinBreakAfterDay { get; set; }
    }

    /// <summary>
    /// A marker drawn on a duty-status timeline: the local time a duty status starts, and its
    /// label in the timeline's status list.
    /// </summary>
    public class LogbookMarkerModel
    {
        public DateTime Time { get; set; }
        public string Status { get; set; }
    }
}
