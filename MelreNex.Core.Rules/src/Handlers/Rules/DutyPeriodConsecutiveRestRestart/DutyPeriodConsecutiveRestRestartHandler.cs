/*
 * Restarts the duty period once a consecutive rest requirement is met, and clears the rest counter
 * when rest is broken. InternalExecute reads both runtimes. If the duty period has started and the
 * rest counter has run down to zero with a recorded hit time, it adds a restart system event to
 * the executor state at that hit time and resets the duty period counter. Then any entry outside
 * the rest states resets the rest counter.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.Handlers.Rules.DutyPeriodLimit;

namespace MelreNex.Core.Rules.Handlers.Rules.DutyPeriodConsecutiveRestRestart
{
    public class DutyPeriodConsecutiveRestRestartHandler : IRuleHandler
    {
        /// <summary>
        /// Supplies the id for each restart system event.
        /// </summary>
        private readonly IUniqueIdCreator _uniqueIdCreator = MelreNex.Core.Rules.Contract.UniqueIdCreator.Instance;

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
                return RuleHandlerTypeEnum.Restart;
            }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var dutyPeriodRuleRuntime = request.State.Runtime.DutyPeriodLimitRuleRuntime;
            var dutyPeriodConsecutiveRestRuleRuntime = request.State.Runtime.DutyPeriodConsecutiveRestRestartRuleRuntime;
            return InternalExecute((LogbookEntryEvent)request.LogbookEvent,
                                   dutyPeriodRuleRuntime,
                                   dutyPeriodConsecutiveRestRuleRuntime,
                                   request.AccumulatedOutput,
                                   request.State);
        }

        #endregion IRuleHandler implementation

        internal RuleHandlerResult InternalExecute(LogbookEntryEvent logbookEntryEvent,
                                                   IDutyPeriodLimitRuleRuntime dutyPeriodRuleRuntime,
                                                   IDutyPeriodConsecutiveRestRestartRuleRuntime dutyPeriodConsecutiveRestRuleRuntime,
                                                   RuleExecutorAccumulatedOutput accumulatedOutput,
                                                   RuleExecutorState state)
        {
            var result = RuleHandlerResult.Create(this);

            // if the duty period has started and the consecutive rest requirement was reached
            if (dutyPeriodRuleRuntime.Counter.IsStarted && dutyPeriodConsecutiveRestRuleRuntime.Counter.TimeRemaining.IsZero())
            {
                // add a restart event at this particular time
                if (dutyPeriodConsecutiveRestRuleRuntime.Counter.WhenTimeRemainingHitZero != null)
                {
                    // The event is stamped with the moment rest was completed, not the current
                    // entry's time, so the restart lands where the requirement was met.
                    state.SystemEvents.Add(new RestartDutyPeriodWindowSystemEvent
                    {
                        EventTimeStamp = dutyPeriodConsecutiveRestRuleRuntime.Counter.WhenTimeRemainingHitZero.Value,
                        Id = _uniqueIdCreator.NewUniqueId(),
                        RuleCanonicalName = RuleCanonicalNameRegistry.DutyPeriodConsecutiveRestRestart,
                    });

                    // The system event and this counter reset happen only when a hit time is
                    // recorded; without one, nothing restarts even at zero remaining.
                    dutyPeriodRuleRuntime.ResetCounter();
                }
            }

            // if Consecutive Rest was interrupted, reset the counter
            if (dutyPeriodConsecutiveRestRuleRuntime.ShouldReset(logbookEntryEvent))
            {
                dutyPeriodConsecutiveRestRuleRuntime.ResetCounter();
            }

            return result;
        }
    }
}
