/*
 * Bundles three stream markers with a timestamp so that several streams are saved and restored
 * together as one position.
 */
using System;

namespace MelreNex.Core.Rules.EventStream
{
    public class TimeBlockStreamMarker
    {
        public StreamMarker EntryStreamMarker { get; set; }
        public StreamMarker RuleSetUserStreamMarker { get; set; }
        public StreamMarker RuleSetSystemStreamMarker { get; set; }

        public DateTime TimeInStream { get; set; }

        /// <summary>
        /// An unset timestamp, DateTime.MinValue, marks the marker empty whatever the three stream
        /// markers hold.
        /// </summary>
        public bool IsEmpty => TimeInStream == DateTime.MinValue;

        /// <summary>
        /// All three stream markers must be non-null here, since each is copied through its own
        /// DeepCopy.
        /// </summary>
        public TimeBlockStreamMarker DeepCopy()
        {
            return new TimeBlockStreamMarker
            {
                EntryStreamMarker = this.EntryStreamMarker.DeepCopy(),
                RuleSetUserStreamMarker = this.RuleSetUserStreamMarker.DeepCopy(),
                RuleSetSystemStreamMarker = this.RuleSetSystemStreamMarker.DeepCopy(),
                TimeInStream = this.TimeInStream
            };
        }
    }
}
