using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using System;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    /// <summary>
    /// Equivalent rest restart. Increment must run on all counters before the restart is judged,
    /// and UpdateMainCounter only after the counters are updated. ResetIfDrivingWindowChanged stops
    /// counting once the driving window has ended.
    /// </summary>
    public interface IDrivingWindowEquivalentRestRestartRuleRuntime : IRuleRuntime
    {
        /// <summary>
        /// Scenario: driving window has ended, so no longer restart counting
        /// </summary>
        /// <param name="drivingWindowLimitRuleRuntime"></param>
        void ResetIfDrivingWindowChanged(IDrivingWindowLimitRuleRuntime drivingWindowLimitRuleRuntime);
      
        /// <summary>
        /// Before the restart works, it should increment all counters
        /// </summary>
        /// <param name="latestEntry"></param>
        /// <param name="endTimeForRequest"></param>
        /// <param name="drivingWindowId"></param>
        void Increment(
            LogbookEntryEvent latestEntry,
            DateTime endTimeForRequest,
            Guid drivingWindowId);
        
        void CheckShouldStopCurrentCounter(LogbookEntryEvent latestEntry);
       
        /// <summary>
        /// Rules out counters without eligible rest
        /// </summary>
        void CheckWhetherToKeepCounter();

        /// <summary>
        /// Works out which counter(s) are the equivalence match.
        /// </summary>
        /// <returns></returns>
        IEquivalenceMatchingCounters DetermineEquivalenceMatchingCounters();

        /// <summary>
        /// Once the current counter state has been updated, this determines whether the main counter should be updated.
        /// </summary>
        void UpdateMainCounter();
    }
}
