/*
 * Advances the driving-without-rest counter for each logbook entry whose state the rule counts.
 * Execute pulls this rule's runtime and the driving window runtime from the request state and
 * hands them to InternalExecute. InternalExecute first lets the counter reset against the driving
 * window, then increments it and tags the time with that window's id.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Handlers.Rules.DrivingWindowLimit;
using System;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWithoutRestLimit
{
    public class DrivingWithoutRestWindowCounterHandler : IRuleHandler
    {
        #region IRuleHandler implementation

        public RuleCanonicalName RuleCanonicalName
        {
            get
            {
                return RuleCanonicalNameRegistry.DrivingWithoutRestLimit;
            }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get
            {
                return RuleHandlerTypeEnum.Counter;
            }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            // Always runs; filtering happens inside through ShouldIncrement.
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var drivingWithoutRestWindowRuleRuntime = request.State.Runtime.DrivingWithoutRestLimitRuleRuntime;
            var drivingRuleWindowRuleRuntime = request.State.Runtime.DrivingWindowLimitRuleRuntime;
            return InternalExecute((LogbookEntryEvent)request.LogbookEvent,
                request.TimeForRequest,
                drivingRuleWindowRuleRuntime,
                drivingWithoutRestWindowRuleRuntime);
        }

        #endregion IRuleHandler implementation

        /// <summary>
        /// Takes the runtimes as interfaces rather than reading them from a request.
        /// </summary>
        internal RuleHandlerResult InternalExecute(LogbookEntryEvent logbookEntryEvent,
                                                   DateTime endTimeForRequest,
                                                   IDrivingWindowLimitRuleRuntime drivingWindowRuleRuntime,
                                                   IDrivingWithoutRestLimitRuleRuntime drivingWithoutRestWindowRuleRuntime)
        {
            var result = RuleHandlerResult.Create(this);

            // Runs before the increment, so this entry's time is added to the counter as it stands
            // after any reset tied to a changed driving window.
            drivingWithoutRestWindowRuleRuntime.ResetIfDependentWindowHasChangedAndHasStarted(drivingWindowRuleRuntime);

            if (drivingWithoutRestWindowRuleRuntime.ShouldIncrement(logbookEntryEvent))
            {
                // Increment the driving window without rest counter
                drivingWithoutRestWindowRuleRuntime.IncrementCounter(logbookEntryEvent, endTimeForRequest, drivingWindowRuleRuntime.WindowId);
            }

            return result;
        }
    }
}
