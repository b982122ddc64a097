using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.US.Managers.Interfaces;
using MvvmCross.Platform;
using Xunit;
using Type = MelreNex.Core.Rules.Contract.LogbookEntryEventType;

namespace MelreNex.Tests
{
    public class RulesEngineTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 4);

        public RulesEngineTests()
        {
            InitializedApp.Start();
        }

        static ExecutorRuleSetUserEvent Select(RuleSetCanonicalName name, double hour) => new ExecutorRuleSetUserEvent
        {
            Id = name + "@" + hour, EventTimeStamp = Day.AddHours(hour), RuleSetCanonicalName = name
        };

        /// <summary>Entries as (hour from the day's start, duty status), under the shipped configurations as the rule manager gives them.</summary>
        static RuleExecutorRequest Request(double endHour, params (double Hour, Type Status)[] entries) => new RuleExecutorRequest
        {
            EndTimeForRequest = Day.AddHours(endHour),
            OrderedEvents = entries.Where(e => e.Hour <= endHour)
                .Select(e => new LogbookEntryEvent(e.Status, Day.AddHours(e.Hour), "e" + e.Hour, false)).ToList(),
            OrderedRuleSetUserEvents = new List<ExecutorRuleSetUserEvent> { Select(RuleSetCanonicalNameRegistry.InterstatePropertyBaseline, 0) },
            RuleSetConfigurations = Mvx.Resolve<ILogbookRuleManager>().RuleSetConfigurations.ToList()
        };

        static RuleExecutorExecuteResult Run(RuleExecutorRequest request, RuleExecutorState state = null) =>
            new RuleExecutor(new RuleSetConfigurationProvider()).Execute(request, state ?? new RuleExecutorState());

        // 10:30 hours of driving are used up at 17:30, so a run to 20:00 holds a violation.
        static readonly (double, Type)[] LongDay =
        {
            (0, Type.OffDuty), (6, Type.OnDuty), (6.5, Type.Drive), (14, Type.OffDuty), (14.5, Type.Drive), (19, Type.OnDuty)
        };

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
        /// Driving 07:00-12:00 and 12:30-19:30: past the baseline's 10:30 hours at 18:00, inside the
        /// exemption's 13. The exemption is picked before the baseline, or later in the day while
        /// driving.
        /// </summary>
        [Theory]
        [InlineData(null, 10.5, 1)]
        [InlineData(-1.0, 13, 0)]
        [InlineData(17.0, 13, 0)]
        public void SelectingTheSixteenHourExemptionRaisesTheDrivingLimit(double? selectedAtHour, double limitHours, int violations)
        {
            var request = Request(20, (0, Type.OffDuty), (6, Type.OnDuty), (7, Type.Drive), (12, Type.OnDuty), (12.5, Type.Drive), (19.5, Type.OffDuty));
            if (selectedAtHour.HasValue)
                request.OrderedRuleSetUserEvents.Insert(selectedAtHour < 0 ? 0 : 1, Select(RuleSetCanonicalNameRegistry.SixteenHourPropertyExemption, Math.Max(0, selectedAtHour.Value)));

            var result = Run(request);

            Assert.Equal(TimeSpan.FromHours(limitHours), result.NewState.Runtime.DrivingLimitRuleRuntime.Counter.CounterLimit);
            Assert.Equal(violations, result.AccumulatedOutput.RuleViolations.Count(v => v.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingLimit));
        }

        /// <summary>
        /// The exemption holds for one driving window: thirteen hours off from 15:00 end it, and
        /// the next day's driving is back under the baseline's 10:30 hours, so 11 hours of it pass
        /// them at 15:00.
        /// </summary>
        [Fact]
        public void SixteenHourExemptionEndsWithItsDrivingWindow()
        {
            var request = Request(40, (0, Type.OffDuty), (6, Type.OnDuty), (8, Type.Drive), (15, Type.OffDuty),
                (28, Type.Drive), (32, Type.OnDuty), (32.5, Type.Drive), (39.5, Type.OffDuty));
            request.OrderedRuleSetUserEvents.Insert(0, Select(RuleSetCanonicalNameRegistry.SixteenHourPropertyExemption, 0));

            var result = Run(request);

            Assert.Equal(TimeSpan.FromHours(10.5), result.NewState.Runtime.DrivingLimitRuleRuntime.Counter.CounterLimit);
            var violation = Assert.Single(result.AccumulatedOutput.RuleViolations, v => v.RuleCanonicalName == RuleCanonicalNameRegistry.DrivingLimit);
            Assert.Equal(Day.AddHours(39), violation.ViolationDateTime);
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
