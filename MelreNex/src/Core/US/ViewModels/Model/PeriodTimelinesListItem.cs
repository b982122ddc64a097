/*
 * View-model row for one timeline in a period list, holding two timestamps, the related logbook
 * entry and action ids, display flags, and lists of status strings, markers and violation
 * segments. The properties carry no logic, so nothing here keeps the UTC and non-UTC timestamps
 * consistent.
 */
using System;
using System.Collections.Generic;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.ViewModels.Model
{
    public class PeriodTimelinesListItem
    {
        public DateTime TimelineDateTimeInUtc { get; set; }

        public DateTime TimelineDateTime { get; set; }

        public string LogbookEntryId { get; set; }

        public bool IsCertified { get; set; }

        public bool IsDateLookup { get; set; }

        public bool ShouldShowChangeLog { get; set; }
        public bool IsNotEditable { get; set; }

        public bool IsActionFromDac { get; set; }

        public string ActionId { get; set; }

        /// <summary>
        /// Remarks default to allowed, while every other flag starts false and the collections
        /// start null.
        /// </summary>
        private bool _allowRemarks = true;
        public bool AllowRemarks
        {
            get { return _allowRemarks; }
            set
            {
                _allowRemarks = value;
            }
        }

        public string[] StatusList { get; set; }

        public IList<LogbookMarkerModel> MarkersList { get; set; }

        public IList<LogbookSegment> ViolationsList { get; set; }
    }
}
