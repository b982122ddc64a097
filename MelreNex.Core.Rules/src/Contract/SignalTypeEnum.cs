/*
 * Bit flags that combine, e.g. value 5 sets ReprocessFromStartOfDutyPeriod and SystemEventAdded
 * together.
 */
using System;

namespace MelreNex.Core.Rules.Contract
{
    [Flags]
    public enum SignalTypeEnum
    {
        None = 0,
        ReprocessFromStartOfDutyPeriod = 1,
        ReprocessFromStartOfDrivingWindow = 2,
        SystemEventAdded = 4
    }
}
