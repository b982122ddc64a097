/*
 * Empty abstract base for request bodies; SyncRequest derives from it.
 */
namespace MelreNex.Core.US.Http.Requests
{
    public abstract class BaseRequest
    {

    }
}
