/*
 * Per-rule runtime state: the rule's identity, owning rule set, mode, priority, parameters and
 * user selections, plus a counter. Through this interface the counter is read-only, and starting,
 * stopping, resetting, incrementing and offsetting it are runtime methods. Start and increment
 * also take the window id of a dependent runtime. That id is kept next to this runtime's own
 * window id, linking its counting to another rule's window.
 */
using System;
using MelreNex.Core.Rules.Counters;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract.Runtime
{
    public interface IRuleRuntime
    {
        RuleCanonicalName RuleCanonicalName { get; }

        RuleSetCanonicalName RuleSetCanonicalName { get; }

        RuleRuntimeModeEnum Mode { get; set; }

        RuleSetParameters Parameters { get; }

        ushort Priority { get; }

        RuleTypeEnum RuleType { get; }

        IReadOnlyCounter Counter { get; }

        LogbookRuleSetUserSelectedParameters UserSelectedParameters { get; }

        void Reinitialise(
            RuleSetCanonicalName ruleSetCanonicalName,
            RuleSetParameters parameters,
            GlobalRuleSetRuntime globalRuntime,
            LogbookRuleSetUserSelectedParameters userSelectedParameters);

        Guid WindowId { get; }

        Guid DependentRuleRuntimeWindowId { get; }

        void StartCounter(DateTime startDateTime, Guid dependentRuleRuntimeWindowId);

        void StopCounter(DateTime stopDateTime);

        void ResetCounter();

        CounterIncrementResult IncrementCounter(
            LogbookEntryEvent latestEntry,
            DateTime endTimeForRequest,
            Guid dependentRuleRuntimeWindowId);

        void SetCounterOffset(string tag, TimeSpan offset);

        IRuleRuntime DeepCopy();
    }
}
