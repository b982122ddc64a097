/*
 * Runtime record for the auto-activate-at-end-of-baseline-driving-window condition. It fixes the
 * canonical name its handler also reports, a priority of 10 and the rule-set activation-condition
 * type, and adds no state beyond RuleRuntime.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Strategies;

namespace MelreNex.Core.Rules.Handlers.ActivationConditions.AutoActivateAtEndOfBaselineDrivingWindow
{
    public class AutoActivateAtEndOfBaselineDrivingWindowRuleRuntime : RuleRuntime, IAutoActivateAtEndOfBaselineDrivingWindowRuleRuntime
    {
        public override DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.AutoActivateAtEndOfBaselineDrivingWindow; }
        }

        /// <summary>
        /// The other activation-condition runtimes here also use priority 10.
        /// </summary>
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
