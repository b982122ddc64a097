using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.Messages
{
    /// <summary>
    /// The app's state has been updated, for instance after a rules run.
    /// </summary>
    public class StateHasBeenUpdatedMessage : MvxMessage
    {
        public StateHasBeenUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
