/*
 * Where an entry came from; Manual is 0 and so the default.
 */
namespace MelreNex.US.Logbook
{
    public enum LogbookEntryType
    {
        Manual,
        System,
        Auto,
        PersonalUse
    }
}
