using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit
{
    /// <summary>
    /// Limits how long a driving window lasts. WhenLastRestarted is nullable and may be unset
    /// before any restart; RestartAfterApplicableRest sets a restart time.
    /// </summary>
    public interface IDrivingWindowLimitRuleRuntime : IRuleRuntime
    {
        TimeSpan Limit { get;  }

        TimeSpan LimitExtension { get; }

        TimeSpan ApproachingLimitNotificationThreshold { get; }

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
        /// The last time we have seen this rule restarted.
        /// </summary>
        DateTime? WhenLastRestarted { get; }
        
        /// <summary>
        /// Restarts the rule after an applicable rest.
        /// </summary>
        /// <param name="restartDateTime"></param>
        void RestartAfterApplicableRest(DateTime restartDateTime);
    }
}
