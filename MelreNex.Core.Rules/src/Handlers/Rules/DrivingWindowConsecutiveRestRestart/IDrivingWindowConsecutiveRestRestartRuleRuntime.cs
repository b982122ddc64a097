using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowConsecutiveRestRestart
{   
    /// <summary>
    /// Rest restart for a driving window. ShouldIncrement adds qualifying rest to the counter and
    /// ShouldReset clears it; Limit is the rest required.
    /// </summary>
    public interface IDrivingWindowConsecutiveRestRestartRuleRuntime : IRuleRuntime
    {
        /// <summary>
        /// The looking defined for counter this runtime is responsible for counting.
        /// </summary>
        TimeSpan Limit { get;  }
        
        /// <summary>
        /// Determines whether the specified log book entry should be added to the underlying counter.
        /// </summary>
        /// <param name="latestEntry">The latest entry.</param>
        /// <returns>
        ///   <c>true</c> if [is rest break] [the specified latest entry]; otherwise, <c>false</c>.
        /// </returns>
        bool ShouldIncrement(LogbookEntryEvent latestEntry);
      
        /// <summary>
        /// Determines whether rule should restart.
        /// </summary>
        /// <param name="latestEntry">The latest entry.</param>
        /// <returns></returns>
        bool ShouldReset(LogbookEntryEvent latestEntry);
    }
}
