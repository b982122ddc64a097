/*
 * Advances the duty period counter for logbook entries that the duty period runtime counts.
 * ShouldExecute skips a request when the counter's last update marker is later than both the
 * request time and the entry's timestamp. InternalExecute then increments the counter without any
 * reset against another window.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using System;

namespace MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit
{
    public class DutyPeriodWindowCounterHandler : IRuleHandler
    {
        #region IRuleHandler implementation

        public RuleCanonicalName RuleCanonicalName
        {
            get
            {
                return RuleCanonicalNameRegistry.DutyPeriodLimit;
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
            var ruleRuntime = request.State.Runtime.DutyPeriodLimitRuleRuntime;

            // Example: marker 09:00 with request 08:30 and entry 08:00 is skipped; a request at
            // 09:00 runs, since the check is inclusive.
            return ruleRuntime.Counter.LastUpdateMarker <= request.TimeForRequest ||
                ruleRuntime.Counter.LastUpdateMarker <= request.LogbookEvent.EventTimeStamp;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var ruleRuntime = request.State.Runtime.DutyPeriodLimitRuleRuntime;
            // The cast throws if the event is not a LogbookEntryEvent.
            return InternalExecute((LogbookEntryEvent)request.LogbookEvent,
                                   request.TimeForRequest,
                                   ruleRuntime,
                                   request.AccumulatedOutput);
        }

        #endregion IRuleHandler implementation

        internal RuleHandlerResult InternalExecute(LogbookEntryEvent logbookEntryEvent,
                                                   DateTime endTimeForRequest,
                                                   IDutyPeriodLimitRuleRuntime ruleRuntime,
                                                   RuleExecutorAccumulatedOutput accumulatedOutput)
        {
            var result = RuleHandlerResult.Create(this);
            if (ruleRuntime.ShouldIncrement(logbookEntryEvent))
            {
                // Unlike the dependent counters, which pass their outer window's id, this call
                // passes Guid.Empty.
                ruleRuntime.IncrementCounter(logbookEntryEvent, endTimeForRequest, Guid.Empty);
            }
            return result;
        }
    }
}
