/*
 * Applies its rule set unconditionally. Every run adds an Apply system event for the rule set,
 * stamped at the request time with a fresh id, and signals that a system event was added.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.RuleSetIsAppliedImmediately
{
    public class RuleSetIsAppliedImmediatelyHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return DomainObjects.RuleCanonicalNameRegistry.RuleSetIsAppliedImmediately; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.RuleSetCondition; }
        }

        readonly IUniqueIdCreator _uniqueIdCreator = UniqueIdCreator.Instance; 

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            // Only the rule set's canonical name is read from this runtime, to label the event.
            var ruleSetRuntime = request.RuleSetRuntime; //existing rule set runtime
            var result = RuleHandlerResult.Create(this);

            // Unlike the end-of-window auto-activation, the event time here is the request time
            // itself, so the rule set applies from the moment it was requested.
            request.State.SystemEvents.Add(new RuleExecutorRuleSetSystemEvent
            {
                EventTimeStamp = request.TimeForRequest,
                CreatedTimeStamp = request.TimeForRequest,
                RuleSetEventType = LogbookRuleSetSystemEventTypeEnum.Apply,
                RuleSetCanonicalName = ruleSetRuntime.RuleSetCanonicalName,
                Id =  _uniqueIdCreator.NewUniqueId(),
            });
            // Only SystemEventAdded is signalled; no reprocessing from the driving-window start is
            // asked for.
            result.Signal = new ResultSignal {SignalType = SignalTypeEnum.SystemEventAdded};
            return result;
        }
    }
}
