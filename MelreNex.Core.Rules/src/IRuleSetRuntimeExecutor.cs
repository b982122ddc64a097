/*
 * Runs a single rule set runtime. Initialise binds it to the runtime, the executor state, the
 * accumulated output and the event stream. Activation handlers then process logbook entry events,
 * and condition handlers process rule set system events, each at a given request time.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Configuration;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Contract.Summarisation;
using MelreNex.Core.Rules.EventStream;

namespace MelreNex.Core.Rules
{
    public interface IRuleSetRuntimeExecutor
    {
        void Initialise(IRuleSetRuntime ruleSetRuntime, RuleExecutorState state, RuleExecutorAccumulatedOutput accumulatedOutput, IQueryableRuleSetTimeBasedStream stream);
        IRuleSetRuntime RuleSetRuntime { get; }
        EventProcessingResult ExecuteActivationHandlers(DateTime timeForRequest, LogbookEntryEvent logbookEntryEvent);
        EventProcessingResult ExecuteConditionHandlers(RuleExecutorRuleSetSystemEvent logbookRuleSetSystemEvent, DateTime timeForRequest);
    }
}
