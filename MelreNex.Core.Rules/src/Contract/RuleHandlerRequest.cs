using System;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.EventStream;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// What a rule handler works on: the event at a time, the state, the rule runtime it handles
    /// and the output so far.
    /// </summary>
    public class RuleHandlerRequest
    {
        public RuleHandlerRequest(RuleExecutorState state, ILogbookEvent logbookEvent, DateTime timeForRequest, IRuleRuntime ruleRuntime, IQueryableRuleSetTimeBasedStream stream, RuleExecutorAccumulatedOutput accumulatedOutput)
        {
            State = state;
            LogbookEvent = logbookEvent;
            TimeForRequest = timeForRequest;
            RuleRuntime = ruleRuntime;
            Stream = stream;
            AccumulatedOutput = accumulatedOutput;
        }

        public RuleExecutorState State { get; }
        public ILogbookEvent LogbookEvent { get; }
        public DateTime TimeForRequest { get; }
        public IRuleRuntime RuleRuntime { get; set; }
        public IRuleSetRuntime RuleSetRuntime { get; set; }
        public IQueryableRuleSetTimeBasedStream Stream { get; }
        public RuleExecutorAccumulatedOutput AccumulatedOutput { get; }
    }
}
