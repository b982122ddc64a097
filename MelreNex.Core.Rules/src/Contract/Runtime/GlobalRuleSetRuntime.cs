/*
 * Holds settings shared by all rule sets; here that is only the violation allowance, which
 * Initialise reads from the global parameters.
 */
using System;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.DomainObjects;
using CustomTimeSpan = System.TimeSpan;

namespace MelreNex.Core.Rules.Contract.Runtime
{
    public class GlobalRuleSetRuntime
    {
        private readonly IRuleSetParameterReader _ruleSetParameterReader = new RuleSetParameterReader();

        public CustomTimeSpan ViolationAllowance { get; private set; }

        public void Initialise(RuleSetParameters globalParameters)
        {
            // No user selections are consulted, and a missing key yields TimeSpan.Zero without a
            // warning report.
            ViolationAllowance = _ruleSetParameterReader.GetParameterValueIfExists("ViolationAllowance", globalParameters, null, StringExtensions.AsCustomTimeSpan, CustomTimeSpan.Zero);
        }

        public GlobalRuleSetRuntime DeepCopy()
        {
            // TimeSpan is a value type, so the copy is independent of the original.
            return new GlobalRuleSetRuntime
            {
                ViolationAllowance = ViolationAllowance
            };
        }
    }
}
