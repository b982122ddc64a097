using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// A rule handler is a handler that is given an event - it determines if the event applies to it.
    /// For example, is a driving event onto a driving counter to determine it's effect. AA driving event against a duty period 
    /// or also a restart counter.
    /// Note that there is no state in a rule handler. All state should be kept in the RuleRuntime IHandlerState
    /// that is passed to the Rule Handler to operate on.
    /// </summary>
    public interface IRuleHandler
    {
        /// <summary>
        /// If the rule handler can exec must  have a name so that states an be lined up to rule handlers.
        /// </summary>
        RuleCanonicalName RuleCanonicalName { get;}
        /// <summary>
        /// The type of rule handler this is so it can be indexed by type in the executions.
        /// </summary>
        RuleHandlerTypeEnum HandlerType { get; }

        /// <summary>
        /// Determined if the rule handler should run at all on the event.
        ///
        /// e.g. a opening a duty period for a driving rule, or driving for a rest rule
        /// </summary>
        /// <param name="request">The request containing teh event</param>
        /// <returns>True if the rule handler should run.</returns>
        bool ShouldExecute(RuleHandlerRequest request);
    
        /// <summary>
        /// Execute the rule handler on the event.
        /// </summary>
        /// <param name="request">The request containing the event.</param>
        /// <returns>the result of the rule handler </returns>
        RuleHandlerResult Execute(RuleHandlerRequest request);
    }
}
