/*
 * Moves the duty-period window forward when the counter started before the earliest window start
 * allowed for the current request time. It restarts the counter at that start and records a
 * RestartDutyPeriodWindowSystemEvent with the same time. It then signals that processing should
 * repeat from the start of the duty period, with a system event added.
 */
using System;
using MelreNex.Core.Rules.Contract;
using static MelreNex.Core.Rules.Handlers.Rules.BaseRuleHandler;

namespace MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit
{
    public class DutyPeriodSlideWindowHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName => DomainObjects.RuleCanonicalNameRegistry.DutyPeriodLimit;
        public RuleHandlerTypeEnum HandlerType => RuleHandlerTypeEnum.Restart;
        private readonly IUniqueIdCreator _uniqueIdCreator = UniqueIdCreator.Instance;

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var runtime = request.State.Runtime.DutyPeriodLimitRuleRuntime;
            var entryEvent = (LogbookEntryEvent)request.LogbookEvent;
            var accumulatedOutput = request.AccumulatedOutput;
            var endTimeForRequest = request.TimeForRequest;
            var result = RuleHandlerResult.Create(this);

            // No slide happens while the counter has no start time, because the nullable
            // comparison is false.
            if (runtime.ShouldSlideDutyPeriodStart(runtime.Counter.WhenStarted, endTimeForRequest))
            {
                var startDutyPeriodOn = runtime.CalculateStartOfDutyPeriodFromDate(endTimeForRequest);
                runtime.StartCounter(startDutyPeriodOn, Guid.Empty);
                request.State.SystemEvents.Add(new RestartDutyPeriodWindowSystemEvent { EventTimeStamp = startDutyPeriodOn, Id = _uniqueIdCreator.NewUniqueId(), RuleCanonicalName = request.RuleRuntime.RuleCanonicalName });
                // Both signals are set together, so the caller sees the reprocess request and the
                // new system event.
                result.Signal.SignalType = SignalTypeEnum.ReprocessFromStartOfDutyPeriod | SignalTypeEnum.SystemEventAdded;
            }

            return result;
        }
    }
}
