using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit
{
    /// <summary>
    /// Caps work within a rolling period, for example 70 hours in 84. The period potentially starts
    /// at StartTimeOfDay but may slide: ShouldSlideDutyPeriodStart decides whether it moves, and
    /// CalculateStartOfDutyPeriodFromDate works the start out from RollingPeriod and
    /// StartTimeOfDay.
    /// </summary>
    public interface IDutyPeriodLimitRuleRuntime : IRuleRuntime
    {
        /// <summary>
        /// The rolling period over which we need to monitor the max work allowed limit,
        /// e.g 84 hour rolling period.
        /// </summary>
        TimeSpan RollingPeriod { get;  }

        /// <summary>
        /// The actual max work allowed within the rolling period,e.g. 70 hours
        /// </summary>
        TimeSpan MaxWorkAllowed { get; }

        /// <summary>
        /// The time of day at which the rolling period potentially starts.
        /// Potentially start, because the rolling period can always be extended.
        /// e.g. midnight
        /// </summary>
        TimeSpan StartTimeOfDay { get; }

       
        /// <summary>
        /// Margin before MaxWorkAllowed at which an approaching-limit notification applies.
        /// </summary>
        TimeSpan ApproachingLimitNotificationThreshold { get; }

        /// <summary>
        /// Determines whether the  start time for the duty period should slide away from the DateTime in param whenDutyPeriodStarted.
        /// </summary>
        /// <param name="whenDutyPeriodStarted"></param>
        /// <param name="endTimeForRequest"></param>
        /// <returns></returns>
        bool ShouldSlideDutyPeriodStart(DateTime? whenDutyPeriodStarted, DateTime endTimeForRequest);

        /// <summary>
        /// Calculates the Start of the Duty Period from the date, given the parameters: RollingPeriod and StartTimeOfDay
        /// </summary>
        /// <param name="endTimeForRequest"></param>
        /// <returns></returns>
        DateTime CalculateStartOfDutyPeriodFromDate(DateTime endTimeForRequest);



        /// <summary>
        /// Determines whether the specified log book entry is work and should be added to the 
        /// underlying counter.
        /// </summary>
        /// <param name="latestEntry">The latest entry.</param>
        /// <returns>
        ///   <c>true</c> if [is work] [the specified latest entry]; otherwise, <c>false</c>.
        /// </returns>
        bool ShouldIncrement(LogbookEntryEvent latestEntry);
    }
}
