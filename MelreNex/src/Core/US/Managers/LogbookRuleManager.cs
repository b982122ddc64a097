using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.US.Driver;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;

namespace MelreNex.Core.US.Managers
{
    /// <summary>
    /// The rule set configurations that ship with the rules engine (TempRuleSetConfigs), the rule
    /// sets the driver applied, and the rule state of the latest run. On each executor heartbeat it
    /// runs the rules over the rolling list, stores the violations found that are not stored yet,
    /// and publishes the rule state, the counters and the added violations.
    /// </summary>
    public class LogbookRuleManager : ILogbookRuleManager, ICounterStateManager, ILogbookCounterManager
    {
        private readonly IDatabaseManager _databaseManager;
        private readonly IDriverManager _driverManager;
        private readonly ILogbookEntryManager _logbookEntryManager;
        private readonly ILogbookViolationManager _logbookViolationManager;
        private readonly ITimeManager _timeManager;
        private readonly IMvxMessenger _mvxMessenger;
        private readonly List<RuleSetConfiguration> _ruleSetConfigurations;
        private readonly MvxSubscriptionToken _timerUpdatedMessageToken;
        private readonly object _lock = new object();
        private RuleStateUpdatedMessage _currentState;

        public LogbookRuleManager(IDatabaseManager databaseManager, IDriverManager driverManager, ILogbookEntryManager logbookEntryManager,
            ILogbookViolationManager logbookViolationManager, ITimeManager timeManager, IMvxMessenger mvxMessenger)
        {
            _databaseManager = databaseManager;
            _driverManager = driverManager;
            _logbookEntryManager = logbookEntryManager;
            _logbookViolationManager = logbookViolationManager;
            _timeManager = timeManager;
            _mvxMessenger = mvxMessenger;

            _ruleSetConfigurations = new[] { TempRuleSetConfigs.InterstatePropertyBaseline, TempRuleSetConfigs.ShortHaulPropertyExemption, TempRuleSetConfigs.SixteenHourPropertyExemption }
                .Select(JsonConvert.DeserializeObject<RuleSetConfiguration>)
                .ToList();

            _timerUpdatedMessageToken = _mvxMessenger.SubscribeOnThreadPoolThread<TimerUpdatedMessage>(message => ExecuteRules(message.NowUtc));
        }

        private long? DriverId => _driverManager.CurrentDriver?.DepotId;

        /// <summary>
        /// Copies, so the parameters a run adds to its configurations stay with that run.
        /// </summary>
        public IEnumerable<RuleSetConfiguration> RuleSetConfigurations => _ruleSetConfigurations.Select(c => c.DeepCopy()).ToList();

        public RuleSetConfiguration GetRuleSetConfiguration(RuleSetCanonicalName ruleSetCanonicalName)
        {
            return RuleSetConfigurations.FirstOrDefault(c => c.RuleSetCanonicalName == ruleSetCanonicalName);
        }

        /// <summary>
        /// The driver's stored rule set events in time order. Until the driver selects a baseline,
        /// the interstate baseline is selected from the first entry of the rolling list, to the
        /// minute as the rules see the entries.
        /// </summary>
        public IEnumerable<ExecutorRuleSetUserEvent> AppliedRulesetUserEvents
        {
            get
            {
                var events = _databaseManager.GetLogbookRulesetUserEventsByDriverId(DriverId)
                    .OrderBy(e => e.EventTimeStamp)
                    .Select(e => new ExecutorRuleSetUserEvent
                    {
                        Id = e.Id,
                        EventTimeStamp = e.EventTimeStamp,
                        RuleSetUserEventType = e.EventType,
                        RuleSetCanonicalName = new RuleSetCanonicalName(e.RuleSetCanonicalName)
                    })
                    .ToList();

                if (SelectedBaseline(events) == null)
                {
                    var firstEntry = _logbookEntryManager.RollingList.FirstOrDefault()?.EntryTimeStamp ?? _timeManager.CurrentDateTimeUtc;
                    events.Insert(0, new ExecutorRuleSetUserEvent
                    {
                        Id = RuleSetCanonicalNameRegistry.InterstatePropertyBaseline.ToString(),
                        EventTimeStamp = firstEntry.ClearSeconds(),
                        RuleSetCanonicalName = RuleSetCanonicalNameRegistry.InterstatePropertyBaseline
                    });
                }

                return events;
            }
        }

