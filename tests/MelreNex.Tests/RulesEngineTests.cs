using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelreNex.Core.Rules;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.US.Insights;
using MelreNex.US.Logging;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Xunit;
using Type = MelreNex.Core.Rules.Contract.LogbookEntryEventType;

namespace MelreNex.Tests
{
    public class RulesEngineTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 4);

        public RulesEngineTests()
        {
            TestApp.Reset();
            Mvx.RegisterSingleton(Fake<ILogger>.Create(out _));
            Mvx.RegisterSingleton(Fake<IInsightsUtils>.Create(out _));
        }

        static RuleSetConfiguration Config(string name) =>
            JsonConvert.DeserializeObject<RuleSetConfiguration>(File.ReadAllText(Path.Combine("Data", name + ".json")));

        static ExecutorRuleSetUserEvent Select(RuleSetCanonicalName name, double hour) => new ExecutorRuleSetUserEvent
        {
            Id = name + "@" + hour, EventTimeStamp = Day.AddHours(hour), RuleSetCanonicalName = name
        };

        /// <summary>Entries as (hour from the day's start, duty status).</summary>
        static RuleExecutorRequest Request(double endHour, params (double Hour, Type Status)[] entries) => new RuleExecutorRequest
        {
            EndTimeForRequest = Day.AddHours(endHour),
            OrderedEvents = entries.Where(e => e.Hour <= endHour)
                .Select(e => new LogbookEntryEvent(e.Status, Day.AddHours(e.Hour), "e" + e.Hour, false)).ToList(),
            OrderedRuleSetUserEvents = new List<ExecutorRuleSetUserEvent> { Select(RuleSetCanonicalNameRegistry.InterstatePropertyBaseline, 0) },
            RuleSetConfigurations = new List<RuleSetConfiguration> { Config("InterstatePropertyBaseline"), Config("SixteenHourPropertyExemption") }
        };

        static RuleExecutorExecuteResult Run(RuleExecutorRequest request, RuleExecutorState state = null) =>
            new RuleExecutor(new RuleSetConfigurationProvider()).Execute(request, state ?? new RuleExecutorState());

        // 11 hours of driving are used up at 18:00; the 14-hour window from 06:00 ends at 20:00.
        static readonly (double, Type)[] LongDay =
        {
            (0, Type.OffDuty), (6, Type.OnDuty), (6.5, Type.Drive), (14, Type.OffDuty), (14.5, Type.Drive), (19, Type.OnDuty)
        };

        [Theory]
        [InlineData(16, 9, 2)]
        [InlineData(20, 12, 0)]
        public void DrivingLimitCounterShowsTimeUsedAndLeft(double endHour, double usedHours, double leftHours)
        {
            var counter = Run(Request(endHour, LongDay)).NewState.Runtime.DrivingLimitRuleRuntime.Counter;

            Assert.Equal(TimeSpan.FromHours(11), counter.CounterLimit);
            Assert.Equal(TimeSpan.FromHours(usedHours), counter.TimeUsed);
            Assert.Equal(TimeSpan.FromHours(leftHours), counter.TimeRemaining);
        }

        [Fact]
        public void DrivingPastTheLimitGivesOneViolationAtTheLimit()
        {
            var violations = Run(Request(20, LongDay)).AccumulatedOutput.RuleViolations;

            var violation = Assert.Single(violations);
            Assert.Equal(RuleCanonicalNameRegistry.DrivingLimit, violation.RuleCanonicalName);
            Assert.Equal(Day.AddHours(18), violation.ViolationDateTime);
            Assert.Empty(Run(Request(17.5, LongDay)).AccumulatedOutput.RuleViolations);
        }

        [Fact]
        public void RunningInTwoStepsGivesTheSameAsOneRun()
        {
            var once = Run(Request(20, LongDay));
            var first = Run(Request(16, LongDay));
            var second = Run(Request(20, LongDay), first.NewState);

            foreach (var rule in new[] { RuleCanonicalNameRegistry.DrivingLimit, RuleCanonicalNameRegistry.DrivingWindowLimit, RuleCanonicalNameRegistry.DutyPeriodLimit })
            {
                var expected = once.NewState.Runtime.GetRuntimeForRule(rule).Counter;
                var actual = second.NewState.Runtime.GetRuntimeForRule(rule).Counter;
                Assert.Equal((expected.WhenStarted, expected.TimeUsed), (actual.WhenStarted, actual.TimeUsed));
            }
            Assert.Equal(once.AccumulatedOutput.RuleViolations.Select(v => (v.RuleCanonicalName, v.ViolationDateTime)),
                second.AccumulatedOutput.RuleViolations.Select(v => (v.RuleCanonicalName, v.ViolationDateTime)));
        }

        /// <summary>
        /// On duty from 06:00 and driving until 20:30: past the 14-hour window, inside a 16-hour one.
        /// The exemption is picked before the baseline, or later in the day while driving.
        /// </summary>
        [Theory]
        [InlineData(null, 14, 1)]
        [InlineData(-1.0, 16, 0)]
        [InlineData(17.0, 16, 0)]
        public void SelectingTheSixteenHourExemptionExtendsTheDrivingWindow(double? selectedAtHour, double windowHours, int violations)
        {
            var request = Request(21, (0, Type.OffDuty), (6, Type.OnDuty), (8, Type.Drive), (12, Type.OnDuty), (16, Type.Drive), (20.5, Type.OffDuty));
            if (selectedAtHour.HasValue)
                request.OrderedRuleSetUserEvents.Insert(selectedAtHour < 0 ? 0 : 1, Select(RuleSetCanonicalNameRegistry.SixteenHourPropertyExemption, Math.Max(0, selectedAtHour.Value)));

            var result = Run(request);

            Assert.Equal(TimeSpan.FromHours(windowHours), result.NewState.Runtime.DrivingWindowLimitRuleRuntime.Counter.CounterLimit);
            Assert.Equal(violations, result.AccumulatedOutput.RuleViolations.Count(v => v.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingWindowLimit));
        }

        /// <summary>
        /// The exemption holds for one driving window: twelve hours off from 16:00 (ten of them
        /// qualify at 02:00) end it, and the window from 04:00 is back to 14 hours, so driving to
        /// 19:00 passes it at 18:00.
        /// </summary>
        [Fact]
        public void SixteenHourExemptionEndsWithItsDrivingWindow()
        {
            var request = Request(44, (0, Type.OffDuty), (6, Type.OnDuty), (8, Type.Drive), (16, Type.OffDuty),
                (28, Type.Drive), (32, Type.OnDuty), (41, Type.Drive), (43, Type.OffDuty));
            request.OrderedRuleSetUserEvents.Insert(0, Select(RuleSetCanonicalNameRegistry.SixteenHourPropertyExemption, 0));

            var result = Run(request);

            Assert.Equal(TimeSpan.FromHours(14), result.NewState.Runtime.DrivingWindowLimitRuleRuntime.Counter.CounterLimit);
            var violation = Assert.Single(result.AccumulatedOutput.RuleViolations, v => v.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingWindowLimit);
            Assert.Equal(Day.AddHours(42), violation.ViolationDateTime);
        }

        /// <summary>
        /// A day of driving, then rest, then driving again at 03:00 the next day: ten hours off
        /// starts a new driving window, nine do not.
        /// </summary>
        [Theory]
        [InlineData(10, 27, 1)]
        [InlineData(9, 6, 9)]
        public void QualifyingRestRestartsTheDrivingWindow(double restHours, double windowStartHour, double drivingHours)
        {
            var runtime = Run(Request(28, (0, Type.OffDuty), (6, Type.OnDuty), (7, Type.Drive), (15, Type.OffDuty), (15.5, Type.OnDuty),
                (27 - restHours, Type.OffDuty), (27, Type.Drive))).NewState.Runtime;

            Assert.Equal(Day.AddHours(windowStartHour), runtime.DrivingWindowLimitRuleRuntime.Counter.WhenStarted);
            Assert.Equal(TimeSpan.FromHours(drivingHours), runtime.DrivingLimitRuleRuntime.Counter.TimeUsed);
        }
    }
}
