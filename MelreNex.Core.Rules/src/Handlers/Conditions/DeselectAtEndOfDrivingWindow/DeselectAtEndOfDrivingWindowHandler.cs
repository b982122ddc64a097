/*
 * Expires its rule set once the driving window it first saw has been replaced by a new one. On its
 * own runtime it stores the id of the first started driving window. When the shared driving-window
 * runtime later shows a different id and a restart time, it clears the stored id, adds an expiry
 * system event stamped at that restart, and signals reprocessing from the driving-window start.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;

namespace MelreNex.Core.Rules.Handlers.Conditions.DeselectAtEndOfDrivingWindow
{
    public class DeselectAtEndOfDrivingWindowHandler : IRuleHandler
    {
        public DomainObjects.RuleCanonicalName RuleCanonicalName
        {
            get { return DomainObjects.RuleCanonicalNameRegistry.DeselectAtEndOfDrivingWindow; }
        }

        public RuleHandlerTypeEnum HandlerType
        {
            get { return RuleHandlerTypeEnum.RuleSetCondition; }
        }

        readonly IUniqueIdCreator _uniqueIdCreator = UniqueIdCreator.Instance; 

        public bool ShouldExecute(RuleHandlerRequest request)
        {
            return true;
        }

        public RuleHandlerResult Execute(RuleHandlerRequest request)
        {
            var result = RuleHandlerResult.Create(this);

            // The as cast gives null for any other runtime type, and the null check below then
            // skips all work.
            var deselectRuntime = request.RuleRuntime as DeselectAtEndOfDrivingWindowRuleRuntime;
            var drivingWindowRuntime = request.State.Runtime.DrivingWindowLimitRuleRuntime;

            if (deselectRuntime != null && drivingWindowRuntime != null)
            {
                // The window id is captured once, and only after the driving-window counter has
                // started. An unstarted window is never remembered.
                if (deselectRuntime.FirstEncounteredDrivingWindowId == null && drivingWindowRuntime.Counter.IsStarted)
                {
                    deselectRuntime.FirstEncounteredDrivingWindowId = drivingWindowRuntime.WindowId;
                }

                // A different id means the driving window first seen has ended and another has
                // begun.
                if (deselectRuntime.FirstEncounteredDrivingWindowId != null &&
                    deselectRuntime.FirstEncounteredDrivingWindowId != drivingWindowRuntime.WindowId)
                {
                    // Without a restart time the stored id is kept, so the same check runs again
                    // on the next request.
                    if (drivingWindowRuntime.WhenLastRestarted.HasValue)
                    {
                        // Clearing the id lets a later run capture the new window and expire the
                        // rule set again at the end of that one.
                        deselectRuntime.FirstEncounteredDrivingWindowId = null;
                        // The expiry type follows the rule set's mode: Monitoring gives
                        // ExpiredAfterMonitoring, and any other mode gives ExpiredAfterApplied.
                        request.State.SystemEvents.Add(new RuleExecutorRuleSetSystemEvent()
                        {
                            RuleSetCanonicalName = request.RuleSetRuntime.RuleSetCanonicalName,
                            EventTimeStamp = drivingWindowRuntime.WhenLastRestarted.Value,
                            CreatedTimeStamp = drivingWindowRuntime.WhenLastRestarted.Value,
                            Id = _uniqueIdCreator.NewUniqueId(),
                            RuleSetEventType = (request.RuleSetRuntime.Mode == RuleSetRuntimeModeEnum.Monitoring
                                ? LogbookRuleSetSystemEventTypeEnum.ExpiredAfterMonitoring
                                : LogbookRuleSetSystemEventTypeEnum.ExpiredAfterApplied) 
                        });
                        // Replay must start from the driving-window start so the events after the
                        // restart are processed without this rule set.
                        result.Signal.SignalType = SignalTypeEnum.ReprocessFromStartOfDrivingWindow | SignalTypeEnum.SystemEventAdded;
                    }
                }
            }
            return result;
        }
    }
}
