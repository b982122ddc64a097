using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Strategies;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingLimit
{
    /// <summary>
    /// Runtime for the driving limit. It adds no parameters beyond those RuleRuntime loads.
    /// </summary>
    public class DrivingLimitRuleRuntime : RuleRuntime, IDrivingLimitRuleRuntime
	{
		public override DomainObjects.RuleCanonicalName RuleCanonicalName
		{
            get { return RuleCanonicalNameRegistry.DrivingLimit; }
		}
        public override RuleTypeEnum RuleType
        {
            get { return RuleTypeEnum.RestStop; }
        }
        public override ushort Priority
        {
            get { return 30; }
        }

        protected override void LoadParameters(GlobalRuleSetRuntime globalRuntime)
        {
            base.LoadParameters(globalRuntime);
        }
    }
}
