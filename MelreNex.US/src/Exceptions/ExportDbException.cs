/*
 * A separate exception type that callers can catch by type; each constructor forwards its
 * arguments to the matching Exception constructor.
 */
using System;

namespace MelreNex.US.Exceptions
{
    public class ExportDbException : Exception
    {
        public ExportDbException()
        {
        }

        public ExportDbException(string message) : base(message)
        {
        }

        public ExportDbException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
