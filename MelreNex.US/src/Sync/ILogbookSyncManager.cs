/*
 * Pulls a driver's rolling list from the depot and exposes the pull result; implementations are
 * disposable.
 */
using System;
using System.Threading.Tasks;

namespace MelreNex.US.Sync
{
    public interface ILogbookSyncManager : IDisposable
    {
        Task GetRollingListFromDepot(long? driverId);
        LogbookSyncResult RollingListPullResultFromDepot { get; }
    }
}
