/*
 * Runs the counter stage of the sleeper-berth exclusion. It keeps a separate counter of
 * sleeper-berth time inside the current driving window. Once that counter meets its requirement,
 * its time is applied as a negative offset on the driving-window counter; otherwise the offset is
 * set back to zero. The steps run in a fixed order: realign with the driving window, increment,
 * stop, reset, then check the requirement. The offset is stored under the key "SbExclusion" and is
 * overwritten on every run.
 */
using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Counters;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Extensions;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowSbExclusion
{
    public class DrivingWindowSbExclusionCounterHandler : IRuleHandler
    {
        public RuleCanonicalName RuleCanonicalName
        {
            get { return RuleCanonicalNameRegistry.DrivingWindowSleeperBerthExclusion; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.Counter; }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingWindowSbExclusionRuleRuntime = request.State.Runtime.DrivingWindowSleeperBerthExclusionRuleRuntime;
            var drivingWindowRuleRuntime = request.State.Runtime.DrivingWindowLimitRuleRuntime;

            return InternalExecute((LogbookEntryEvent)request.LogbookEvent, request.TimeForRequest, drivingWindowRuleRuntime, drivingWindowSbExclusionRuleRuntime, request.State.Runtime.DutyPeriodLimitRuleRuntime);
        }

        internal RuleHandlerResult InternalExecute(LogbookEntryEvent latestEntry, DateTime endTimeForRequest, IDrivingWindowLimitRuleRuntime drivingWindowRuleRuntime, IDrivingWindowSleeperBerthExclusionRuleRuntime drivingWindowSbExclusionRuleRuntime, IDutyPeriodLimitRuleRuntime dutyPeriodLimitRuleRuntime)
        {
            var handlerResult = RuleHandlerResult.Create(this);

            // Runs first so time from a previous driving window is not carried into this window's
            // increment.
            drivingWindowSbExclusionRuleRuntime.ResetIfDependentWindowHasChangedAndHasStarted(drivingWindowRuleRuntime);

            if (drivingWindowSbExclusionRuleRuntime.ShouldIncrement(latestEntry))
            {
                // The time is tagged with the driving window's id, not the duty period's.
                drivingWindowSbExclusionRuleRuntime.IncrementCounter(latestEntry, endTimeForRequest, drivingWindowRuleRuntime.WindowId);
            }

            // Increment, stop and reset are separate checks on the same event, run in this order;
            // a reset below also discards time just added.
            if (drivingWindowSbExclusionRuleRuntime.ShouldStop(latestEntry))
            {
                drivingWindowSbExclusionRuleRuntime.StopCounter(latestEntry.EventTimeStamp);
            }

            if (drivingWindowSbExclusionRuleRuntime.ShouldReset(latestEntry))
            {
                drivingWindowSbExclusionRuleRuntime.ResetCounter();
            }

            // Example: 8 h counted with the requirement met sets the driving-window offset to
            // minus 8 h.
            if (drivingWindowSbExclusionRuleRuntime.IsRequirementMet())
            {
                drivingWindowRuleRuntime.SetCounterOffset("SbExclusion", -drivingWindowSbExclusionRuleRuntime.Counter.TimeUsed);
                return handlerResult;
            }

            // Setting zero rather than leaving the old value withdraws an exclusion applied
            // earlier once the requirement is no longer met, for example after a reset.
            drivingWindowRuleRuntime.SetCounterOffset("SbExclusion", TimeSpan.Zero);
            return handlerResult;
        }

    }
}
