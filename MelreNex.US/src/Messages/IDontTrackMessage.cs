namespace MelreNex.US.Messages
{
    /// <summary>
    /// Marks a message that TrackedMessenger delivers without tracking it.
    /// </summary>
    public interface IDontTrackMessage
    {
    }
}
