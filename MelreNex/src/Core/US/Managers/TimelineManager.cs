/*
 * Builds the data behind the duty-status timelines from the rolling list of logbook entries and
 * the violations in effect. Update converts the entries to segments, makes a marker at the start
 * of each duty-status segment, converts the violations, and builds eight day timelines counting
 * back from today in local time. It runs on a thread-pool thread after every
 * RuleStateUpdatedMessage and then publishes TimelineHaveBeenUpdatedMessage, and the public lists
 * build themselves on first read. One lock guards all four lists, so each read returns a list from
 * a finished build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Utils.Converters;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.Core.US.ViewModels.Model;
using MelreNex.US.Base;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The duty-status timelines of the rolling list: its segments, a marker where each duty status
    /// starts, the violations, and one timeline for each of the last eight days in local time. They
    /// are built again after each rules run, and then TimelineHaveBeenUpdatedMessage is published.
    /// </summary>
    public class TimelineManager : ITimelineManager
    {
        /// <summary>
        /// Range(0, 8) below gives today and the seven days before it.
        /// </summary>
        private const int PeriodDays = 8;

        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookViolationManager _logbookViolationManager;
        private readonly ITimeManager _timeManager;
        private readonly ICommonFunctions _commonFunctions;
        private readonly IMvxMessenger _mvxMessenger;
        /// <summary>
        /// Kept in a field because MvvmCross messenger subscriptions are weak by default and end
        /// once their token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _ruleStateUpdatedMessageToken;
        /// <summary>
        /// A Monitor lock, which is reentrant: Built holds it while calling Update, and Update
        /// takes it again.
        /// </summary>
        private readonly object _lock = new object();

        private List<LogbookSegment> _timelineEntryList;
        private List<LogbookMarkerModel> _markersList;
        private List<LogbookSegment> _violationMarkersList;
        private List<PeriodTimelinesListItem> _timelines;

        public TimelineManager(ILogbookEntryManager logbookEntryManager, ILogbookViolationManager logbookViolationManager, ITimeManager timeManager,
            ICommonFunctions commonFunctions, IMvxMessenger mvxMessenger)
        {
            _logbookEntryManager = logbookEntryManager;
            _logbookViolationManager = logbookViolationManager;
            _timeManager = timeManager;
            _commonFunctions = commonFunctions;
            _mvxMessenger = mvxMessenger;

            _ruleStateUpdatedMessageToken = _mvxMessenger.SubscribeOnThreadPoolThread<RuleStateUpdatedMessage>(message => ForceUpdatePeriodTimeLines());
        }

        /// <summary>
        /// The timeline's rows, one label for each duty status: OFF, SB, D and ON.
        /// </summary>
        public string[] StatusList { get; } = new[] { LogbookEventType.OffDuty, LogbookEventType.SleeperBed, LogbookEventType.Driving, LogbookEventType.OnDuty }
            .Select(s => s.GetDescription())
            .ToArray();

        public List<LogbookSegment> TimelineEntryList => Built(() => _timelineEntryList);

        public IList<LogbookMarkerModel> MarkersList => Built(() => _markersList);

        public IEnumerable<LogbookSegment> ViolationMarkersList => Built(() => _violationMarkersList);

        public IList<PeriodTimelinesListItem> Timelines => Built(() => _timelines);

        public void ForceUpdatePeriodTimeLines()
        {
            Update();
            // Published after Update has released the lock, so subscribers that read the lists are
            // not blocked by this build.
            _mvxMessenger.Publish(new TimelineHaveBeenUpdatedMessage(this));
        }

        private T Built<T>(Func<T> list)
        {
            lock (_lock)
            {
                // _timelines is assigned last in Update, so while it is null nothing has been
                // built, and the first read of any list builds all four.
                if (_timelines == null)
                {
                    Update();
                }

                return list();
            }
        }

        private void Update()
        {
            lock (_lock)
            {
                // Synthetic entries are left out of the segments, the markers and the day
                // timelines.
                var entries = _logbookEntryManager.RollingList.Where(e => !e.IsSynthetic).ToList();
                _timelineEntryList = LogbookEntryConverter.Convert(entries, true, _commonFunctions, _timeManager);
                _markersList = _timelineEntryList.Where(s => s.EventType.IsDutyStatus()).Select(Marker).ToList();
                // Violations are read from the first kept entry's time, or from StartDateTime when
                // the rolling list has no such entry.
                var violations = _logbookViolationManager.GetViolationsFromDate(entries.FirstOrDefault()?.EntryTimeStamp ?? _timeManager.StartDateTime);
                _violationMarkersList = LogbookEntryConverter.Convert(violations, false, _timeManager);

                // today is the start of the current day in local time, and day i is today minus i
                // days.
                var today = _timeManager.GetStartOfTerminalDayInLocal(_timeManager.CurrentDateTimeUtc);
                _timelines = Enumerable.Range(0, PeriodDays).Select(i => Timeline(today.AddDays(-i), entries)).ToList();
            }
        }

        /// <summary>
        /// A day's timeline starts with the duty status carried over from the day before.
        /// </summary>
        private PeriodTimelinesListItem Timeline(DateTime dayLocal, List<LogbookEntry> entries)
        {
            var daySegments = _timelineEntryList.GetSegmentsForDay(dayLocal).ToList();
            var carriedOver = _timelineEntryList.GetPrevious(dayLocal);
            var markers = daySegments.Where(s => s.EventType.IsDutyStatus()).Select(Marker).ToList();
            // When the status from before the day exists, its marker goes first, at dayLocal, so
            // the day's first row shows the status already running.
            if (carriedOver != null)
            {
                markers.Insert(0, new LogbookMarkerModel { Time = dayLocal, Status = carriedOver.EventType.GetDescription() });
            }

            // The day's start in UTC is used for the certification check.
            var dayUtc = _timeManager.ToUniversalTime(dayLocal);
            return new PeriodTimelinesListItem
            {
                TimelineDateTime = dayLocal,
                TimelineDateTimeInUtc = dayUtc,
                LogbookEntryId = daySegments.FirstOrDefault()?.ID,
                IsCertified = _logbookEntryManager.IsDayAlreadyCertified(entries, dayUtc),
                StatusList = StatusList,
                MarkersList = markers,
                ViolationsList = _violationMarkersList.GetSegmentsForDay(dayLocal).ToList()
            };
        }

        private static LogbookMarkerModel Marker(LogbookSegment segment)
        {
            return new LogbookMarkerModel { Time = segment.StartTime, Status = segment.EventType.GetDescription() };
        }
    }
}
