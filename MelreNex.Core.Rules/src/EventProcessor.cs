/*
 * Static entry points that apply logbook events to a shared RuleExecutorState and report signals
 * back to the caller. ProcessEntryEvent gets the rule handlers ordered by the factory and runs
 * them on one request through HandlerExecutorHelper. ProcessLogbookRulesetUserEvent turns a user's
 * select or deselect into a rule set system event appended to state.SystemEvents, and signals that
 * an event was added and, where needed, that the driving window must be reprocessed.
 * ProcessLogbookRulesetSystemEvent applies rule set system events to state.Runtime through the
 * runtime manager, adding, replacing, activating or removing rule set runtimes. All three methods
 * change the state they are given rather than copying it.
 */
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.EventStream;

namespace MelreNex.Core.Rules
{
    public class EventProcessor
    {
        /// <summary>
        /// One shared id generator supplies the Id of every system event created in this class.
        /// </summary>
        private static readonly IUniqueIdCreator _uniqueIdCreator = MelreNex
            .Core.Rules.Contract.UniqueIdCreator.Instance;

        /// <summary>
        /// The result is whatever HandlerExecutorHelper returns for a single request that carries
        /// the state, the entry event, the request time, the stream and the accumulated output; the
        /// request's fourth argument is passed as null.
        /// </summary>
        public static EventProcessingResult ProcessEntryEvent(LogbookEntryEvent logbookEntryEvent,
            System.DateTime timeForRequest, IQueryableRuleSetTimeBasedStream stream,
            RuleExecutorAccumulatedOutput accumulatedOutput, RuleExecutorState state,
            IRuleSetRuntimeHandlerFactory ruleSetRuntimeHandlerFactory)
        {
            // The order in which handlers run is decided by the factory from the current rule
            // runtimes, not here.
            var orderedHandlers = ruleSetRuntimeHandlerFactory.GetOrderedRuleHandlers(state.Runtime.RuleRuntimes);

            return HandlerExecutorHelper.ExecuteHandlers(new RuleHandlerRequest(state, logbookEntryEvent,
                timeForRequest, null, stream, accumulatedOutput), orderedHandlers);
        }

        /// <summary>
        /// Only Select and Deselect are handled; any other user event type returns a result with no
        /// signals and leaves the state unchanged.
        /// </summary>
        public static EventProcessingResult ProcessLogbookRulesetUserEvent(
            ExecutorRuleSetUserEvent executorRuleSetUserEvent, RuleExecutorState state)
        {
            var result = new EventProcessingResult();
            switch (executorRuleSetUserEvent.RuleSetUserEventType)
            {
                case LogbookRuleSetUserEventTypeEnum.Select:
                    // If the driving window counter has started, the new event is backdated to
                    // that start; otherwise it uses the user's own timestamp. For example, if
                    // driving started at 08:00 and the user selects at 09:30, EventTimeStamp is
                    // 08:00 and CreatedTimeStamp is 09:30.
                    var precedingEventToRuleSetStart = state.Runtime.DrivingWindowLimitRuleRuntime.Counter.WhenStarted ?? executorRuleSetUserEvent.EventTimeStamp;
                    state.SystemEvents.Add(new RuleExecutorRuleSetSystemEvent()
                    {
                        // HYA-136: System events at the time logger is on need to happen preceding logger on
                        EventTimeStamp = precedingEventToRuleSetStart,
                        CreatedTimeStamp = executorRuleSetUserEvent.EventTimeStamp,
                        RuleSetEventType = LogbookRuleSetSystemEventTypeEnum.StartMonitoring,
                        RuleSetCanonicalName = executorRuleSetUserEvent.RuleSetCanonicalName,
                        UserSelectedParameters = executorRuleSetUserEvent.UserSelectedParameters,
                        Id = _uniqueIdCreator.NewUniqueId(),
                    });
                    // A backdated event falls inside time that has already been processed, so the
                    // caller is told both that an event was added and that it must reprocess from
                    // the start of the driving window. The two flags are combined bitwise in one
                    // signal.
                    if (state.Runtime.DrivingWindowLimitRuleRuntime.Counter.WhenStarted != null)
                    {
                        result.Signals.Add(new ResultSignal()
                        {
                            SignalType = SignalTypeEnum.ReprocessFromStartOfDrivingWindow |
                                         SignalTypeEnum.SystemEventAdded
                        });
                    }
                    else
                    {
                        // We're not yet driving so no need to reprocess from start of driving
                        result.Signals.Add(new ResultSignal()
                        {
                            SignalType = SignalTypeEnum.SystemEventAdded
                        });
                    }
                    break;
                case LogbookRuleSetUserEventTypeEnum.Deselect:
                    // The deselected rule set is looked up by canonical name among the prioritised
                    // runtimes. The revert event is stamped at that rule set's StartedDateTime,
                    // while CreatedTimeStamp keeps the time the user deselected.
                    var srs = state.Runtime.PrioritisedRuleSetRuntimes[executorRuleSetUserEvent.RuleSetCanonicalName];
                    state.SystemEvents.Add(new RuleExecutorRuleSetSystemEvent()
                    {
                        EventTimeStamp = srs.StartedDateTime,
                        CreatedTimeStamp = executorRuleSetUserEvent.EventTimeStamp,
                        RuleSetEventType = LogbookRuleSetSystemEventTypeEnum.RevertManually,
                        RuleSetCanonicalName = executorRuleSetUserEvent.RuleSetCanonicalName,
                        Id = _uniqueIdCreator.NewUniqueId(),
                    });
                    // Unlike Select, a deselect always asks for reprocessing from the start of the
                    // driving window, whether or not driving has started.
                    result.Signals.Add(new ResultSignal()
                    {
                        SignalType = SignalTypeEnum.ReprocessFromStartOfDrivingWindow |
                                     SignalTypeEnum.SystemEventAdded
                    });
                    break;
            }

            return result;
        }

