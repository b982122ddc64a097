/*
 * Entry point that runs the rules for one request against a supplied executor state and returns
 * the result.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Contract.Summarisation;

namespace MelreNex.Core.Rules
{
    public interface IRuleExecutor
    {
        RuleExecutorExecuteResult Execute(RuleExecutorRequest request, RuleExecutorState state);
    }
}
