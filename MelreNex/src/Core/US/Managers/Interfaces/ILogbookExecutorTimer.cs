/*
 * Declares two ways to start the executor timer: started alone, or started with an immediate first
 * tick.
 */
namespace MelreNex.Core.US.Managers.Interfaces
{
    public interface ILogbookExecutorTimer
    {
        void StartExecutorTimer();
        void StartExecutorTimerAndTickImmediately();
    }
}
