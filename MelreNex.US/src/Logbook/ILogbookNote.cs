/*
 * A note carrying a LogId, a note type, optional coordinates and revision fields, extending the
 * base note.
 */
using System;

namespace MelreNex.US.Logbook
{
    public interface ILogbookNote : IBaseNoteModel
    {
        string LogId { get; set; }
        LogbookNoteType NoteType { get; set; }
        double? Longitude { get; set; }
        double? Latitude { get; set; }
        RevisionType RevisionType { get; set; }
        DateTime? RevisionSupersededTimeStamp { get; set; }
    }
}
