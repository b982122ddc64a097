/*
 * Messenger message describing one Segment track event with its properties and flags for sending
 * immediately, resetting and overriding driver details.
 */
using MvvmCross.Plugins.Messenger;

using Props = Segment.Model.Properties;

namespace MelreNex.US.Segment
{
    public class SegmentTrackMessage : MvxMessage
    {
        public SegmentEvent EventName { get; set; }
        public Props Props { get; set; }
        public bool SendNow { get; set; }
        public bool Reset { get; set; }
        public bool OverrideDriverDetails { get; set; }

        public SegmentTrackMessage(object sender, SegmentEvent eventName, Props props, bool sendNow = false, bool reset = false, bool overrideDriverDetails = false) : base(sender)
        {
            SendNow = sendNow;
            Props = props;
            EventName = eventName;
            Reset = reset;
            OverrideDriverDetails = overrideDriverDetails;
        }

        /// <summary>
        /// Reset-only form: EventName keeps its enum default and Props stays null, so only Reset
        /// carries meaning.
        /// </summary>
        public SegmentTrackMessage(object sender, bool reset = false) : base(sender)
        {
            SendNow = false;
            Reset = reset;
        }
    }
}
