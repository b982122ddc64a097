/*
 * Declares a single call that returns the current counters as a CountersHaveBeenUpdatedMessage.
 */
using MelreNex.Core.US.Managers.Messages;

namespace MelreNex.Core.US.Managers.Interfaces
{
    public interface ILogbookCounterManager
    {
        CountersHaveBeenUpdatedMessage GetCountersState();
    }
}