        /// <summary>
        /// The break limits of the baseline in force, read from its configuration.
        /// </summary>
        public LogbookRuleModel CurrentRule
        {
            get
            {
                var reader = GetRuleSetConfiguration(SelectedBaseline(AppliedRulesetUserEvents)).Reader;
                return new LogbookRuleModel
                {
                    DurationBeforeMinBreak = reader.GetTimeSpanParameter(RuleCanonicalNameRegistry.DrivingWithoutRestLimit, "Limit").TotalSeconds,
                    MinBreak = reader.GetTimeSpanParameter(RuleCanonicalNameRegistry.DrivingWithoutRestConsecutiveRestRestart, "Limit").TotalSeconds,
                    MinBreakAfterPeriod = reader.GetTimeSpanParameter(RuleCanonicalNameRegistry.DutyPeriodConsecutiveRestRestart, "Limit").TotalSeconds,
                    MinBreakAfterDay = reader.GetTimeSpanParameter(RuleCanonicalNameRegistry.DrivingWindowConsecutiveRestRestart, "Limit").TotalSeconds
                };
            }
        }

        /// <summary>
        /// The latest rule state; with no run yet, the rules are run now.
        /// </summary>
        public RuleStateUpdatedMessage GetCurrentState()
        {
            return _currentState ?? ExecuteRules(_timeManager.CurrentDateTimeUtc);
        }

        public CountersHaveBeenUpdatedMessage GetCountersState()
        {
            var state = GetCurrentState();
            return new CountersHaveBeenUpdatedMessage(this)
            {
                DrivingWindow = state.DrivingWindowLeft,
                DrivingTime = state.DrivingTimeLeft,
                DrivingWithoutRestWindowCounterKey = state.DrivingWithoutRestWindowCounterKey,
                DutyPeriodDurationLeft = state.DutyPeriodTimeLeft,
                DurationAfterLastValidRest = state.DurationAfterLastValidRest,
                RestDuration = state.RestDuration,
                Notifications = state.Notifications
            };
        }

        /// <summary>
        /// Each run starts from a fresh state over the whole rolling list, so edited and removed
        /// entries count at once. One run at a time, so a violation is stored once.
        /// </summary>
        private RuleStateUpdatedMessage ExecuteRules(DateTime nowUtc)
        {
            var interpreter = Mvx.Resolve<ILogbookRuleInterpreter>();
            RuleViolationsHaveBeenAddedMessage violationMessage;
            RuleStateUpdatedMessage state;
            lock (_lock)
            {
                var result = interpreter.ExecuteRules(nowUtc, new RuleExecutorState());

                violationMessage = interpreter.InterpretToViolationMessage(result);
                var stored = _logbookViolationManager.GetViolationsFromDate(DateTime.MinValue);
                violationMessage.Violations = violationMessage.Violations
                    .Where(v => !stored.Any(s => s.LogbookViolationType == v.LogbookViolationType && s.EntryTimeStamp == v.EntryTimeStamp))
                    .Select(_databaseManager.SaveLogbookViolation)
                    .ToList();

                _currentState = state = interpreter.InterpretToRuleSetMessage(result);
            }

            _mvxMessenger.Publish(state);
            _mvxMessenger.Publish(GetCountersState());
            if (violationMessage.Violations.Any())
            {
                _mvxMessenger.Publish(violationMessage);
            }

            return state;
        }

        /// <summary>
        /// The baseline of the driver's latest selection of one, or null.
        /// </summary>
        private RuleSetCanonicalName SelectedBaseline(IEnumerable<ExecutorRuleSetUserEvent> events)
        {
            return events.Where(e => e.RuleSetUserEventType == LogbookRuleSetUserEventTypeEnum.Select)
                .Select(e => e.RuleSetCanonicalName)
                .LastOrDefault(name => GetRuleSetConfiguration(name)?.RuleSetType == RuleSetType.BASELINE);
        }
    }
}
