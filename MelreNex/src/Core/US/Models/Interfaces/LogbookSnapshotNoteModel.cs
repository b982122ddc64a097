/*
 * Extends the base note with an int reference to one snapshot activity.
 */
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Models.Interfaces
{
    public class LogbookSnapshotNoteModel : BaseNoteModel
    {
        public int SnapshotActivityId { get; set; }
    }
}
