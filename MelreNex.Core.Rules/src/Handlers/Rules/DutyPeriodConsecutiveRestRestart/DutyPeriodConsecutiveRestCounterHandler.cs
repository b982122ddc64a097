/*
 * Advances the consecutive-rest counter that can restart a duty period. ShouldExecute skips
 * requests older than the counter's last update. InternalExecute first lets the counter reset
 * against the duty period window, then adds time for entries in rest states, tagged with the duty
 * period window id.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using System;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DutyPeriodConsecutiveRestRestart
{
    public class DutyPeriodConsecutiveRestCounterHandler : IRuleHandler
    {
        #region IRuleHandler implementation

        public RuleCanonicalName RuleCanonicalName
        {
            get
            {
                return RuleCanonicalNameRegistry.DutyPeriodConsecutiveRestRestart;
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
            var ruleRuntime = request.State.Runtime.DutyPeriodConsecutiveRestRestartRuleRuntime;
            // Runs when the last update marker is at or before either the request time or the
            // entry's timestamp. Example: marker 12:00, request 11:00 and entry 10:00 is skipped,
            // while a request at 12:00 runs.
            return ruleRuntime.Counter.LastUpdateMarker <= request.TimeForRequest || ruleRuntime.Counter.LastUpdateMarker <= request.LogbookEvent.EventTimeStamp;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var ruleRuntime = request.State.Runtime.DutyPeriodConsecutiveRestRestartRuleRuntime;
            var dutyPeriodWindowRuleRuntime = request.State.Runtime.DutyPeriodLimitRuleRuntime;
            // The cast throws if the event is not a LogbookEntryEvent.
            return InternalExecute((LogbookEntryEvent)request.LogbookEvent,
                request.TimeForRequest,
                dutyPeriodWindowRuleRuntime,
                ruleRuntime);
        }

        #endregion IRuleHandler implementation

        internal RuleHandlerResult InternalExecute(LogbookEntryEvent logbookEntryEvent,
                                                   DateTime endTimeForRequest,
                                                   IDutyPeriodLimitRuleRuntime dutyPeriodRuleRuntime,
                                                   IDutyPeriodConsecutiveRestRestartRuleRuntime dutyPeriodConsecutiveRestRuleRuntime)
        {
            var result = RuleHandlerResult.Create(this);
            // The reset check comes first, so time for this entry lands on the counter as it
            // stands after any reset tied to the duty period window.
            dutyPeriodConsecutiveRestRuleRuntime.ResetIfDependentWindowHasChangedAndHasStarted(dutyPeriodRuleRuntime);
            if (dutyPeriodConsecutiveRestRuleRuntime.ShouldIncrement(logbookEntryEvent))
            {
                dutyPeriodConsecutiveRestRuleRuntime.IncrementCounter(logbookEntryEvent, endTimeForRequest, dutyPeriodRuleRuntime.WindowId);
            }
            return result;
        }
    }
}
