/*
 * Runs InfographicsMapper on faked rule and logbook-entry managers, with fixed counters, for one
 * change of duty status. Each test then reads back which tiles the mapper showed, in order, and
 * the value texts it set on a fake IInfographicTiles. The fake records every member call, and Map
 * splits those calls into "Show" setters and value setters. The tests also cover the choice of the
 * smallest driving limit, the rest shown after a break, the recommended break and the first duty
 * status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.US;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;
using Xunit;
using Type = MelreNex.US.Logbook.LogbookEventType;

namespace MelreNex.Tests
{
    public class InfographicsTests
    {
        static LogbookCounter Left(double hours) => new LogbookCounter { TimeRemaining = TimeSpan.FromHours(hours) };

        /// <summary>
        /// Window 5 h, driving 3 h, driving without rest 2 h and duty 6 h left; no rest taken.
        /// Returns the tiles shown, in order, with the value texts set.
        /// </summary>
        static (string[] Shown, Dictionary<string, object> Values) Map(Type to, Type from, int dutyStatusEntries = 2)
        {
            TestApp.Reset();
            var entries = Fake<ILogbookEntryManager>.Create(out var entriesFake);
            // The rolling list holds the given number of Drive entries followed by one Violation
            // entry; with one Drive entry the mapper treats the change as the first duty status.
            entriesFake.Returns["get_RollingList"] = Enumerable.Range(0, dutyStatusEntries)
                .Select(i => new LogbookEntry { EventType = Type.Drive }).Append(new LogbookEntry { EventType = Type.Violation }).ToList();
            var rules = Fake<ILogbookRuleManager>.Create(out var rulesFake);
            // Rule durations are in seconds: 8 h before the minimum break, a 30 min break, and 34
            // h and 10 h rests.
            rulesFake.Returns["get_CurrentRule"] = new LogbookRuleModel
            {
                DurationBeforeMinBreak = 8 * 3600, MinBreak = 1800, MinBreakAfterPeriod = 34 * 3600, MinBreakAfterDay = 10 * 3600
            };
            var counters = new CountersHaveBeenUpdatedMessage(new object())
            {
                DrivingWindow = Left(5), DrivingTime = Left(3), DrivingWithoutRestWindowCounterKey = Left(2), DutyPeriodDurationLeft = Left(6),
                DurationAfterLastValidRest = Left(1), RestDuration = new LogbookCounter(), Notifications = new List<RuleNotification>()
            };
            var tiles = Fake<IInfographicTiles>.Create(out var tilesFake);

            new InfographicsMapper(rules, entries).MapCountersToInfographics(to, from, counters, tiles);

            // Substring(4) drops the "set_" prefix of a property setter; Substring(15) then drops
            // "ShowInfographic", leaving the tile name.
            var sets = tilesFake.Calls.Select(c => (Name: c.Name.Substring(4), Value: c.Args[0])).ToList();
            return (sets.Where(s => s.Name.StartsWith("ShowInfographic")).Select(s => s.Name.Substring(15)).ToArray(),
                sets.Where(s => !s.Name.StartsWith("Show")).ToDictionary(s => s.Name, s => s.Value));
        }

        [Fact]
        public void DrivingShowsTheWindowAndTheShortestDrivingTimeLeft()
        {
            var (shown, values) = Map(Type.Drive, Type.Work);

            Assert.Equal(new[] { "TimeOnDuty", "DriveTimeRemaining", "DutyRemaining", "SuggestedEndTime" }, shown);
            // Time on duty shows the 5 h driving window.
            Assert.Equal("5:00", values["InfographicTimeOnDutyValue"]);
            // Drive time remaining is the smaller of driving time (3 h) and driving without rest
            // (2 h), so 2:00.
            Assert.Equal("2:00", values["InfographicDriveTimeRemainingValue"]);
        }

        [Fact]
        public void WorkAfterRestShowsTheRestAndTheDrivingTimeLeft()
        {
            var (shown, values) = Map(Type.Work, Type.OffDuty);

            Assert.Equal(new[] { "RestedFor", "DriveTimeRemaining", "DutyRemaining", "SuggestedEndTime" }, shown);
            // RestDuration is an empty counter, so the rest shown is 0:00.
            Assert.Equal("0:00", values["InfographicRestedForValue"]);
        }

        [Fact]
        public void StoppingWorkRecommendsTheShortBreak()
        {
            var (shown, values) = Map(Type.OffDuty, Type.Drive);

            Assert.Equal(new[] { "TimeOnDuty", "DriveTimeRemaining", "RestRecommended", "DutyRemaining" }, shown);
            // MinBreak is 1800 s, shown as 30 min.
            Assert.Equal("30 min", values["InfographicRestRecommendedValue"]);
        }

        [Fact]
        public void TheFirstDutyStatusShowsOnlyReadyForANewPeriod()
        {
            Assert.Equal(new[] { "ReadyForNewPeriod" }, Map(Type.Drive, Type.OffDuty, dutyStatusEntries: 1).Shown);
        }
    }
}
