/*
 * Runs an ordered list of rule handlers against one shared request and skips any handler whose
 * ShouldExecute declines. Signals from handlers that report being signalled are gathered into one
 * result. No handler's outcome stops the loop, so every raised signal is collected in list order.
 */
using System.Collections.Generic;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules
{
    public static class HandlerExecutorHelper
    {
        public static EventProcessingResult ExecuteHandlers(RuleHandlerRequest handlerRequest, List<RuleRuntimeHandler> orderedRuleHandlerExecutions)
        {
            var eventProcessingResult = new EventProcessingResult();

            for (var k = 0; k < orderedRuleHandlerExecutions.Count; k++)
            {
                var ruleHandler = orderedRuleHandlerExecutions[k].RuleHandler;

                // The same request object is reused, so its RuleRuntime is overwritten for each
                // handler before ShouldExecute sees it.
                handlerRequest.RuleRuntime = orderedRuleHandlerExecutions[k].RuleRuntime;

                if (!ruleHandler.ShouldExecute(handlerRequest))
                {
                    continue;
                }

                var ruleHandlerResult = ruleHandler.Execute(handlerRequest);

                if (ruleHandlerResult.Signal.IsSignalled)
                {
                    eventProcessingResult.Signals.Add(ruleHandlerResult.Signal);
                }
            }

            return eventProcessingResult;
        }
    }
}
