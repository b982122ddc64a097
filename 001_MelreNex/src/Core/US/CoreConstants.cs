using System;

namespace MelreNex.Core.US
{
    public static class CoreConstants
    {
        /// <summary>
        /// Five failed pairing attempts within this time lock the app until it has passed.
        /// </summary>
        public static readonly TimeSpan FailedAttemptsTimeFrame = TimeSpan.FromMinutes(15);
    }
}
