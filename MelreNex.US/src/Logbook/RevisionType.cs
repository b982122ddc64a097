/*
 * None is 0; New and REMOVED alias Add and Remove.
 */
namespace MelreNex.US.Logbook
{
    public enum RevisionType
    {
        None,
        Edit, 
        Add,
        Remove,
        Revision,
        New = Add,
        REMOVED = Remove
    }
}
