using MelreNex.US.Driver;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.US.Segment
{
    /// <summary>
    /// Messenger message carrying the driver model to identify with the Segment analytics service.
    /// </summary>
    public class SegmentIdentifyMessage : MvxMessage
    {
        public IDriverModel Driver { get; set; }

        public SegmentIdentifyMessage(object sender) : base(sender)
        {
        }
    }
}
