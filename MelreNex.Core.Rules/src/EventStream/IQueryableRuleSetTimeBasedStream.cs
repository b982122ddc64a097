using System;
using System.Collections.Generic;

namespace MelreNex.Core.Rules.EventStream
{
    /// <summary>
    /// Read-only view of the combined streams at one point in time.
    /// </summary>
    public interface IQueryableRuleSetTimeBasedStream
    {
        /// <summary>
        /// Gets a collection of events at the current time in the stream.
        /// </summary>
        EventsAtTimeInStream EventsAtCurrentTimeInStream { get; }

        /// <summary>
        /// Gets a copy of the rule sets that are active in the stream currently.
        /// </summary>
        /// <returns></returns>
        List<SelectedRuleSet> CurrentRuleSets();

        /// <summary>
        /// Calculates some statistics from from the rule sets from a specified date.
        /// </summary>
        /// <param name="fromDateTime"></param>
        /// <returns></returns>
        RuleSetStats GetRuleSetStats(DateTime fromDateTime);
        
        /// <summary>
        /// Gets the time of the stream currently set to
        /// </summary>
        DateTime TimeInStream { get; }

        /// <summary>
        /// Whether any event remains after TimeInStream.
        /// </summary>
        bool HasMore { get; }
    }
}
