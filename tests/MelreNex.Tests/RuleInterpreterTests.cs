/*
 * Tests LogbookRuleInterpreter against faked managers: how it maps logbook entries to rule events,
 * and which events ExecuteRules hands to the rule executor. The constructor resets the app and
 * registers a fake logger and a fake insights service. It also gives the rule manager a single
 * selection of the interstate baseline at the day's start and an empty configuration list. Each
 * test then builds an interpreter from these fakes, passing an executor of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.US;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Insights;
using MelreNex.US.Logbook;
using MelreNex.US.Logging;
using MelreNex.US.Time;
using MvvmCross.Platform;
using Xunit;
using Type = MelreNex.US.Logbook.LogbookEventType;

namespace MelreNex.Tests
{
    public class RuleInterpreterTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 4);

        readonly Fake<ILogbookEntryManager> _entries;
        readonly Fake<ILogbookRuleManager> _rules;
        readonly ILogbookEntryManager _entryManager;
        readonly ILogbookRuleManager _ruleManager;
        readonly ILogbookViolationManager _violationManager;
        readonly ITimeManager _timeManager;

        public RuleInterpreterTests()
        {
            TestApp.Reset();
            Mvx.RegisterSingleton(Fake<ILogger>.Create(out _));
            Mvx.RegisterSingleton(Fake<IInsightsUtils>.Create(out _));
            _entryManager = Fake<ILogbookEntryManager>.Create(out _entries);
            _ruleManager = Fake<ILogbookRuleManager>.Create(out _rules);
            _violationManager = Fake<ILogbookViolationManager>.Create(out _);
            _timeManager = Fake<ITimeManager>.Create(out var time);
            // Stub keys are the property getter names, get_ plus the property name. UTC keeps zone
            // offsets out of the expected timestamps.
            time.Returns["get_CurrentTimeZoneInfo"] = TimeZoneInfo.Utc;
            _rules.Returns["get_AppliedRulesetUserEvents"] = new List<ExecutorRuleSetUserEvent>
            {
                new ExecutorRuleSetUserEvent { Id = "select", EventTimeStamp = Day, RuleSetCanonicalName = RuleSetCanonicalNameRegistry.InterstatePropertyBaseline }
            };
            _rules.Returns["get_RuleSetConfigurations"] = new List<RuleSetConfiguration>();
        }

        LogbookRuleInterpreter Interpreter(IRuleExecutor executor) =>
            new LogbookRuleInterpreter(Mvx.Resolve<ILogger>(), executor, _entryManager, _violationManager, _ruleManager, _timeManager);

        /// <summary>
        /// Ids are e plus the hour, so an expected tuple can name an entry by its time: e6 is the
        /// 06:00 entry.
        /// </summary>
        static LogbookEntry Entry(double hour, Type type, bool synthetic = false) =>
            new LogbookEntry { Id = "e" + hour, EntryTimeStamp = Day.AddHours(hour), EventType = type, IsSynthetic = synthetic };

        /// <summary>
        /// Value tuples compare field by field, so a whole mapped list can be checked with one
        /// Assert.Equal.
        /// </summary>
        static List<(LogbookEntryEventType, DateTime, string)> Events(IEnumerable<LogbookEntryEvent> events) =>
            events.Select(e => (e.EntryEventType, e.EventTimeStamp, e.Id)).ToList();

        [Fact]
        public void MapLogbookEventsKeepsTheFirstEntryAndDropsLaterSyntheticOnes()
        {
            // No executor is given, since this test only maps entries.
            var events = Interpreter(null).MapLogbookEvents(new[]
            {
                Entry(0, Type.OffDuty, true), Entry(6, Type.OnDuty), Entry(7, Type.Driving, true), Entry(8, Type.Drive), Entry(9, Type.ChangeVehicle)
            });

            // The synthetic OffDuty at 00:00 stays because it is first, and the synthetic Driving
            // at 07:00 is dropped. ChangeVehicle at 09:00 yields no event.
            Assert.Equal(new List<(LogbookEntryEventType, DateTime, string)>
            {
                (LogbookEntryEventType.OffDuty, Day, "e0"), (LogbookEntryEventType.OnDuty, Day.AddHours(6), "e6"), (LogbookEntryEventType.Drive, Day.AddHours(8), "e8")
            }, Events(events));
        }

        [Fact]
        public void ExecuteRulesKeepsTheLastDutyStatusOfEachMinute()
        {
            var executor = Fake<IRuleExecutor>.Create(out var fake);
            // Listed out of order on purpose. It holds a Drive at 10:15:05 and an OnDuty at
            // 10:15:40 inside one minute, plus a Violation at 11:00.
            _entries.Returns["get_RollingList"] = new List<LogbookEntry>
            {
                Entry(12, Type.OffDuty), Entry(10.25 + 5 / 3600.0, Type.Drive), Entry(10.25 + 40 / 3600.0, Type.OnDuty), Entry(11, Type.Violation)
            };

            Interpreter(executor).ExecuteRules(Day.AddHours(13), new RuleExecutorState());

            var request = (RuleExecutorRequest)fake.Calls.Single(c => c.Name == "Execute").Args[0];
            // The events come out sorted by time. Of the two entries in minute 10:15, only the
            // later OnDuty remains, stamped at the start of that minute. The Violation yields no
            // event.
            Assert.Equal(new[] { (LogbookEntryEventType.OnDuty, Day.AddHours(10.25)), (LogbookEntryEventType.OffDuty, Day.AddHours(12)) },
                request.OrderedEvents.Select(e => (e.EntryEventType, e.EventTimeStamp)));
            // The end time given to ExecuteRules reaches the request unchanged.
            Assert.Equal(Day.AddHours(13), request.EndTimeForRequest);
        }
    }
}
