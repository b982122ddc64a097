/*
 * Plain holder for the display values of one logbook list row: two label texts, two time-range
 * texts, a duration text, two Android resource ids and a tag.
 */
namespace MelreNex.Android.US.Controls
{
    public class LogbookListItemViewInfo
    {
        public string EventTypeText { get; set; }
        public string EventTypeWithDurationText { get; set; }
        public string FromToDurationTextWithDate { get; set; }
        public string FromToDurationTextNoDate { get; set; }
        public int BackgroundResourceId { get; set; }
        public int ImageResourceId { get; set; }
        public string DurationText { get; set; }
        public string Tag { get; set; }
    }
}
