using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.Messages
{
    /// <summary>
    /// The device has a network connection again.
    /// </summary>
    public class OnNetworkConnected : MvxMessage
    {
        public OnNetworkConnected(object sender) : base(sender)
        {
        }
    }
}
