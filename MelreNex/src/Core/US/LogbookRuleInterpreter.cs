/*
 * Turns logbook entries into rule-executor requests, and executor results into state and violation
 * messages. ExecuteRules takes the duty-status entries from the entry manager's rolling list and
 * sorts them by time. It keeps one entry per cleared timestamp and drops synthetic entries after
 * the first. It then runs the executor under a lock, with the rule manager's configurations and
 * user events. The caller hands the result to InterpretToRuleSetMessage for counters, rest,
 * equivalence and notifications, and to InterpretToViolationMessage or InterpretViolations for
 * violations. MapLogbookEvents and GetRulesetUserEventsToApply are public, and
 * LogbookStateSimulator uses them to build its own request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindow;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Time;

namespace MelreNex.Core.US
{
    public class LogbookRuleInterpreter : ILogbookRuleInterpreter
    {
        /// <summary>
        /// Stays DateTime.MinValue until the first ExecuteRules call; it is set before the executor
        /// runs, so a call whose execution throws still updates it.
        /// </summary>
        public DateTime LastExecutorRunTimeUtc { get; private set; } = DateTime.MinValue;

        private readonly ILogger _logger;
        private readonly IRuleExecutor _ruleExecutor;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookViolationManager _logbookViolationManager;
        private readonly ILogbookRuleManager _logbookRuleManager;
        private readonly ITimeManager _timeManager;

        //This only affects execute rules, but no other method
        private readonly object _lock = new object();

        public LogbookRuleInterpreter(ILogger logger, 
            IRuleExecutor ruleExecutor, 
            ILogbookEntryManager logbookEntryManager,
            ILogbookViolationManager logbookViolationManager,
            ILogbookRuleManager logbookRuleManager, 
            ITimeManager timeManager)
        {
            _timeManager = timeManager;
            _logger = logger;
            _ruleExecutor = ruleExecutor;
            _logbookEntryManager = logbookEntryManager;
            _logbookViolationManager = logbookViolationManager;
            _logbookRuleManager = logbookRuleManager;
        }




        /// <summary>
        /// Runs the executor for the period ending at nowUtc, continuing from the state the caller
        /// passes in; the lock keeps concurrent calls from interleaving their time stamp, parameter
        /// additions and execution.
        /// </summary>
        public RuleExecutorExecuteResult ExecuteRules(DateTime nowUtc, RuleExecutorState state)
        {
            lock (_lock)
            {
                LastExecutorRunTimeUtc = nowUtc;

                _logger.LogMessage($"ExecuteRules --> {nowUtc}");

                var events = GetEventsBasedOffCurrentRules();

                var ruleSetEvents = GetRulesetUserEventsToApply();

                var request = new RuleExecutorRequest
                {
                    EndTimeForRequest = nowUtc,
                    OrderedEvents = events,
                    OrderedRuleSetUserEvents = ruleSetEvents, 
                    RuleSetConfigurations = _logbookRuleManager.RuleSetConfigurations.ToList()
                };

                // Only DutyPeriodLimit rules inside InterstatePropertyBaseline rulesets get the
                // extra parameter; all other rules are sent as they are.
                foreach (var rule in request.RuleSetConfigurations
                    .Where(c => c.RuleSetCanonicalName == RuleSetCanonicalNameRegistry.InterstatePropertyBaseline)
                    .SelectMany(c => c.Rules.Where(r => r.RuleCanonicalName == RuleCanonicalNameRegistry.DutyPeriodLimit)))
                {
                    // BaseUtcOffset is the zone's standard offset without daylight-saving
                    // adjustment, written in TimeSpan's default format, so an offset of minus five
                    // hours becomes "-05:00:00".
                    rule.Parameters.Add(new RuleSetParameter
                    {
                        Name = "StartTimeOfDayOffSet",
                        Value = _timeManager.CurrentTimeZoneInfo.BaseUtcOffset.ToString()
                    } );
                }

                return _ruleExecutor.Execute(request, state);
            }
        }


        /// <summary>
        /// Filtering to one entry per minute happens first, and only then does MapLogbookEvents
        /// drop later synthetic entries and convert the rest.
        /// </summary>
        List<LogbookEntryEvent> GetEventsBasedOffCurrentRules()
        {
            return MapLogbookEvents(FilterEntriesToBeDiscreteOverEachMinute());
        }


        public List<ExecutorRuleSetUserEvent> GetRulesetUserEventsToApply()
        {
            _logger.LogMessage($"Added RuleSetUser events");
            // ToList returns a new list, so changes to the returned list do not alter the
            // manager's collection.
            return _logbookRuleManager.AppliedRulesetUserEvents.ToList();
        }


        /// <summary>
        /// The timestamps are set on new LogbookEntry objects, so the manager's entries keep their
        /// original timestamps.
        /// </summary>
        private List<LogbookEntry> FilterEntriesToBeDiscreteOverEachMinute()
        {
            var logbookEntries = new List<LogbookEntry>();

            // OrderBy is stable, so entries with equal timestamps keep their rolling-list order,
            // and the later one is the one kept.
            foreach (var logbookEntry in GetDutyStatusEvents().OrderBy(x => x.EntryTimeStamp))
            {
                var clonedEntry = new LogbookEntry(logbookEntry) { EntryTimeStamp = DateUtil.ClearSeconds(logbookEntry.EntryTimeStamp) };

                // Because the input is sorted, equal cleared timestamps are adjacent, so checking
                // only the last kept entry is enough. Null means nothing is kept yet. For example,
                // if 10:00:15 OnDuty and 10:00:40 Driving clear to the same value, only the
                // Driving clone remains.
                var valueOrDefault = logbookEntries.LastOrDefault()?.EntryTimeStamp.ClearSeconds();
                if (valueOrDefault != null && valueOrDefault.Equals(clonedEntry.EntryTimeStamp))
                {
                    // Replacing the earlier entry, rather than skipping the new one, makes the
                    // last status within a minute stand for that minute.
                    logbookEntries.Remove(logbookEntries.Last());
                }
                logbookEntries.Add(clonedEntry);
            }
            return logbookEntries;
        }

        private IEnumerable<LogbookEntry> GetDutyStatusEvents()
        {
            return _logbookEntryManager.RollingList.Where(o => o.EventType.IsDutyStatus());
        }

        /// <summary>
        /// The first entry is kept even when it is synthetic; later synthetic entries are dropped.
        /// Only duty-status entries become events, in input order. For example, [synthetic OffDuty,
        /// Driving, synthetic OnDuty] gives [OffDuty, Driving], and an empty input gives an empty
        /// list.
        /// </summary>
        public List<LogbookEntryEvent> MapLogbookEvents(IEnumerable<LogbookEntry> entries)
        {
            var dutyStatusEvents = new List<LogbookEntryEvent>();


            var logbookEntries = entries.Skip(1).Where(a => a.IsSynthetic == false).ToList();

            if (entries.Any())
            {

                // Putting the first entry back at index 0 restores it ahead of the others, so
                // input order is preserved.
                logbookEntries.Insert(0, entries.First());

                foreach (var entry in logbookEntries)
                {
                    if (entry.EventType.IsDutyStatus())
                    {
                        dutyStatusEvents.Add(new LogbookEntryEvent(ToRuleEventType(entry.EventType), entry.EntryTimeStamp, entry.Id, false));
                    }
                }
            }

            return dutyStatusEvents;
        }

        /// <summary>
        /// Maps the four duty statuses one to one; any other type becomes NoEvent instead of
        /// throwing.
        /// </summary>
        public LogbookEntryEventType ToRuleEventType(LogbookEventType eventType)
        {
            switch (eventType)
            {
                case LogbookEventType.OffDuty:
                    return LogbookEntryEventType.OffDutyStatus;
                case LogbookEventType.OnDuty:
                    return LogbookEntryEventType.OnDutyStatus;
                case LogbookEventType.Driving:
                    return LogbookEntryEventType.DrivingStatus;
                case LogbookEventType.SleeperBed:
                    return LogbookEntryEventType.SleeperberthStatus;
                default:
                    return LogbookEntryEventType.NoEvent;
            }
        }

        /// <summary>
        /// Only the four limit rules map to a violation type; any other rule name throws, which
        /// makes InterpretViolations fail for the whole result.
        /// </summary>
        LogbookViolationType RuleCanonicalNameToLogbookViolationType(RuleCanonicalName ruleCanonicalName)
        {
            if (ruleCanonicalName == RuleCanonicalNameRegistry.DrivingWithoutRestLimit)
            {
                return LogbookViolationType.DrivingWithoutRest;
            }
            if (ruleCanonicalName == RuleCanonicalNameRegistry.DrivingLimit)
            {
                return LogbookViolationType.Driving;
            }
            if (ruleCanonicalName == RuleCanonicalNameRegistry.DrivingWindowLimit)
            {
                return LogbookViolationType.DrivingWindow;
            }
            if (ruleCanonicalName == RuleCanonicalNameRegistry.DutyPeriodLimit)
            {
                return LogbookViolationType.DutyPeriod;
            }
            throw new Exception("RuleViolationTypeEnum unknown");
        }

        /// <summary>
        /// Each Update step writes separate properties of the message, so their order does not
        /// change the outcome.
        /// </summary>
        public RuleStateUpdatedMessage InterpretToRuleSetMessage(RuleExecutorExecuteResult result)
        {
            var ruleStateUpdatedMessage = new RuleStateUpdatedMessage(this);

            UpdateWithLimitCounters(result.NewState.Runtime, ruleStateUpdatedMessage);

            UpdateWithRestCounterValues(result.NewState, ruleStateUpdatedMessage);

            UpdateWithEquivalence(result.NewState, ruleStateUpdatedMessage);

            UpdateWithNotificationLimits(result, ruleStateUpdatedMessage);

            return ruleStateUpdatedMessage;
        }


        /// <summary>
        /// DurationAfterLastValidRest is always an empty counter; the other four come from the
        /// runtime of their limit rule.
        /// </summary>
        private void UpdateWithLimitCounters(Rules.Contract.Runtime.RuleExecutorRuntime runtime, RuleStateUpdatedMessage ruleStateUpdatedMessage)
        {
            var counterOrDefault = GetCounterOrDefaultWithRuntime(runtime);
            ruleStateUpdatedMessage.DrivingWindowLeft = counterOrDefault(RuleCanonicalNameRegistry.DrivingWindowLimit);
            ruleStateUpdatedMessage.DutyPeriodTimeLeft = counterOrDefault(RuleCanonicalNameRegistry.DutyPeriodLimit);
            ruleStateUpdatedMessage.DurationAfterLastValidRest = new LogbookCounter();
            ruleStateUpdatedMessage.DrivingWithoutRestWindowCounterKey = counterOrDefault(RuleCanonicalNameRegistry.DrivingWithoutRestLimit);
            ruleStateUpdatedMessage.DrivingTimeLeft = counterOrDefault(RuleCanonicalNameRegistry.DrivingLimit);
        }

        private Func<RuleCanonicalName, LogbookCounter> GetCounterOrDefaultWithRuntime(Rules.Contract.Runtime.RuleExecutorRuntime rt)
        {
            // A rule whose runtime counter is null yields an empty LogbookCounter, so every
            // message property still receives an object.
            return (name) => rt.GetRuntimeForRule(name).Counter != null ? new LogbookCounter(rt.GetRuntimeForRule(name).Counter) : new LogbookCounter();
        }

        /// <summary>
        /// Only active runtimes of rest type in Active mode whose counter is neither full nor empty
        /// qualify, and the one with the smallest CounterLimit wins. For example, partly filled
        /// rest counters with limits 30 and 600 give the 30 one. If none qualify, an empty counter
        /// is used.
        /// </summary>
        private void UpdateWithRestCounterValues(RuleExecutorState newState, RuleStateUpdatedMessage ruleStateUpdatedMessage)
        {
            Func<Rules.Contract.Runtime.IRuleRuntime, bool> isRestCounterAndActivated = (rr) => rr.RuleType == Rules.Contract.Runtime.RuleTypeEnum.Rest
                && rr.Mode == Rules.Contract.Runtime.RuleRuntimeModeEnum.Active;

            var restCounters = newState.Runtime.GetActiveRuleRuntimes()
                .Where(a => isRestCounterAndActivated(a))
                .Select(a => new LogbookRestCounter(a.Counter))
                .Where(a => !a.IsFull && !a.IsEmpty)
                .OrderBy(a => a.CounterLimit)
                .ToList();

            if (!restCounters.Any())
            {
                ruleStateUpdatedMessage.RestDuration = new LogbookCounter();
            }
            else
                ruleStateUpdatedMessage.RestDuration = restCounters.First();

        }

        /// <summary>
        /// Only the first notification for each rule is read; when a rule has none, its flag keeps
        /// whatever value the message already held.
        /// </summary>
        private void UpdateWithNotificationLimits(RuleExecutorExecuteResult result, RuleStateUpdatedMessage ruleStateUpdatedMessage)
        {
            ruleStateUpdatedMessage.Notifications = result.AccumulatedOutput.RuleNotifications;

            var dutyPeriodNotifications = ruleStateUpdatedMessage.Notifications.FirstOrDefault(t => t.RuleCanonicalName == RuleCanonicalNameRegistry.DutyPeriodLimit);
            if(dutyPeriodNotifications != null)
            {
                ruleStateUpdatedMessage.IsNewDutyPeriod = (dutyPeriodNotifications.Type == RuleNotificationTypeEnum.NewLogbookCounter);
            }

            var drivingWindowNotifications = ruleStateUpdatedMessage.Notifications.FirstOrDefault(t => t.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingWindowLimit);
            if(drivingWindowNotifications != null)
            {
                ruleStateUpdatedMessage.IsNewWindow = (drivingWindowNotifications.Type == RuleNotificationTypeEnum.NewLogbookCounter);
            }
        }

        /// <summary>
        /// Here result is the executor state and newState is the message; only TimeRemaining and
        /// CounterLimit of the equivalent-rest-restart counter are copied.
        /// </summary>
        private void UpdateWithEquivalence(RuleExecutorState result, RuleStateUpdatedMessage newState)
        {
            var runtime = result.Runtime.DrivingWindowEquivalentRestRestartRuleRuntime;
            newState.EquivalenceAfterFirstValidBreak = new LogbookCounter(runtime.Counter.TimeRemaining, runtime.Counter.CounterLimit);
        }


        public RuleViolationsHaveBeenAddedMessage InterpretToViolationMessage(RuleExecutorExecuteResult result)
        {
            var violations = InterpretViolations(result);

            // The window start sent with the violations is when the driving window limit counter
            // in the new state started.
            var windowStartForViolations = result.NewState.Runtime.DrivingWindowLimitRuleRuntime.Counter.WhenStarted;

            return new RuleViolationsHaveBeenAddedMessage(this, violations, windowStartForViolations)
            {
                Violations = violations
            };
        }

        public List<LogbookViolation> InterpretViolations(RuleExecutorExecuteResult result)
        {
            // ToList builds the list at once, so an unmapped rule name throws here before any
            // violation is returned.
            return result.AccumulatedOutput.RuleViolations.Select(ruleViolation =>
                _logbookViolationManager.CreateLogbookViolation(RuleCanonicalNameToLogbookViolationType(ruleViolation.RuleCanonicalName), ruleViolation.ViolationDateTime)).ToList();
        }
    }

    public class SimulateRuleRunResult
    {
        public List<LogbookViolation> Violations { get; set; }
        public bool Success { get; set; }
    }
}
