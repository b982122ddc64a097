/*
 * Progress of a more-information request. Sync code sends requests that are in RequestPending.
 */
namespace MelreNex.US
{
    public enum RequestedInformationStates
    {
        None,
        RequestPending,
        Requested
    }
}
