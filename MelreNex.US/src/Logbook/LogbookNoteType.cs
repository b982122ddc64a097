/*
 * Normal is 0; Note and Text are other names for it.
 */
namespace MelreNex.US.Logbook
{
    public enum LogbookNoteType
    {
        Normal,
        System,
        Note = Normal,
        Text = Normal
    }
}
