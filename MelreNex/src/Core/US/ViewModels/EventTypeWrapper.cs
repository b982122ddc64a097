/*
 * Pairs a display caption with a logbook event type so it can be shown in lists. ToString returns
 * the caption, and both equality and hashing use only the caption.
 */
using MelreNex.Core;
using MelreNex.Core.Api.Models.EventData;
using MelreNex.Core.US.Managers;
using MelreNex.US.Logbook;
using MelreNex.US.MVVM;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.ViewModels
{
    public class EventTypeWrapper
    {
        public LogbookEventType EventType { get; set; }

        public override string ToString()
        {
            return Caption;
        }

        public override bool Equals(object obj)
        {
            var wrapper = obj as EventTypeWrapper;
            if (wrapper == null) return false;

            // EventType is ignored, so two wrappers with the same caption but different event
            // types count as equal, matching GetHashCode.
            return wrapper.Caption == this.Caption;
        }

        public override int GetHashCode()
        {
            return Caption == null ? 0 : Caption.GetHashCode();
        }

        public EventTypeWrapper(string caption, LogbookEventType eventType)
        {
            this.Caption = caption;
            this.EventType = eventType;
        }

        public string Caption { get; private set; }
    }
}
