/*
 * Queues an action on the thread pool and returns without waiting for it to run.
 */
namespace MelreNex.Core.US.Utils
{
    using System;
    using System.Threading;

    public static class BackgroundTask
    {
        public static void Run(Action action)
        {
            ThreadPool.QueueUserWorkItem(state => action.Invoke());
        }
    }
}
