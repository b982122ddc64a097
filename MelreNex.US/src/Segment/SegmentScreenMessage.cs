using MvvmCross.Plugins.Messenger;

using Props = Segment.Model.Properties;

namespace MelreNex.US.Segment
{
    /// <summary>
    /// Messenger message naming a screen for Segment, with optional properties and a flag to
    /// override driver details.
    /// </summary>
    public class SegmentScreenMessage : MvxMessage
    {
        public SegmentScreen Screen { get; set; }
        public Props Props { get; set; }
        public bool OverrideDriverDetails { get; set; }

        public SegmentScreenMessage(object sender) : base(sender)
        {
        }
    }
}
