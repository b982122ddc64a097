/*
 * Subscribes on the main thread to three Segment message types and forwards each to the Segment
 * analytics client, keeping the tokens in fields. Track and screen calls use the current driver's
 * id; identify uses the message's driver, falling back to the current one.
 */
using System;
using System.Collections.Generic;
using MelreNex.US.Base;
using MelreNex.US.Driver;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.Segment
{
    /// <summary>
    /// Hands the Segment messages that the app publishes to Segment's analytics, under the
    /// driver's id (the demo id, then the depot id, then "0", as for insights). It must be kept
    /// alive, since the messenger holds its subscriptions weakly.
    /// </summary>
    public class SegmentSubscriber
    {
        /// <summary>
        /// Lazy, so the driver manager is resolved on the first message rather than at
        /// construction.
        /// </summary>
        private readonly Lazy<IDriverManager> _driverManager = new Lazy<IDriverManager>(Mvx.Resolve<IDriverManager>);
        private readonly MvxSubscriptionToken _trackToken;
        private readonly MvxSubscriptionToken _screenToken;
        private readonly MvxSubscriptionToken _identifyToken;

        public SegmentSubscriber(IMvxMessenger messenger)
        {
            _trackToken = messenger.SubscribeOnMainThread<SegmentTrackMessage>(OnTrack);
            _screenToken = messenger.SubscribeOnMainThread<SegmentScreenMessage>(OnScreen);
            _identifyToken = messenger.SubscribeOnMainThread<SegmentIdentifyMessage>(OnIdentify);
        }

        private string UserId(IDriverModel driver)
        {
            driver = driver ?? _driverManager.Value.CurrentDriver;
            // With no driver at all this gives "0"; a driver with demo id 7 gives "7" whatever its
            // depot id.
            return (driver?.DemoDriverId ?? driver?.DepotId ?? 0).ToString();
        }

        private void OnTrack(SegmentTrackMessage message)
        {
            global::Segment.Analytics.Track(UserId(null), message.EventName.GetDescription(), message.Props);
            // Reset comes after Track so the event still goes out under the current id.
            if (message.Reset)
            {
                global::Segment.Analytics.Reset();
            }
        }

        private void OnScreen(SegmentScreenMessage message)
        {
            global::Segment.Analytics.Screen(UserId(null), message.Screen.ToString(), message.Props);
        }

        private void OnIdentify(SegmentIdentifyMessage message)
        {
            // With a null message driver the id falls back to the current driver, but the traits
            // are sent as nulls.
            global::Segment.Analytics.Identify(UserId(message.Driver), new Dictionary<string, object>
            {
                { "firstName", message.Driver?.FirstName },
                { "lastName", message.Driver?.LastName },
                { "email", message.Driver?.EmailAddress }
            });
        }
    }
}
