using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestLimit
{
    /// <summary>
    /// Limits driving before a break. This rule starts its window by its own test in
    /// ShouldStartNewWindow, not by the duty period restart.
    /// </summary>
    public interface IDrivingWithoutRestLimitRuleRuntime : IRuleRuntime
    {
        /// <summary>
        /// The max total driving is time prior to a break.
        /// </summary>
        TimeSpan Limit { get; }

        /// <summary>
        /// Determines whether the specified log book entry should be added to the underlying counter.
        /// </summary>
        /// <param name="latestEntry">The latest entry.</param>
        /// <returns>
        ///   <c>true</c> if [is driving] [the specified latest entry]; otherwise, <c>false</c>.
        /// </returns>
        bool ShouldIncrement(LogbookEntryEvent latestEntry);

        /// <summary>
        /// This might be for a new driving window limit, so we shouldn't go by the duty period restart.
        /// </summary>
        /// <param name="latestEntry"></param>
        /// <returns></returns>
        bool ShouldStartNewWindow(LogbookEntryEvent latestEntry);
  
        /// <summary>
        /// Approaching the limit notification threshold.
        /// </summary>
        TimeSpan ApproachingLimitNotificationThreshold { get; }

    }
}
