namespace MelreNex.Core.US.Http.Responses
{
    /// <summary>
    /// The base of the server's answers to a sync.
    /// </summary>
    public class BaseSyncResponse
    {
    }
}
