/*
 * Runtime record for the reprocess-from-start-of-driving-window condition. It supplies the
 * canonical name that matches its handler, priority 10 and the rule-set activation-condition type,
 * and carries no extra state.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Strategies;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.ReprocessFromStartOfDrivingWindowWhenSelected
{
    public class ReprocessFromStartOfDrivingWindowWhenSelectedRuleRuntime : RuleRuntime, IReprocessFromStartOfDrivingWindowWhenSelectedRuleRuntime
    {
        public override DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.ReprocessFromStartOfDrivingWindowWhenSelected; }
        }

        public override ushort Priority
        {
            get { return 10; }
        }

        public override RuleTypeEnum RuleType
        {
            get { return RuleTypeEnum.RuleSetActivationCondition; }
        }
	}
}
