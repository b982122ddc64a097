/*
 * Merges three event streams (logbook entries, rule-set user events and system events) into one
 * cursor that steps from event timestamp to event timestamp, up to a fixed request end time.
 * Initialise must run first, because every other member dereferences the stream fields it sets.
 * MoveToNextTime saves the current time, gathers the current and next events of all three streams,
 * and jumps to the earliest candidate time after the current one, capped at the end time. HasMore
 * compares that saved time with the new one. Markers and resets move all three streams and the
 * clock together, and the rule-set queries read the system and user streams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.EventStream
{
    public class RuleSetTimeBasedStream : IRuleSetTimeBasedStream, IQueryableRuleSetTimeBasedStream
    {
        private IRuleSetEventStream<LogbookEntryEvent> _entryStream;
        private IRuleSetEventStream<ExecutorRuleSetUserEvent> _ruleSetUserEventStream;
        private IRuleSetEventStream<IRuleExecutorSystemEvent> _systemEventStream;
        /// <summary>
        /// Cursor time. DateTime.MinValue means the cursor has not been positioned yet, and HasMore
        /// then reports false.
        /// </summary>
        private DateTime _timeInStream;
        private DateTime _endTimeForRequest;
        /// <summary>
        /// Cursor time before the last MoveToNextTime. Every reset sets it to null, so HasMore
        /// becomes true again right after repositioning.
        /// </summary>
        private DateTime? _prevTimeForRequest;

        public void Initialise(IRuleSetEventStream<LogbookEntryEvent> entryStream, IRuleSetEventStream<ExecutorRuleSetUserEvent> ruleSetUserEventStream, IRuleSetEventStream<IRuleExecutorSystemEvent> systemEventStream, DateTime endTimeForRequest)
        {
            _entryStream = entryStream;
            _ruleSetUserEventStream = ruleSetUserEventStream;
            _systemEventStream = systemEventStream;

            _endTimeForRequest = endTimeForRequest;
            // Starting at MinValue keeps HasMore false until ResetToEarliest,
            // ResetStreamForReprocessing or ResetToMarker positions the cursor.
            _timeInStream = DateTime.MinValue;
            _prevTimeForRequest = null;
        }

        public IRuleSetEventStream<LogbookEntryEvent> EntryEventStream
        {
            get { return _entryStream; }
        }

        public IRuleSetEventStream<ExecutorRuleSetUserEvent> RuleSetUserEventStream
        {
            get { return _ruleSetUserEventStream; }
        }

        public IRuleSetEventStream<IRuleExecutorSystemEvent> SystemEventStream
        {
            get { return _systemEventStream; }
        }

        /// <summary>
        /// The entry stream receives the makeSyntheticEvent flag and the system stream is always
        /// rewound. The user-event stream is rewound only when resetUserEventsStream is true;
        /// otherwise it is left where it is.
        /// </summary>
        public void ResetStreamForReprocessing(DateTime dateTime, bool resetUserEventsStream, bool makeSyntheticEvent)
        {
            _timeInStream = dateTime;
            _prevTimeForRequest = null;
            _entryStream.ResetStreamToDateTime(dateTime, makeSyntheticEvent);
            _systemEventStream.ResetStreamToDateTime(dateTime, false);
            if (resetUserEventsStream)
            {
                _ruleSetUserEventStream.ResetStreamToDateTime(dateTime, false);
            }
        }

        /// <summary>
        /// Filters the whole system stream (All) by timestamp, not just the events behind the
        /// cursor, and keeps only rule-set system events.
        /// </summary>
        public RuleSetStats GetRuleSetStats(DateTime fromDateTime)
        {
            return
                GetRuleSetStats(
                    _systemEventStream.All.Where(e => e.EventTimeStamp >= fromDateTime).OfType<RuleExecutorRuleSetSystemEvent>());
        }

        /// <summary>
        /// Creates one stat per canonical name found, even when its count is zero. For example,
        /// events A Apply, A ExpiredAfterApplied and B StartMonitoring yield A with 1 and B with 0.
        /// </summary>
        internal RuleSetStats GetRuleSetStats(IEnumerable<RuleExecutorRuleSetSystemEvent> ruleSetSystemEvents)
        {
            return
                ruleSetSystemEvents.GroupBy(e => e.RuleSetCanonicalName)
                                   .Select(g => new RuleSetStat
                                   {
                                       RuleSetCanonicalName = g.Key,
                                       NumberOfTimesApplied = CalculateNumberOfTimesApplied(g)
                                   })
                                   .ToCustomDictionary<RuleSetCanonicalName, RuleSetStat, RuleSetStats>
                                       (ruleSetStat => ruleSetStat.RuleSetCanonicalName);
        }

        /// <summary>
        /// Only ExpiredAfterApplied events are counted, so a rule set counts as applied once per
        /// expiry after application; every other event type adds nothing.
        /// </summary>
        private int CalculateNumberOfTimesApplied(IEnumerable<RuleExecutorRuleSetSystemEvent> ruleSetSystemEvents)
        {
            var count = 0;
            foreach (var gRuleSetSystemEvent in ruleSetSystemEvents)
            {
                var ruleSetSystemEventType = gRuleSetSystemEvent.RuleSetEventType;
                switch (ruleSetSystemEventType)
                {
                    case LogbookRuleSetSystemEventTypeEnum.ExpiredAfterApplied:
                        {
                            count += 1;
                            break;
                        }
                }
            }
            return count;
        }

        public DateTime TimeInStream
        {
            get { return _timeInStream; }
        }

        public bool HasMore
        {
            get
            {
                // An unpositioned cursor, or a ResetToEarliest on empty streams, never reports
                // more data.
                if (_timeInStream == DateTime.MinValue)
                    return false;

                // After MoveToNextTime this is false only when the step left the time unchanged,
                // which happens once the cursor already sits at the request end time.
                return (_prevTimeForRequest != _timeInStream);
            }
        }

        public TimeBlockStreamMarker GetMarker()
        {
            return new TimeBlockStreamMarker
            {
                EntryStreamMarker = _entryStream.GetMarker(),
                RuleSetSystemStreamMarker = _systemEventStream.GetMarker(),
                RuleSetUserStreamMarker = _ruleSetUserEventStream.GetMarker(),
                TimeInStream = _timeInStream,
            };
        }

        public void ResetToMarker(TimeBlockStreamMarker marker)
        {
            _entryStream.ResetToMarker(marker.EntryStreamMarker);
            _ruleSetUserEventStream.ResetToMarker(marker.RuleSetUserStreamMarker);
            _systemEventStream.ResetToMarker(marker.RuleSetSystemStreamMarker);
            _timeInStream = marker.TimeInStream;
            // Clearing the previous time makes HasMore true again for the restored position.
            _prevTimeForRequest = null;
        }

        public ILogbookEvent GetEarliestEvent()
        {
            return _entryStream.All.Cast<ILogbookEvent>().Concat(_ruleSetUserEventStream.All).Concat(_systemEventStream.All).
                    OrderBy(e => e.EventTimeStamp)
                    .FirstOrDefault();
        }

        public ILogbookEvent GetLatestUserEvent()
        {
            // Draws only from entry and rule-set user events, not system events, and returns the
            // one with the latest timestamp, or null when both are empty.
            return _entryStream.All.Cast<ILogbookEvent>().Concat(_ruleSetUserEventStream.All).Concat(_entryStream.All).
                    OrderByDescending(e => e.EventTimeStamp)
                    .FirstOrDefault();
        }

        public void ResetToEarliest()
        {
            // With no events anywhere, the earliest time falls back to MinValue, which leaves
            // HasMore false.
            var earliest = GetEarliestEvent()?.EventTimeStamp ?? DateTime.MinValue;
            _entryStream.ResetStreamToDateTime(earliest, false);
            _ruleSetUserEventStream.ResetStreamToDateTime(earliest, false);
            _systemEventStream.ResetStreamToDateTime(earliest, false);
            _timeInStream = earliest;
            _prevTimeForRequest = null;
        }

        public List<SelectedRuleSet> CurrentRuleSets()
        {
            // Uses only the Processed events, so the result reflects the rule-set state at the
            // current cursor position.
            return DetermineSelectedRuleSetsAtTime(_ruleSetUserEventStream.Processed, _systemEventStream.Processed.OfType<RuleExecutorRuleSetSystemEvent>());
        }

        private List<SelectedRuleSet> DetermineSelectedRuleSetsAtTime(IEnumerable<ExecutorRuleSetUserEvent> ruleSetUserEvents, IEnumerable<RuleExecutorRuleSetSystemEvent> ruleSetSystemEvents)
        {
            var matters = new List<SelectedRuleSet>();
            // Last takes the final event of each group in the order the Processed sequence
            // enumerates them, so each rule set's latest user action and latest system action are
            // used.
            var userMatters = ruleSetUserEvents.GroupBy(e => e.RuleSetCanonicalName).Select(g => g.Last());
            var systemMatters = ruleSetSystemEvents.GroupBy(e => e.RuleSetCanonicalName).Select(g => g.Last());
            // Only rule sets whose latest user event is Select are kept, and each starts in
            // Monitoring mode.
            matters.AddRange(
                    userMatters.
                        Where(e => e.RuleSetUserEventType == LogbookRuleSetUserEventTypeEnum.Select).
                        Select(e => new SelectedRuleSet
                        {
                            RuleSetCanonicalName = e.RuleSetCanonicalName,
                            Mode = RuleSetRuntimeModeEnum.Monitoring,
                            SelectedTimeStamp = e.EventTimeStamp,
                            UserSelectedParameters = e.UserSelectedParameters
                        }));

            foreach (var systemEvent in systemMatters)
            {
                var ruleSetToProcess =
                    matters.FirstOrDefault(
                        e => e.RuleSetCanonicalName == systemEvent.RuleSetCanonicalName);
                // A system event older than the current selection belongs to an earlier selection
                // and is ignored. For example, Select X at 10:00 followed by Apply X at 10:05
                // gives Activated, but an Apply at 09:50 leaves X in Monitoring.
                if (ruleSetToProcess != null &&
                    ruleSetToProcess.SelectedTimeStamp <= systemEvent.EventTimeStamp)
                {
                    switch (systemEvent.RuleSetEventType)
                    {
                        case LogbookRuleSetSystemEventTypeEnum.StartMonitoring:
                            {
                                ruleSetToProcess.Mode = RuleSetRuntimeModeEnum.Monitoring;
                                break;
                            }
                        case LogbookRuleSetSystemEventTypeEnum.Apply:
                            {
                                ruleSetToProcess.Mode = RuleSetRuntimeModeEnum.Activated;
                                break;
                            }
                        case LogbookRuleSetSystemEventTypeEnum.RevertManually:
                        case LogbookRuleSetSystemEventTypeEnum.ExpiredAfterApplied:
                        case LogbookRuleSetSystemEventTypeEnum.ExpiredAfterMonitoring:
                            {
                                // Reverting or expiring drops the rule set from the result
                                // entirely rather than setting a mode.
                                matters.Remove(ruleSetToProcess);
                                break;
                            }
                    }
                }
            }
            return matters;
        }

        public void MoveToNextTime()
        {
            // The time is saved before advancing so that HasMore can detect a step that did not
            // move.
            _prevTimeForRequest = _timeInStream;

            var eventsAtCurrentTimeInStream = DetermineEventsAtCurrentTimeInStream();

            _timeInStream = DetermineNextTimeInStream(eventsAtCurrentTimeInStream, _endTimeForRequest, _timeInStream);
        }

        /// <summary>
        /// Candidates that are null, not later than the current time, or past the end time are
        /// dropped; lifted comparisons with null are false. For example, current 10:00, entry at
        /// 10:00, next event at 10:15 and end 12:00 leave 10:15 and 12:00, so 10:15 is returned. If
        /// no candidate remains, the end time is returned.
        /// </summary>
        internal static DateTime DetermineNextTimeInStream(EventsAtTimeInStream current, DateTime endTimeForRequest, DateTime currentTimeInStream)
        {
            var timesToConsider =
                    new DateTime?[]
                    {
                        current.CurrentEntryEvent?.EventTimeStamp, current.CurrentRuleSetEvent?.EventTimeStamp,
                        current.CurrentSystemEvent?.EventTimeStamp, current.NextEvent?.EventTimeStamp,
                        endTimeForRequest
                    };

            return
                timesToConsider
                    .Where(t => t > currentTimeInStream && t <= endTimeForRequest)
                    .OrderBy(t => t)
                    .FirstOrDefault() ?? endTimeForRequest;
        }

        public EventsAtTimeInStream EventsAtCurrentTimeInStream
        {
            get { return DetermineEventsAtCurrentTimeInStream(); }
        }

        /// <summary>
        /// The current events come straight from each stream. NextEvent is the earliest upcoming
        /// event across the three streams that does not fall after the request end time.
        /// </summary>
        internal virtual EventsAtTimeInStream DetermineEventsAtCurrentTimeInStream()
        {
            var events = new EventsAtTimeInStream()
            {
                CurrentEntryEvent = _entryStream.CurrentEvent,
                CurrentRuleSetEvent = _ruleSetUserEventStream.CurrentEvent,
                CurrentSystemEvent = _systemEventStream.CurrentEvent
            };

            var potentialNextEvents =
                new IRuleSetEventStream[] { _entryStream, _ruleSetUserEventStream, _systemEventStream }.
                Select(s => s.NextLogbookEvent).
                Where(e => e != null && e.EventTimeStamp <= _endTimeForRequest).
                OrderBy(e => e.EventTimeStamp).
                ThenBy(e => GetSortOrder(e)).
                ToList();

            events.NextEvent = potentialNextEvents.FirstOrDefault();
            return events;
        }

        /// <summary>
        /// Returns a rank where lower values sort first. For example, a user event and an entry at
        /// the same instant rank 0 and 200, so the user event becomes NextEvent.
        /// </summary>
        private static int GetSortOrder(ILogbookEvent logbook)
        {
            var logbookEventType = logbook.EventType;
            switch (logbookEventType)
            {
                case LogbookEventTypeEnum.RuleSetUser:
                    {
                        return 0;
                    }

                case LogbookEventTypeEnum.SystemEvent:
                    var event1 = logbook as IRuleExecutorSystemEvent;
                    if (event1 != null)
                    {
                        switch (event1.SystemEventType)
                        {
                            // Among system events, rule-set events rank ahead of duty-period
                            // restarts, which rank ahead of driving-window restarts.
                            case RuleExecutorSystemEventTypeEnum.RuleSetSystemEvent:
                                {
                                    return 100;
                                }
                            case RuleExecutorSystemEventTypeEnum.DutyPeriodWindowRestart:
                                {
                                    return 120;
                                }
                            case RuleExecutorSystemEventTypeEnum.DrivingWindowRestart:
                                {
                                    return 140;
                                }
                        }
                    }
                    // Any other system event, or one not implementing IRuleExecutorSystemEvent,
                    // gets 199: after the known system kinds but still before entries.
                    return 199;
                case LogbookEventTypeEnum.Entry:
                    {
                        return 200;
                    }
                default:
                    // Unknown event types sort after everything else.
                    return int.MaxValue;
            }
        }
    }
}
