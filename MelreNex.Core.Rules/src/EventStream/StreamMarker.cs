/*
 * A saved stream position, stored as the id of the event before the cursor; DeepCopy clones it.
 */
namespace MelreNex.Core.Rules.EventStream
{
    public class StreamMarker
    {
        public string PrevEventId { get; set; }

        public StreamMarker DeepCopy()
        {
            return new StreamMarker
            {
                PrevEventId = this.PrevEventId
            };
        }
    }
}
