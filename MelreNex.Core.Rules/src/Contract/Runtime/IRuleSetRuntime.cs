/*
 * Runtime state of a rule set: its name, priority, mode, condition rule runtimes, selection and
 * start times, and the user's parameter choices across its rules.
 */
using System;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract.Runtime
{
    public interface IRuleSetRuntime
    {
        RuleSetCanonicalName RuleSetCanonicalName { get; set; }

        int Priority { get; set; }

        RuleSetRuntimeModeEnum Mode { get; set; }

        RuleRuntimes ConditionRuntimes { get; set; }

        DateTime SelectedDateTime { get; set; }

        DateTime StartedDateTime { get; set; }

        LogbookRuleSetUserSelectedParameters UserSelectedParameterAcrossRules { get; }

        IRuleSetRuntime DeepCopy();
    }
}
