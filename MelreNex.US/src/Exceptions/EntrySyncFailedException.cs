/*
 * A distinct exception type that adds nothing to Exception; its three constructors pass their
 * arguments to the base.
 */
using System;

namespace MelreNex.US.Exceptions
{
    public class EntrySyncFailedException : Exception
    {
        public EntrySyncFailedException(){}
        public EntrySyncFailedException(string message): base(message){}
        public EntrySyncFailedException(string message, Exception inner): base(message, inner){}
    }
}
