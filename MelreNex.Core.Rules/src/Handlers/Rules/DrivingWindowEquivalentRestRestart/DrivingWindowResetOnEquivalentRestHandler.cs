using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;

namespace MelreNex.Core.Rules.Handlers.Rules.DrivingWindowEquivalentRestRestart
{
    /// <summary>
    /// Restart handler for the equivalent-rest rule: when enough split rest has accumulated, it
    /// adds a system event that restarts the driving window and asks for reprocessing.
    /// </summary>
    public class DrivingWindowResetOnEquivalentRestHandler : IRuleHandler
    {
        private readonly IUniqueIdCreator _uniqueIdCreator = UniqueIdCreator.Instance;

        public RuleCanonicalName RuleCanonicalName { get { return RuleCanonicalNameRegistry.DrivingWindowEquivalentRestRestart; } }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.Restart; }
        }

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            //require runtime and handler request parameters
            var runtime = request.State.Runtime.DrivingWindowEquivalentRestRestartRuleRuntime;

            //get handler request typecast
            var logbookEvent = (LogbookEntryEvent)request.LogbookEvent;
            var ruleHandlerResult = RuleHandlerResult.Create(this);
            //Check whether any counter for equivalent rest has satisfied, if so, reset
            var equivalenceMatchingCounters = runtime.DetermineEquivalenceMatchingCounters();

            // The reset happens before the counters are updated below, so it uses the counter
            // state from before this event.
            if (equivalenceMatchingCounters.HasEquivalenceBeenMet &&
                equivalenceMatchingCounters.EarliestCounter != null)
            {
                var earliestCounterStopTime = equivalenceMatchingCounters.EarliestCounter.WhenStopped;

                // Without a stop time there is no timestamp for the restart event, so no restart
                // is raised.
                if (earliestCounterStopTime != null)
                {
                    // The restart is stamped with the time the earliest matching counter stopped,
                    // not the time of this event.
                    var systemEvent = new RestartDrivingWindowSystemEvent
                    {
                        EventTimeStamp = (DateTime)earliestCounterStopTime,
                        Id = _uniqueIdCreator.NewUniqueId(),
                        RuleCanonicalName = request.RuleRuntime.RuleCanonicalName
                    };

                    request.State.SystemEvents.Add(systemEvent);

                    // Both flags are set together, so the executor learns that a system event was
                    // added and that it should replay from the start of the driving window.
                    ruleHandlerResult.Signal.SignalType = SignalTypeEnum.ReprocessFromStartOfDrivingWindow |
                                                          SignalTypeEnum.SystemEventAdded;
                }
            }

            //then update any counters that are not yet met
            runtime.CheckShouldStopCurrentCounter(logbookEvent);

            //Then after, start any counter to counters picked up by the stop counter check
            runtime.CheckWhetherToKeepCounter();

            //Then update for main counter
            runtime.UpdateMainCounter();

            return ruleHandlerResult;
        }
    }
}
