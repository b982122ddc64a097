// Stand-in for the MvvmCross Messenger plugin and the main-thread dispatcher contract
// (MvvmCross 4.x): a hub that delivers each published message to the subscribers of its type,
// on the main thread through the registered IMvxMainThreadDispatcher (inline when none is
// registered) or on the thread pool. Subscriptions last until unsubscribed or their token is
// disposed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Platform.Core
{
    /// <summary>
    /// Keeps one list of subscription records, each with a new GUID, the message type, a delivery
    /// mode and a delegate that casts to that type, and guards every change to it with a lock on
    /// the list. Publish copies the matching records under the lock and delivers outside it, so an
    /// action may subscribe or unsubscribe without deadlocking. A record matches when the message
    /// is an instance of its type, so a base-type subscriber also gets derived messages. Disposing
    /// the token or calling Unsubscribe removes the record by its GUID.
    /// </summary>
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}

namespace MvvmCross.Plugins.Messenger
{
    public enum MvxReference
    {
        Weak,
        Strong
    }

    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; private set; }
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _dispose;

        public MvxSubscriptionToken(Guid id, Action dispose)
        {
            Id = id;
            _dispose = dispose;
        }

        public Guid Id { get; }

        public void Dispose() => _dispose();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;

        MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private enum Delivery
        {
            MainThread,
            ThreadPool
        }

        private sealed class Subscription
        {
            public Guid Id;
            public Type MessageType;
            public Delivery Delivery;
            public Action<MvxMessage> Action;
        }

        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        /// <summary>
        /// In this stub, reference and tag are ignored and every subscription is held strongly
        /// until it is removed, unlike MvvmCross, where a weak subscription ends once its token is
        /// garbage collected.
        /// </summary>
        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add(deliveryAction, Delivery.MainThread);

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add(deliveryAction, Delivery.ThreadPool);

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            if (mvxSubscriptionId != null)
                Remove(mvxSubscriptionId.Id);
        }

        private void Remove(Guid id)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Id == id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            List<Subscription> receivers;
            lock (_subscriptions)
                receivers = _subscriptions.Where(s => s.MessageType.IsInstanceOfType(message)).ToList();

            foreach (var subscription in receivers)
            {
                var action = subscription.Action;
                switch (subscription.Delivery)
                {
                    case Delivery.ThreadPool:
                        Task.Run(() => action(message));
                        break;
                    case Delivery.MainThread when Mvx.CanResolve<IMvxMainThreadDispatcher>():
                        Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() => action(message));
                        break;
                    default:
                        action(message);
                        break;
                }
            }
        }

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, Delivery delivery) where TMessage : MvxMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));

            var subscription = new Subscription
            {
                Id = Guid.NewGuid(),
                MessageType = typeof(TMessage),
                Delivery = delivery,
                Action = m => deliveryAction((TMessage)m)
            };
            lock (_subscriptions)
                _subscriptions.Add(subscription);

            return new MvxSubscriptionToken(subscription.Id, () => Remove(subscription.Id));
        }
    }
}
