using System;
using MelreNex.US.Logging;

namespace MelreNex.Core.US
{
    public static class CoreConstants
    {
        /// <summary>
        /// Five failed pairing attempts within this time lock the app until it has passed.
        /// </summary>
        public static readonly TimeSpan FailedAttemptsTimeFrame = TimeSpan.FromMinutes(15);

        /// <summary>
        /// How much the app logs; at Verbose the device information shows the passphrase.
        /// </summary>
        public static LogLevel CurrentLoggingLevel = LogLevel.Info;
    }
}
