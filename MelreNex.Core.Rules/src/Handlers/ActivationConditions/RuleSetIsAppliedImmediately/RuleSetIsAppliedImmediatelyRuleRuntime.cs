/*
 * Runtime record for the applied-immediately condition. It gives the matching canonical name,
 * priority 10 and the rule-set activation-condition type, with no state of its own.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Strategies;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.RuleSetIsAppliedImmediately
{
    public class RuleSetIsAppliedImmediatelyRuleRuntime : RuleRuntime, IRuleSetIsAppliedImmediatelyRuleRuntime
    {
        public override DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.RuleSetIsAppliedImmediately; }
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
