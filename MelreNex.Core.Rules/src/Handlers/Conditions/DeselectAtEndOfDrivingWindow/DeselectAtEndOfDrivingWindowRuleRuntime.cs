/*
 * Runtime record for the deselect-at-end-of-driving-window condition. Besides its name, priority
 * 10 and the rule-set condition type, it holds the first driving-window id its handler saw.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Handlers.Conditions.DeselectAtEndOfDrivingWindow
{
    public class DeselectAtEndOfDrivingWindowRuleRuntime :
        RuleRuntime,
        IDeselectAtEndOfDrivingWindowRuleRuntime
    { 
        public override DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.DeselectAtEndOfDrivingWindow; }
        }

        public override ushort Priority
        {
            get { return 10; }
        }

        public override RuleTypeEnum RuleType
        {
            get { return RuleTypeEnum.RuleSetCondition; }
        }

        /// <summary>
        /// Null until the handler sees a started window, and set back to null when the rule set
        /// expires.
        /// </summary>
        public Guid? FirstEncounteredDrivingWindowId { get; set; }
    }
}
