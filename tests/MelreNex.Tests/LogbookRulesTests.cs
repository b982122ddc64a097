/*
 * Runs the hours-of-service rules by publishing the heartbeat message on the messenger and
 * awaiting the message the run produces. Add saves automatic entries at hour offsets into the day
 * two days ago, and Tick waits for the first rule state or violations message. The tests check the
 * driving counters, the storing of a violation, the driving limit of a selected exemption, and a
 * what-if simulation that leaves the stored state and entries alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.US;
using MelreNex.Core.US.Interpreter;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xunit;
using Type = MelreNex.US.Logbook.LogbookEventType;

namespace MelreNex.Tests
{
    public class LogbookRulesTests
    {
        readonly DateTime _day;
        readonly ILogbookEntryManager _entries;

        /// <summary>
        /// The day two days ago, US Central, in UTC: inside the rolling list.
        /// </summary>
        public LogbookRulesTests()
        {
            InitializedApp.Start();
            var timeManager = Mvx.Resolve<ITimeManager>();
            _day = timeManager.GetStartOfTerminalDayInUtc(timeManager.CurrentDateTimeUtc.AddDays(-2));
            _entries = Mvx.Resolve<ILogbookEntryManager>();
        }

        void Add(params (double Hour, Type Status)[] entries)
        {
            // Each entry is saved as an automatic entry without an odometer.
            foreach (var (hour, status) in entries)
                _entries.SaveLogbookEntry(_entries.CreateNewEntry(status, _day.AddHours(hour), LogbookEntryType.Auto, null, null, null));
        }

        /// <summary>
        /// Publishes the heartbeat as the executor timer does; the first message of type T after it.
        /// </summary>
        T Tick<T>(double hour) where T : MvxMessage
        {
            // TrySetResult keeps the first message; any later message of the same type is ignored
            // and raises no exception.
            var received = new TaskCompletionSource<T>();
            var messenger = Mvx.Resolve<IMvxMessenger>();
            // The subscription is made before the publish so that the reply cannot be missed, and
            // it ends when the using block is left.
            using (messenger.SubscribeOnMainThread<T>(m => received.TrySetResult(m)))
            {
                messenger.Publish(new TimerUpdatedMessage(this, _day.AddHours(hour)));
                // Waits up to ten seconds; on a timeout the assertion fails and names the message
                // type.
                Assert.True(received.Task.Wait(10000), typeof(T).Name);
                return received.Task.Result;
            }
        }

        // Driving 06:30-14:00 and 14:30-19:00 under the shipped baseline: 10:30 hours of driving are
        // used up at 17:30; the 15 hour window with its hour of grace from 06:00 ends at 22:00.
        static readonly (double, Type)[] LongDay =
        {
            (0, Type.OffDuty), (6, Type.OnDuty), (6.5, Type.Driving), (14, Type.OffDuty), (14.5, Type.Driving), (19, Type.OnDuty)
        };

        [Fact]
        public void RunningTheRulesGivesTheDrivingCountersAndStoresAViolationPastTheLimit()
        {
            Add(LongDay);

            // At 16:00 the driving is 7.5 hours from 06:30 to 14:00 plus 1.5 hours from 14:30, so
            // 9 hours are used and 1.5 of the 10.5 remain.
            var state = Tick<RuleStateUpdatedMessage>(16);
            Assert.Equal((TimeSpan.FromHours(9), TimeSpan.FromHours(1.5)), (state.DrivingTimeLeft.TimeUsed, state.DrivingTimeLeft.TimeRemaining));
            // The window ends at 22:00, which is 6 hours after 16:00.
            Assert.Equal(TimeSpan.FromHours(6), state.DrivingWindowLeft.TimeRemaining);
            // The counter state manager holds the very object that the message carried.
            Assert.Same(state, Mvx.Resolve<ICounterStateManager>().GetCurrentState());

            // By 20:00 the 10.5 hours were used up at 17:30, which gives the violation its
            // timestamp.
            var violation = Assert.Single(Tick<RuleViolationsHaveBeenAddedMessage>(20).Violations);
            Assert.Equal((LogbookViolationType.Driving, _day.AddHours(17.5)), (violation.LogbookViolationType, violation.EntryTimeStamp));
            Tick<RuleStateUpdatedMessage>(21);
            // The violation is read from storage only after one more tick, and it has the same id
            // as the reported one.
            Assert.Equal(violation.Id, Mvx.Resolve<ILogbookViolationManager>().GetViolationsFromDate(_day).Single().Id);
        }

        [Fact]
        public void TheSixteenHourExemptionTheDriverSelectedGivesItsDrivingLimit()
        {
            Add(LongDay);
            // The selection is stored at 05:00, before the first on-duty entry at 06:00.
            Mvx.Resolve<IDatabaseManager>().SaveRulesetUserEvent(new LogbookRulesetUserEvent
            {
                RuleSetCanonicalName = "SixteenHourPropertyExemption", EventType = LogbookRuleSetUserEventTypeEnum.Select, EventTimeStamp = _day.AddHours(5)
            });

            var state = Tick<RuleStateUpdatedMessage>(16);

            // Under this exemption the limit is 13 hours, and with 9 hours used 4 remain.
            Assert.Equal((TimeSpan.FromHours(13), TimeSpan.FromHours(4)), (state.DrivingTimeLeft.CounterLimit, state.DrivingTimeLeft.TimeRemaining));
        }

        [Fact]
        public void AWhatIfRunGivesTheViolationsOfItsEntriesAndLeavesTheStoredStateAlone()
        {
            // Only the entries up to off duty at 14:00 are stored, which is 7.5 hours of driving
            // and no violation.
            Add(LongDay.Take(4).ToArray());
            var state = Tick<RuleStateUpdatedMessage>(16);
            // The what-if list holds all six entries, with ids made from their hours.
            var whatIf = LongDay.Select(e => new LogbookEntry { Id = "e" + e.Item1, EntryTimeStamp = _day.AddHours(e.Item1), EventType = e.Item2 }).ToList();

            var violations = Mvx.Resolve<ILogbookStateSimulator>().SimulateRuleRun(_day.AddHours(20), whatIf).Violations;

            Assert.Equal(_day.AddHours(17.5), Assert.Single(violations).EntryTimeStamp);
            // The simulation changes neither the current counter state nor the stored violations
            // or entries.
            Assert.Same(state, Mvx.Resolve<ICounterStateManager>().GetCurrentState());
            Assert.Empty(Mvx.Resolve<ILogbookViolationManager>().GetViolationsFromDate(_day));
            Assert.Equal(4, _entries.RollingList.Count);
        }
    }
}
