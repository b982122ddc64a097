/*
 * Carries a flag set of signal types. IsSignalled is true when any flag is set, and
 * RequiresReprocessing checks the flags against the two reprocess types through IsOneOf.
 */
using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules
{
    public class ResultSignal
    {
        public SignalTypeEnum SignalType { get; set; }

        public bool IsSignalled => SignalType != 0;

        public bool RequiresReprocessing => SignalType.IsOneOf(SignalTypeEnum.ReprocessFromStartOfDrivingWindow,
            SignalTypeEnum.ReprocessFromStartOfDutyPeriod);
    }
}
