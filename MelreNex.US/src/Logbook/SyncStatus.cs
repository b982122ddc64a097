namespace MelreNex.US.Logbook
{
    /// <summary>
    /// A failed entry sits at SyncError apart from ToBeSynced, so retries can find it.
    /// </summary>
    public enum SyncStatus
    {
        /// <summary>
        /// ToBeSynced - entry is awaiting sync with the depot
        /// </summary>
        ToBeSynced,

        /// <summary>
        /// Syncing - entry is working through the sync process with the depot, it could be either receiving a remote depot value, pushing a local depot value or swapping a local temporary id with a depot id and then either receiving or pushing.
        /// </summary>
        Syncing,

        /// <summary>
        /// SyncError - error occured when attempting to sync the entry with the depot
        /// </summary>
        SyncError,

        /// <summary>
        /// Synced - entry is in sync with the depot
        /// </summary>
        Synced,
        Partial,
        Pending = ToBeSynced,
        Complete = Synced
    }
}
