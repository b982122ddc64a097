/*
 * A distinct exception type with no extra state, so handlers can catch it apart from other errors.
 */
using System;

namespace MelreNex.US.HelpOverlays
{
    public class HelpOverlayException : Exception
    {
        public HelpOverlayException()
        {
        }

        public HelpOverlayException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException so its stack trace survives the wrapping.
        /// </summary>
        public HelpOverlayException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
