using System;
using MelreNex.US.Logbook;
using MelreNex.US.Time;

namespace MelreNex.Core.US.Utils
{
    /// <summary>
    /// Shared helpers for entry attributes and durations.
    /// </summary>
    public class CommonFunctions
    {
        public string GetAttributeValue(string attributes, string key)
        {
            return LogbookAttributes.GetValue(attributes, key);
        }

        /// <summary>
        /// Seconds from start to end, both taken to the minute.
        /// </summary>
        public double GetTimeDifferenceInSecondsMinutesPrecision(DateTime startTime, DateTime endTime)
        {
            return (DateUtil.ClearSeconds(endTime) - DateUtil.ClearSeconds(startTime)).TotalSeconds;
        }
    }
}
