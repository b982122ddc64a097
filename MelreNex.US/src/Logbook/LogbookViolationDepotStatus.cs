/*
 * Depot state of a violation; Valid is 0, so it is the default.
 */
namespace MelreNex.US.Logbook
{
    public enum LogbookViolationDepotStatus
    {
        Valid,
        Invalid,
        Pending,
        Sent
    }
}
