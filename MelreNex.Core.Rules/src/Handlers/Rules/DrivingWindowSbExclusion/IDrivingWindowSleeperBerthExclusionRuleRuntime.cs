using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowSbExclusion
{
    /// <summary>
    /// Sleeper berth rule bounded by PeriodMin and PeriodMax. ShouldStop and ShouldReset are
    /// separate tests, and IsRequirementMet reports whether the counted time qualifies.
    /// </summary>
    public interface IDrivingWindowSleeperBerthExclusionRuleRuntime : IRuleRuntime
    {
        /// <summary>
        /// The looking defined for counter this runtime is responsible for counting.
        /// </summary>
        TimeSpan PeriodMin { get;  }
        
        TimeSpan PeriodMax { get; }

        /// <summary>
        /// Determines whether the specified log book entry should be added to the underlying counter.
        /// </summary>
        /// <param name="latestEntry">The latest entry.</param>
        /// <returns>
        ///   <c>true</c> if [is rest break] [the specified latest entry]; otherwise, <c>false</c>.
        /// </returns>
        bool ShouldIncrement(LogbookEntryEvent latestEntry);

        
        bool ShouldStop(LogbookEntryEvent latestEntry);
      
        /// <summary>
        /// Determines whether rule should restart.
        /// </summary>
        /// <param name="latestEntry">The latest entry.</param>
        /// <returns></returns>
        bool ShouldReset(LogbookEntryEvent latestEntry);
     
        bool IsRequirementMet();
    }
}
