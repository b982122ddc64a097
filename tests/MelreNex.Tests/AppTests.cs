/*
 * Runs the app from its container after InitializedApp.Start and checks three paths. On an
 * unpaired device, the app start presents only the sign-up options, and activating the demo driver
 * then yields the demo carrier's association. The time-travel view model's commands shift the app
 * clock by 24 h 30 min, persist the setting and close the view. The executor timer publishes a
 * tick at once. The first test runs the start on a thread whose MainThreadContext only queues
 * posted work, then drains that queue, so posted work runs after Start has returned.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.Association;
using MelreNex.US.DemoDriver;
using MelreNex.US.Time;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace MelreNex.Tests
{
    public class AppTests
    {
        [Fact]
        public async Task AppStartShowsTheSignUpOptionsOnADeviceThatIsNotPaired()
        {
            InitializedApp.Start();

            // On a main thread whose context runs posted work only once the thread is free again.
            var posted = new BlockingCollection<(SendOrPostCallback Work, object State)>();
            // LongRunning gives the start a dedicated thread, so the synchronization context set
            // on it affects no pool thread.
            var start = Task.Factory.StartNew(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new MainThreadContext(posted));
                Mvx.Resolve<IMvxAppStart>().Start();
                // TryTake without a timeout returns false as soon as the queue is empty, so
                // callbacks queued by earlier callbacks run only if they are added before that
                // check.
                while (posted.TryTake(out var item))
                    item.Work(item.State);
            }, TaskCreationOptions.LongRunning);

            // WhenAny returns whichever task ends first; if the 10 s delay wins, the test fails
            // with this message instead of hanging.
            Assert.True(start == await Task.WhenAny(start, Task.Delay(10000)), "the app start hung on its main thread");
            // Awaiting again rethrows any exception from the start thread, which WhenAny alone
            // would not surface.
            await start;
            Assert.Equal(typeof(DriverSignUpOptionsViewModel), TestApp.Presenter.Requests.Single().ViewModelType);
            Mvx.Resolve<IAssociationManager>().ActivateDeviceForDemoDriver();
            Assert.Equal("Demo Carrier", Mvx.IocConstruct<Core.US.Managers.AssociationManager>().GetActiveAssociation().OrganisationName);
        }

        [Fact]
        public void TardisCommandsMoveTheAppClock()
        {
            var settings = InitializedApp.Start();
            var timeManager = Mvx.Resolve<ITimeManager>();
            var tardis = Mvx.IocConstruct<TardisViewModel>();
            try
            {
                tardis.Start();
                var before = timeManager.CurrentDateTimeUtc;
                tardis.AddTwentyFourHoursCommand.Execute(null);
                tardis.AddThirtyMinutesCommand.Execute(null);
                tardis.ApplyDateTimeCommand.Execute(null);

                var shift = timeManager.CurrentDateTimeUtc - before;
                // 24 h plus 30 min is 1470 minutes; the range 1469 to 1471 allows for time passing
                // between the two readings.
                Assert.InRange(shift.TotalMinutes, 24 * 60 + 29, 24 * 60 + 31);
                Assert.Contains(settings.Calls, c => c.Name == "set_TardisDateTime");
                Assert.IsType<MvxClosePresentationHint>(TestApp.Presenter.Hints.Single());
            }
            finally
            {
                // The clock is set back through the static backdoor even when an assertion fails,
                // so later tests see the real time.
                TimeManager.AdjustDateTimeUITestBackdoor(DateTime.UtcNow);
            }
        }

        [Fact]
        public void ExecutorHeartbeatPublishesTheTimeAtOnce()
        {
            InitializedApp.Start();
            var ticks = new List<DateTime>();
            var token = Mvx.Resolve<IMvxMessenger>().SubscribeOnThreadPoolThread<TimerUpdatedMessage>(m => ticks.Add(m.NowUtc));

            Mvx.Resolve<ILogbookExecutorTimer>().StartExecutorTimerAndTickImmediately();

            // SpinUntil gives up silently after 2 s; if no tick came, ticks.First() throws and
            // fails the test.
            SpinWait.SpinUntil(() => ticks.Count > 0, 2000);
            // The published time must lie within 5 s of the time manager's current time.
            Assert.True(Math.Abs((Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc - ticks.First()).TotalSeconds) < 5);
            token.Dispose();
        }

        private sealed class MainThreadContext : SynchronizationContext
        {
            private readonly BlockingCollection<(SendOrPostCallback, object)> _posted;

            public MainThreadContext(BlockingCollection<(SendOrPostCallback, object)> posted) => _posted = posted;

            /// <summary>
            /// Only Post is overridden; Send keeps the base behaviour and runs the callback at once
            /// on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => _posted.Add((d, state));
        }
    }
}
