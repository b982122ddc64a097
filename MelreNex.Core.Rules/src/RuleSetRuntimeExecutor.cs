/*
 * Binds one rule-set runtime to the shared executor state, accumulated output and stream, so its
 * activation or condition handlers can be run on demand. Initialise must be called before either
 * Execute method, since both read only the fields it sets. Each Execute call gets the runtime's
 * ordered handlers from a handler factory and builds a RuleHandlerRequest tagged with the runtime.
 * It passes both to HandlerExecutorHelper, whose collected signals it returns.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.EventStream;

namespace MelreNex.Core.Rules
{
    public class RuleSetRuntimeExecutor : IRuleSetRuntimeExecutor
    {
        private IRuleSetRuntime _ruleSetRuntime;
        private RuleExecutorState _state;
        private RuleExecutorAccumulatedOutput _accumulatedOutput;

        readonly IRuleSetRuntimeHandlerFactory _ruleSetRuntimeHandlerFactory = new RuleSetRuntimeHandlerFactory();
        private IQueryableRuleSetTimeBasedStream _stream;

        public void Initialise(IRuleSetRuntime ruleSetRuntime, 
            RuleExecutorState state,
            RuleExecutorAccumulatedOutput accumulatedOutput,
            IQueryableRuleSetTimeBasedStream stream)
        {
            _ruleSetRuntime = ruleSetRuntime;
            _state = state;
            _accumulatedOutput = accumulatedOutput;
            _stream = stream;
        }

        public IRuleSetRuntime RuleSetRuntime => _ruleSetRuntime;

        public EventProcessingResult ExecuteActivationHandlers(DateTime timeForRequest, LogbookEntryEvent logbookEntryEvent)
        {
            var orderedRuleHandlerExecutions = _ruleSetRuntimeHandlerFactory.GetOrderedActivationConditionHandlers(_ruleSetRuntime);
            
            // The request carries the triggering entry event. ExecuteConditionHandlers passes the
            // rule-set system event in the same position, and RuleExecutor supplies null there.
            return HandlerExecutorHelper.ExecuteHandlers(new RuleHandlerRequest(_state, logbookEntryEvent, timeForRequest, null, _stream, _accumulatedOutput)
            {
                RuleSetRuntime = _ruleSetRuntime
            }, orderedRuleHandlerExecutions);
        }

        public EventProcessingResult ExecuteConditionHandlers(RuleExecutorRuleSetSystemEvent logbookRuleSetSystemEvent, DateTime timeForRequest)
        {
            var orderedRuleHandlerExecutions = _ruleSetRuntimeHandlerFactory.GetOrderedConditionHandlers(_ruleSetRuntime);

            // The time given is the stream time of the caller, not an event's own timestamp.
            return HandlerExecutorHelper.ExecuteHandlers(new RuleHandlerRequest(_state, logbookRuleSetSystemEvent, timeForRequest, null, _stream, _accumulatedOutput)
            {
                RuleSetRuntime = _ruleSetRuntime
            }, orderedRuleHandlerExecutions);
        }
    }
}
