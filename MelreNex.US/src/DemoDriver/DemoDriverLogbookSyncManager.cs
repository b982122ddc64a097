/*
 * Answers sync triggers for a demo driver by talking to the depot through IDemoDriverManager. The
 * constructor subscribes to two messages, network connected and state updated, and both run the
 * same routine on a thread-pool thread. That routine first makes sure the demo driver has been
 * signed up on the depot and stops if the sign-up fails. It then sends any pending request for
 * more information with the cell number, ZIP code and organization stored on the driver. Dispose
 * drops both subscriptions. The rolling-list members do no work: the pull completes at once, and
 * the result property returns a new, empty LogbookSyncResult on each read.
 */
using System;
using System.Threading.Tasks;
using MelreNex.US.Messages;
using MelreNex.US.Sync;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.DemoDriver
{
    public class DemoDriverLogbookSyncManager : ILogbookSyncManager
    {
     
        private readonly IMvxMessenger _messenger;
		private readonly IDemoDriverManager _demoDriverManager;

        /// <summary>
        /// MvvmCross holds subscriptions weakly by default, so these tokens must stay referenced
        /// for the handlers to keep firing. Dispose sets them to null.
        /// </summary>
        private MvxSubscriptionToken _onNetworkConnectedToken;
        private MvxSubscriptionToken _stateHasBeenUpdatedMessageToken;
        private readonly object _lock = new object();

        public DemoDriverLogbookSyncManager(IMvxMessenger messenger, IDemoDriverManager demoDriverManager)
        {
            _messenger = messenger;
            _demoDriverManager = demoDriverManager;

            _onNetworkConnectedToken = messenger.SubscribeOnThreadPoolThread<OnNetworkConnected>(async m => await OnSyncRequestAsync());

            _stateHasBeenUpdatedMessageToken = messenger.SubscribeOnThreadPoolThread<StateHasBeenUpdatedMessage>(async m => await OnSyncRequestAsync());
        }

        /// <summary>
        /// Both subscriptions call this. Nothing here stops two messages from running it at the
        /// same time.
        /// </summary>
        private async Task OnSyncRequestAsync()
        {
            // Sign-up comes first. If it fails, the method returns, so a pending information
            // request waits for a later message instead of going out for a driver the depot may
            // not know yet.
            if (!_demoDriverManager.DemoDriver.HasDemoDriverBeenSyncedToDepot)
            {
                var success = await _demoDriverManager.ExecuteSignUpWebRequestAsync();
                if (!success)
                {
                    return;
                }
            }

            // Only the RequestPending state sends. None and Requested skip the call, so a request
            // that has already gone out is not sent again by this routine.
            if (_demoDriverManager.DemoDriver.RequestedInformationState == RequestedInformationStates.RequestPending)
            {
                await _demoDriverManager.RequestMoreInformationAsync(_demoDriverManager.DemoDriver.CellNumber, _demoDriverManager.DemoDriver.ZipCode, _demoDriverManager.DemoDriver.OrganizationName);
            }
        }

        public void Dispose()
        {
            // The lock keeps two Dispose calls from racing. Setting each token to null makes a
            // second Dispose do nothing.
            lock (_lock)
            {
                if (_onNetworkConnectedToken != null)
                {
                    _messenger.Unsubscribe<OnNetworkConnected>(_onNetworkConnectedToken);
                    _onNetworkConnectedToken = null;
                }

                if (_stateHasBeenUpdatedMessageToken != null)
                {
                    _messenger.Unsubscribe<StateHasBeenUpdatedMessage>(_stateHasBeenUpdatedMessageToken);
                    _stateHasBeenUpdatedMessageToken = null;
                }
            }
        }

        /// <summary>
        /// Completes at once without contacting the depot. driverId is ignored.
        /// </summary>
        public async Task GetRollingListFromDepot(long? driverId)
        {
            await Task.FromResult(true);
        }

        public LogbookSyncResult RollingListPullResultFromDepot => new LogbookSyncResult();
    }
}
