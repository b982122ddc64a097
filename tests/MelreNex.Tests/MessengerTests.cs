/*
 * Checks that TrackedMessenger delivers every published message to its subscribers, while the
 * recorded Track calls name only the messages that do not implement IDontTrackMessage.
 */
using System.Linq;
using MelreNex.US.Messages;
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace MelreNex.Tests
{
    public class MessengerTests
    {
        /// <summary>
        /// Implementing IDontTrackMessage keeps this message out of the Track calls, while it still
        /// reaches its subscribers.
        /// </summary>
        private class SizeMessage : MvxMessage, IDontTrackMessage
        {
            public SizeMessage(object sender) : base(sender)
            {
            }
        }

        [Fact]
        public void TrackedMessengerDeliversEveryMessageAndTracksAllButUntrackedOnes()
        {
            TestApp.Reset();
            // Cleared so that Track calls from earlier tests cannot appear in the tracked list
            // below.
            TestApp.Insights.Calls.Clear();
            var messenger = new TrackedMessenger();
            var delivered = 0;
            messenger.SubscribeOnMainThread<OnNetworkConnected>(m => delivered++);
            var token = messenger.SubscribeOnMainThread<SizeMessage>(m => delivered++);

            messenger.Publish(new OnNetworkConnected(this));
            messenger.Publish(new SizeMessage(this));
            messenger.Unsubscribe<SizeMessage>(token);
            messenger.Publish(new SizeMessage(this));

            // Two deliveries: the connection message and the first SizeMessage. The third publish
            // comes after the unsubscribe, so it reaches no handler.
            Assert.Equal(2, delivered);
            var tracked = TestApp.Insights.Calls.Where(c => c.Name == "Track").Select(c => (string)c.Args[0]);
            Assert.Equal(new[] { nameof(OnNetworkConnected) }, tracked);
        }
    }
}
