/*
 * An exception type of its own, caught by type; its three constructors only forward message and
 * inner exception to Exception.
 */
using System;

namespace MelreNex.US.Exceptions
{
    public class PeriodSyncFailedException : Exception
    {
        public PeriodSyncFailedException() { }
        public PeriodSyncFailedException(string message) : base(message) { }
        public PeriodSyncFailedException(string message, Exception inner) : base(message, inner) { }
    }
}
