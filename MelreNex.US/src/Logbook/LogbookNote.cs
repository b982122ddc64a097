/*
 * A logbook note that points at its entry by id, with an optional position, a note type and
 * revision fields.
 */
using System;

namespace MelreNex.US.Logbook
{
    /// <summary>
    /// A note on the entry whose id is LogId, created now.
    /// </summary>
    public class LogbookNote : BaseNoteModel, ILogbookNote
    {
        /// <summary>
        /// The parameterless form leaves every field at its default, so CreatedTimeStamp stays at
        /// DateTime.MinValue until set.
        /// </summary>
        public LogbookNote()
        {
        }

        public LogbookNote(string logId, string note, double? latitude, double? longitude, LogbookNoteType noteType)
        {
            LogId = logId;
            Note = note;
            Latitude = latitude;
            Longitude = longitude;
            NoteType = noteType;
            // Taken from DateTime.UtcNow, so the stamp is always UTC, whatever zone the driver
            // uses.
            CreatedTimeStamp = DateTime.UtcNow;
        }

        public string LogId { get; set; }
        public LogbookNoteType NoteType { get; set; }
        public double? Longitude { get; set; }
        public double? Latitude { get; set; }
        public RevisionType RevisionType { get; set; }
        public DateTime? RevisionSupersededTimeStamp { get; set; }
    }
}
