namespace MelreNex.US.Logbook
{
    /// <summary>
    /// Replaced on logbook entries by SyncStatus, but still used on violations.
    /// </summary>
    public enum LogbookStatus
    {
        /// <summary>
        ///     the vehicle that the logbook is on has been changed, so a new logbook will get created.  This logbook becomes out
        ///     dated
        /// </summary>
        New,

        /// <summary>
        ///     Logbook has been updated (by the driver) has been updated and is awaiting syncing
        /// </summary>
        Updated,

        /// <summary>
        ///     logbook is currently selected for sending to the depot, awaiting response
        /// </summary>
        Sending_New,

        /// <summary>
        ///     logbook is currently selected for sending to the depot, the logbook had been updated and is awaiting syncing,
        ///     awaiting response
        /// </summary>
        Sending_Updated,

        /// <summary>
        ///     awaiting depot response?
        /// </summary>
        Received,

        /// <summary>
        ///     depot has received the logbook, server has updated the special numbered sequence?
        /// </summary>
        ReceivedByDepot,
        NotStarted,
        Pending,
        InProgress,
        Verified,
        AwaitingSync,
        ReadyForDriverSign
    }
}
