using System;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.Conditions.DeselectAtEndOfDrivingWindow
{
    /// <summary>
    /// Handles the case of a user needing to deselect a ruleset at teh end of the current driving window.
    /// </summary>
    public interface IDeselectAtEndOfDrivingWindowRuleRuntime : IRuleRuntime
    {
        /// <summary>
        /// Keeps track of tehd driving window in which the ruleset has become applicable.
        /// </summary>
        Guid? FirstEncounteredDrivingWindowId { get; set; }
    }
}
