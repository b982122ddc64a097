/*
 * Reports one logbook sync pass: whether it was required, ran and succeeded, counts pushed per
 * record kind, rolling list entries pulled and pull time in milliseconds.
 */
namespace MelreNex.US
{
    public class LogbookSyncResult
    {
        public bool SyncSuccess { get; set; }
        public bool DidRun { get; set; }
        public bool IsRequiredToRun { get; set; }
        public int PushedSnapshotCount { get; set; }
        public int PushedRulesetUserEventsCount { get; set; }
        public int PushedLogbookEntriesCount { get; set; }
        public int PushedViolationsCount { get; set; }
        public int PushedInspectionsCount { get; set; }
        public int PulledRollingListEntriesCount { get; set; }
        public long PullElapsedMilliseconds { get; set; }
    }
}
