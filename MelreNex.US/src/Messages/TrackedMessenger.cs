using System;
using System.Collections.Generic;
using MelreNex.US.Insights;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.Messages
{
    /// <summary>
    /// The app's messenger: tracks each published message by its type name, unless it is an
    /// IDontTrackMessage, then delivers it through a messenger hub.
    /// </summary>
    public class TrackedMessenger : IMvxMessenger
    {
        private readonly IMvxMessenger _messenger = new MvxMessengerHub();

        /// <summary>
        /// Resolved on the first tracked message, since the messenger is created before insights
        /// can run.
        /// </summary>
        private readonly Lazy<IInsightsUtils> _insightsUtils = new Lazy<IInsightsUtils>(Mvx.Resolve<IInsightsUtils>);

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return _messenger.SubscribeOnMainThread(deliveryAction, reference, tag);
        }

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return _messenger.SubscribeOnThreadPoolThread(deliveryAction, reference, tag);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            _messenger.Unsubscribe<TMessage>(mvxSubscriptionId);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (!(message is IDontTrackMessage))
            {
                _insightsUtils.Value.Track(message.GetType().Name, new Dictionary<string, string>
                {
                    { "Sender", message.Sender.GetType().Name }
                });
            }
            _messenger.Publish(message);
        }
    }
}