        /// <summary>
        /// The branches are checked in order. StartMonitoring for a rule set not yet in the runtime
        /// adds it. StartMonitoring whose first parameter has the same name but a different value
        /// replaces it. Any other event for a rule set that is present goes through the switch and
        /// then a reload. A StartMonitoring with unchanged or missing parameters for a present rule
        /// set reaches the switch, matches no case, and only triggers the reload. Events for absent
        /// rule sets that are not StartMonitoring change nothing. No signals are ever added here.
        /// </summary>
        public static EventProcessingResult ProcessLogbookRulesetSystemEvent(RuleExecutorRuleSetSystemEvent logbookRuleSetSystemEvent, RuleExecutorState state, IRuleExecutorRuntimeManager ruleExecutorRuntimeManager)
        {
            var result = new EventProcessingResult();
            // Both StartMonitoring branches need this flag, and the third branch is reached only
            // when neither of them matched.
            var isStartMonitoring = logbookRuleSetSystemEvent.RuleSetEventType == LogbookRuleSetSystemEventTypeEnum.StartMonitoring;

            if (isStartMonitoring && !state.Runtime.PrioritisedRuleSetRuntimes.Any(rs => rs.RuleSetCanonicalName == logbookRuleSetSystemEvent.RuleSetCanonicalName))
            {
                // reprocessed side - the ruleset doesn't exist yet, so add it to the prioritised rulesets
                ruleExecutorRuntimeManager.AddRuleSetToRuntime(new SelectedRuleSet()
                {
                    RuleSetCanonicalName = logbookRuleSetSystemEvent.RuleSetCanonicalName,
                    UserSelectedParameters = logbookRuleSetSystemEvent.UserSelectedParameters
                }, state.Runtime);

                // Both timestamps take the event's time. Because Select backdates the event,
                // monitoring of a newly added rule set counts from the start of the driving window
                // when driving had begun.
                state.Runtime.PrioritisedRuleSetRuntimes[logbookRuleSetSystemEvent.RuleSetCanonicalName].SelectedDateTime = logbookRuleSetSystemEvent.EventTimeStamp; // when user clicks on the button
                state.Runtime.PrioritisedRuleSetRuntimes[logbookRuleSetSystemEvent.RuleSetCanonicalName].StartedDateTime = logbookRuleSetSystemEvent.EventTimeStamp;
            }
            else if (isStartMonitoring
                && logbookRuleSetSystemEvent.UserSelectedParameters?.Count() > 0 && state.Runtime.PrioritisedRuleSetRuntimes.Any(rs => rs.RuleSetCanonicalName == logbookRuleSetSystemEvent.RuleSetCanonicalName && rs.UserSelectedParameterAcrossRules?.Count() > 0
                    && rs.UserSelectedParameterAcrossRules.First().ParameterName ==
                        logbookRuleSetSystemEvent.UserSelectedParameters.First().ParameterName
                    && rs.UserSelectedParameterAcrossRules.First().Value !=
                        logbookRuleSetSystemEvent.UserSelectedParameters.First().Value))
            {
                // HYA-137 we don't monitor the ruleset each time the driver selects, unless driver changes the user selected params (UserSelectedParameters)
                state.Runtime.PrioritisedRuleSetRuntimes.ToArray().Where(prsr => prsr.RuleSetCanonicalName == logbookRuleSetSystemEvent.RuleSetCanonicalName
                    && prsr.UserSelectedParameterAcrossRules.First().ParameterName ==
                        logbookRuleSetSystemEvent.UserSelectedParameters.First().ParameterName
                    && prsr.UserSelectedParameterAcrossRules.First().Value !=
                        logbookRuleSetSystemEvent.UserSelectedParameters.First().Value)
                .ApplyToAll(prsr => ruleExecutorRuntimeManager.RemoveRuleSetFromRuntime(prsr.RuleSetCanonicalName, state.Runtime));

                // The matching runtimes were removed above from a ToArray snapshot, so the
                // collection is not changed while it is being enumerated. The rule set is then
                // added again with the new parameters. Only the first parameter is compared: an
                // existing X=10 with an incoming X=12 is replaced, while an incoming X=10 falls
                // through to the third branch.
                ruleExecutorRuntimeManager.AddRuleSetToRuntime(new SelectedRuleSet()
                {
                    RuleSetCanonicalName = logbookRuleSetSystemEvent.RuleSetCanonicalName,
                    UserSelectedParameters = logbookRuleSetSystemEvent.UserSelectedParameters
                }, state.Runtime);

                // The replacement runtime starts afresh at the event's time, as a newly added one
                // does.
                state.Runtime.PrioritisedRuleSetRuntimes[logbookRuleSetSystemEvent.RuleSetCanonicalName].SelectedDateTime = logbookRuleSetSystemEvent.EventTimeStamp; // when user clicks on the button
                state.Runtime.PrioritisedRuleSetRuntimes[logbookRuleSetSystemEvent.RuleSetCanonicalName].StartedDateTime = logbookRuleSetSystemEvent.EventTimeStamp;
            }
            else if (state.Runtime.PrioritisedRuleSetRuntimes.Any(rs => rs.RuleSetCanonicalName == logbookRuleSetSystemEvent.RuleSetCanonicalName))
            {
                // any other ruleset event
                switch (logbookRuleSetSystemEvent.RuleSetEventType)
                {
                    // Mode is changed in place, and the rule set stays in the runtime.
                    case LogbookRuleSetSystemEventTypeEnum.Apply:
                        // There is no handler for these events - we simply set the state here.
                        state.Runtime.PrioritisedRuleSetRuntimes[logbookRuleSetSystemEvent.RuleSetCanonicalName].Mode = RuleSetRuntimeModeEnum.Activated;
                        break;
                    // The two expiry types and BlockSelection share one path. That path removes
                    // this rule set's system events after this event's timestamp, passing this
                    // event's Id, and then removes the rule set from the runtime.
                    case LogbookRuleSetSystemEventTypeEnum.ExpiredAfterApplied:
                    case LogbookRuleSetSystemEventTypeEnum.ExpiredAfterMonitoring:
                    case LogbookRuleSetSystemEventTypeEnum.BlockSelection:
                        state.SystemEvents.RemoveRuleSetEventsAfter(logbookRuleSetSystemEvent.EventTimeStamp, logbookRuleSetSystemEvent.RuleSetCanonicalName, logbookRuleSetSystemEvent.Id);
                        ruleExecutorRuntimeManager.RemoveRuleSetFromRuntime(logbookRuleSetSystemEvent.RuleSetCanonicalName, state.Runtime);
                        break;
                    // A manual revert goes through the same two steps as the expiry and block
                    // cases.
                    case LogbookRuleSetSystemEventTypeEnum.RevertManually:
                        state.SystemEvents.RemoveRuleSetEventsAfter(logbookRuleSetSystemEvent.EventTimeStamp, logbookRuleSetSystemEvent.RuleSetCanonicalName, logbookRuleSetSystemEvent.Id);
                        ruleExecutorRuntimeManager.RemoveRuleSetFromRuntime(logbookRuleSetSystemEvent.RuleSetCanonicalName, state.Runtime);
                        break;
                }
                // This reload runs for every event that reaches this branch, including event types
                // that the switch leaves unmatched.
                ruleExecutorRuntimeManager.ReloadExistingRuleSetRuntimes(state.Runtime);
            }
            return result;
        }
    }
}
