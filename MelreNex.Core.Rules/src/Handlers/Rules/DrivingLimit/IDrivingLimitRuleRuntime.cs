using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingLimit
{
    /// <summary>
    /// Driving limit for a window. ShouldStartNewWindow decides when counting begins afresh, and
    /// ShouldIncrement decides which entries count toward Limit.
    /// </summary>
    public interface IDrivingLimitRuleRuntime : IRuleRuntime
    {
        TimeSpan Limit { get;  }
        TimeSpan LimitExtension { get; }

        /// <summary>
        /// Determines whether the specified logbook event starts a new driving window.
        /// This usually happens after a certain or accumulated amount of rest time.
        /// </summary>
        /// <param name="latestEntry">The latest entry.</param>
        /// <returns>
        ///   <c>true</c> if [is new window] [the specified latest entry]; otherwise, <c>false</c>.
        /// </returns>
        bool ShouldStartNewWindow(LogbookEntryEvent latestEntry);

        /// <summary>
        /// Determines whether the specified logbook event instigates an increment to be performed against the rule runtime. 
        /// </summary>
        /// <param name="latestEntry">The latest entry.</param>
        /// <returns></returns>
        bool ShouldIncrement(LogbookEntryEvent latestEntry);
   
        /// <summary>
        /// Approaching the limit notification threshold.
        /// </summary>
        TimeSpan ApproachingLimitNotificationThreshold { get; }

    }
}
