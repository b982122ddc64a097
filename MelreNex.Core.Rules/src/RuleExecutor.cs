/*
 * Evaluates rules over a time-ordered stream that weaves together logbook entry events, rule-set
 * user events and system events kept in the executor state. Execute copies the incoming state,
 * builds and positions the stream, and aligns the runtime with the rule sets selected at the
 * stream's position. It then walks the stream pass by pass until no reprocess signal remains.
 * Within a time point, every step shares a ProcessingState whose signal, once raised, skips the
 * later steps and ends the pass. Reprocess signals rewind the stream through SignalProcessor;
 * afterwards old system events are purged and a stream marker is saved so the next call can
 * resume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.EventStream;
using MelreNex.US.Logging;
using MvvmCross.Platform;

namespace MelreNex.Core.Rules
{
    public class RuleExecutor : IRuleExecutor
    {
        /// <summary>
        /// Execute overwrites its configurations with each request's before the runtime is updated,
        /// and the runtime manager built in the constructor holds this same provider.
        /// </summary>
        internal IRuleSetConfigurationProvider RuleSetConfigurationProvider { get; private set; }

        private readonly RuleSetRuntimeHandlerFactory _ruleSetRuntimeHandlerFactory = new RuleSetRuntimeHandlerFactory();
        
        /// <summary>
        /// The logger is resolved from the MvvmCross container only on first use, so constructing
        /// the executor does not need a registered logger.
        /// </summary>
        private Lazy<ILogger> _logger = new Lazy<ILogger>(Mvx.Resolve<ILogger>);

        private readonly IRuleExecutorRuntimeManager _ruleExecutorRuntimeManager;

        /// <summary>
        /// This is how often one stream time may be recorded as a rewind point. Because the check
        /// uses Count() &gt; 100, the exception fires on the pass after the 101st identical time.
        /// </summary>
        private const int ReprocessingLoopMax = 100;

        public RuleExecutor(IRuleSetConfigurationProvider ruleSetConfigurationProvider)
        {
            _ruleExecutorRuntimeManager = new RuleExecutorRuntimeManager(ruleSetConfigurationProvider, new RuleSetSignatureGenerator(), new RuleRuntimeFactory());
            RuleSetConfigurationProvider = ruleSetConfigurationProvider;
        }

        public RuleExecutorExecuteResult Execute(RuleExecutorRequest request, RuleExecutorState state)
        {
            try
            {
                _logger.Value.LogMessage("Start rule executor", LogLevel.Info, "RuleExecutor");

                // All later mutation goes to the object DeepCopy returns, and that object is what
                // Execute returns as NewState.
                state = state.DeepCopy();

                var ruleExecutorExecuteResult = new RuleExecutorExecuteResult { Result = RuleExecutorOutcomeResultEnum.Processing, NewState = state };

                var timeBasedStream = CreateStream(request, state);

                // The provider must hold this request's configurations before the runtime manager,
                // which shares the provider, is updated on the next line.
                RuleSetConfigurationProvider.RuleSetConfigurations = request.RuleSetConfigurations;

                UpdateRuntimeWithSelectedRuleSets(state, timeBasedStream);

                ProcessStreamToComplete(state, timeBasedStream, ruleExecutorExecuteResult);

                // Runs after processing, so the cut-off is taken from wherever the stream ended up
                // once all rewinds are done.
                PurgeStaleState(timeBasedStream, state);

                // The saved marker lets the next call resume here through ResetToMarker in
                // CreateStream.
                state.StreamMarker = timeBasedStream.GetMarker();

                ruleExecutorExecuteResult.NewState = state;

                // This must follow the marker assignment because it may clear the marker, which
                // makes the next call start from the earliest event.
                ValidateStreamMarker(timeBasedStream, state, request);

                _logger.Value.LogMessage("Finished rule executor", LogLevel.Info, "RuleExecutor");
                
                return ruleExecutorExecuteResult;
            }
            catch (Exception ex)
            {
                // Failures are logged and then rethrown wrapped, so callers always see
                // RuleExecutorException with the original as its inner exception.
                _logger.Value.LogMessage($"Exception executing rules:{ex.Message}\n{ex.StackTrace}", LogLevel.Info, "RuleExecutor");
                throw new RuleExecutorException(ex.Message, ex);
            }
        }

        private void PurgeStaleState(IRuleSetTimeBasedStream timeBasedStream, RuleExecutorState state)
        {

            // With no earliest event, the cut-off is DateTime.MinValue and no system events are
            // removed.
            var minTimeStamp = timeBasedStream.GetEarliestEvent()?.EventTimeStamp ?? DateTime.MinValue;
            state.SystemEvents.RemoveEntriesBefore(minTimeStamp);
        }

        //if the effective date moved backwards, then current event can be moved beyond the last actual event (logbook must have been split), this forces the current event pointers to be recalulated correctly
        private void ValidateStreamMarker(IRuleSetTimeBasedStream timeBasedStream, RuleExecutorState state, RuleExecutorRequest request)
        {

            if(timeBasedStream.EntryEventStream.CurrentEvent == null) return;
            // The marker survives unless a requested event lies after the entry stream's current
            // event. For example, a current event at 10:00 and a request event at 11:00 clears it.
            if (!request.OrderedEvents.Any(e => e.EventTimeStamp > timeBasedStream.EntryEventStream.CurrentEvent.EventTimeStamp)) return;

            _logger.Value.LogMessage("Rule Executor StreamMarker Reset --> CurrentEvent < actual last event", LogLevel.Debug, "RuleExecutor");
            state.StreamMarker = null;
        }

        //this method will loop through the stream until it has completed. Complete is defined by when we have processed the stream at the earliest 
        //affected time. Handlers can signal us to reprocess which causes a SignalProcessor to change the time in stream to reparse necessary events 
        //and restart the stream
        private void ProcessStreamToComplete(RuleExecutorState state,IRuleSetTimeBasedStream timeBasedStream, RuleExecutorExecuteResult ruleExecutorExecuteResult)
        {
            var exit = false;
            // Holds the stream time read after each rewind. Grouping counts repeats of the same
            // time, so different rewind times never trip the limit.
            var signalledTimes = new List<DateTime>();

            while (!exit)
            {
                if (signalledTimes.GroupBy(b => b).Any(g => g.Count() > ReprocessingLoopMax))
                {
                    throw new ReprocessingLoopDetectedException();
                }

                var result = ProcessStream(state,
                    timeBasedStream,
                    ruleExecutorExecuteResult);

                // Only the two reprocess signal types loop again; an unsignalled result or any
                // other signal type ends processing.
                if (result.Signal.IsSignalled
                    && result.Signal.SignalType == SignalTypeEnum.ReprocessFromStartOfDrivingWindow)
                {
                    SignalProcessor.ProcessSignalForDrivingWindowReprocess(state, ruleExecutorExecuteResult,
                        timeBasedStream, _ruleExecutorRuntimeManager);
                    // TimeInStream is read after SignalProcessor has run, so it records the
                    // position that call left the stream in.
                    signalledTimes.Add(timeBasedStream.TimeInStream);
                }
                else if (result.Signal.IsSignalled
                         && result.Signal.SignalType == SignalTypeEnum.ReprocessFromStartOfDutyPeriod)
                {
                    SignalProcessor.ProcessSignalForDutyPeriodReprocess(state, ruleExecutorExecuteResult,
                        timeBasedStream, _ruleExecutorRuntimeManager);
                    signalledTimes.Add(timeBasedStream.TimeInStream);
                }
                else
                {
                    exit = true;
                }

            }
        }

        private ProcessingState ProcessStream(
            RuleExecutorState state,
            IRuleSetTimeBasedStream timeBasedStream,
            RuleExecutorExecuteResult ruleExecutorExecuteResult)
        {
            // AccumulatedOutput is taken from the shared result, so every pass writes into one
            // output object.
            var processingState = new ProcessingState
            {
                AccumulatedOutput = ruleExecutorExecuteResult.AccumulatedOutput,
                TimeBasedStream = timeBasedStream,
                State = state,
                RuleExecutorExecuteResult = ruleExecutorExecuteResult
            };

            // Each time point is processed as a whole. A reprocessing signal breaks out before
            // MoveToNextTime, so the stream stays at the signalling time for SignalProcessor to
            // rewind from.
            while (timeBasedStream.HasMore)
            {

                // Clears the signal and starts a fresh Result, so signals from the previous time
                // point do not skip steps at this one.
                processingState.Reset();

                ProcessAllEventsForCurrentTimeInStream(processingState);

                if (processingState.Signal.RequiresReprocessing)
                {
                    break;
                }

                timeBasedStream.MoveToNextTime();
            
            }

            // The caller reads this object's Signal to decide whether to rewind and run another
            // pass.
            return processingState;
        }

        void UpdateRuntimeWithSelectedRuleSets(RuleExecutorState state, IRuleSetTimeBasedStream timeBasedStream)
        {
            // The rule sets are the ones the stream reports at its current position, which after a
            // marker reset is the resumed point, not the earliest event.
            var selectedRuleSetConfigurations = timeBasedStream.CurrentRuleSets();

            _ruleExecutorRuntimeManager.UpdateRuntimeToMatchSelectedRuleSets(selectedRuleSetConfigurations, state.Runtime);
        }

        private static IRuleSetTimeBasedStream CreateStream(RuleExecutorRequest request, RuleExecutorState state)
        {
            // Each source gets its own event stream and weaver. The system stream is fed from the
            // saved state rather than the request, so system events carry over between calls.
            var entryEventStream = new RuleSetEventStream<LogbookEntryEvent>(new RuleSetEventStreamWeaver());
            var ruleSetUserEventStream = new RuleSetEventStream<ExecutorRuleSetUserEvent>(new RuleSetEventStreamWeaver());
            var systemEventStream = new RuleSetEventStream<IRuleExecutorSystemEvent>(new RuleSetEventStreamWeaver());
            var stream = new RuleSetTimeBasedStream();

            entryEventStream.Initialise(request.OrderedEvents, useMostRecentOnReset: true);
            // Only the entry stream resets onto the most recent event, so it alone can make a
            // synthetic entry at a reset point.
            ruleSetUserEventStream.Initialise(request.OrderedRuleSetUserEvents, useMostRecentOnReset: false);
            systemEventStream.Initialise(state.SystemEvents, useMostRecentOnReset: false);

            stream.Initialise(entryEventStream, ruleSetUserEventStream, systemEventStream, request.EndTimeForRequest);

            // A saved, non-empty marker resumes where the previous call stopped; otherwise
            // processing starts from the earliest event.
            if (state.StreamMarker != null && !state.StreamMarker.IsEmpty)
            {
                stream.ResetToMarker(state.StreamMarker);
            }
            else
            {
                stream.ResetToEarliest();
            }

            return stream;
        }

        /// <summary>
        /// Order within one time point: the current entry event, then system events it produced,
        /// then activation and condition handlers for that entry followed by any system events they
        /// raised. User events, system events, same-time entry events and system events come after
        /// that. The repeated system-event passes pick up events added by the step just before.
        /// </summary>
        private void ProcessAllEventsForCurrentTimeInStream(ProcessingState processingState)
        {
            var stream = processingState.TimeBasedStream;
            var currentEntryEvent = stream.EntryEventStream.CurrentEvent;

            // An entry stamped after the current time is left for a later time point.
            if (currentEntryEvent != null && currentEntryEvent.EventTimeStamp <= stream.TimeInStream)
            {
                ProcessEntryEvent(processingState, currentEntryEvent);
            }

            ProcessEventsForCurrentTimeInStream(processingState,
                stream.SystemEventStream,
                ProcessSystemEvent);

            //If there is still an event to be processed for the current time, we can apply rulesets
            if (currentEntryEvent != null && currentEntryEvent.EventTimeStamp <= stream.TimeInStream)
            {
                CheckRuleSetActivationConditions(processingState, currentEntryEvent);

                CheckRuleSetConditions(processingState);

                ProcessEventsForCurrentTimeInStream(processingState,
                    stream.SystemEventStream,
                    ProcessSystemEvent);
            }

            ProcessEventsForCurrentTimeInStream(processingState, stream.RuleSetUserEventStream, ProcessRuleSetUserEvent);

            ProcessEventsForCurrentTimeInStream(processingState, stream.SystemEventStream, ProcessSystemEvent);

            // Entry events sharing this exact time are run through the full entry, activation and
            // condition sequence again.
            ProcessEventsForCurrentTimeInStream(processingState, stream.EntryEventStream, ProcessEntryEventAtTimeMarker);

            ProcessEventsForCurrentTimeInStream(processingState, stream.SystemEventStream, ProcessSystemEvent);
        }

        //hack to resend the entryevent process if changes were made - this only gets triggered during a resignal!!!
        private EventProcessingResult ProcessEntryEventAtTimeMarker(ProcessingState processingState, LogbookEntryEvent currentEvent)
        {
            // Only an event stamped exactly at the current time is re-run. Null is returned
            // because the inner Run calls have already merged results and checked the signal.
            if (currentEvent.EventTimeStamp == processingState.TimeBasedStream.TimeInStream)
            {
                ProcessEntryEvent(processingState, currentEvent);
                CheckRuleSetActivationConditions(processingState, currentEvent);
                CheckRuleSetConditions(processingState);
            }

            return null;
        }

        private EventProcessingResult ProcessSystemEvent(ProcessingState processingState, IRuleExecutorSystemEvent currentEvent) 
        {
            var state = processingState.State;
            EventProcessingResult eventProcessingResult = null; 

            // Only events due by the current time are handled and consumed; a later event leaves
            // CurrentEvent unchanged, which ends the caller's loop.
            if (currentEvent.EventTimeStamp <= processingState.TimeBasedStream.TimeInStream)
            {
                var systemEventType = currentEvent.SystemEventType;

                switch (systemEventType)
                {
                    case RuleExecutorSystemEventTypeEnum.RuleSetSystemEvent:
                        
                        // If the cast fails, the event yields no result but is still moved past
                        // below.
                        var rulesetSystemEvent = currentEvent as RuleExecutorRuleSetSystemEvent;

                        //RuleSet Event overrides are handled differently to handler signalling because the ruleset is not initialised at the time of the signal.
                        eventProcessingResult = rulesetSystemEvent != null
                                ? EventProcessor.ProcessLogbookRulesetSystemEvent(rulesetSystemEvent,
                                    state,
                                    _ruleExecutorRuntimeManager)
                                : null;

                        break;
                    case RuleExecutorSystemEventTypeEnum.DrivingWindowRestart:

                        // The restart is given the event's own timestamp, not the stream's current
                        // time.
                        state.Runtime.DrivingWindowLimitRuleRuntime
                            .RestartAfterApplicableRest(currentEvent.EventTimeStamp);

                        break;
                    case RuleExecutorSystemEventTypeEnum.DutyPeriodWindowRestart:

                        state.Runtime.DutyPeriodLimitRuleRuntime.ResetCounter();

                        break;
                }

                // Every due event is consumed here, including types the switch does not handle.
                processingState.TimeBasedStream.SystemEventStream.MoveNext();
            }

            return eventProcessingResult;
        }

        private static void CheckRuleSetConditions(ProcessingState processingState)
        {
            var state = processingState.State;

            //If we are signalled to reprocess, we no longer have a correct local time snapshot (from earlier than the start of driving window), so we skip the time in stream - only relevant if rules are invoked in the same snapshot 
            if (processingState.ShouldRunStep)
            {
                // Executors are rebuilt on each call from the current prioritised runtimes, so
                // rule sets activated by an earlier step are included.
                var ruleSetExecutors = CreateRuleSetRuleExecutors(state, processingState.RuleExecutorExecuteResult, processingState.TimeBasedStream);

                foreach (var ruleSetRuleExecutor in ruleSetExecutors)
                {
                    // Rule sets run in priority order, and Run merges and re-checks the signal
                    // after each one. The loop does not check ShouldRunStep again, so later rule
                    // sets still run after one signals.
                    Run(processingState, ()=>  ruleSetRuleExecutor.ExecuteConditionHandlers(null, processingState.TimeBasedStream.TimeInStream));
                }
            }
        }

        //If we are signalled to reprocess, we no longer have a correct local time snapshot (from earlier than the start of driving window), so we skip the time in stream - only relevant if rules are invoked in the same snapshot 
        private static void CheckRuleSetActivationConditions(ProcessingState processingState, LogbookEntryEvent logbookEntryEvent)
        {
            var state = processingState.State;

            if (processingState.ShouldRunStep)
            {
                // Built fresh here as well, in the same priority order, for the entry event now
                // being processed.
                var ruleSetExecutors = CreateRuleSetRuleExecutors(state, processingState.RuleExecutorExecuteResult, processingState.TimeBasedStream);


                foreach (var ruleSetRuleExecutor in ruleSetExecutors)
                {
                    Run(processingState, ()=>
                    {
                       return ruleSetRuleExecutor.ExecuteActivationHandlers(processingState.TimeBasedStream.TimeInStream, logbookEntryEvent);
                    });
                }
            }
        }

        private EventProcessingResult ProcessRuleSetUserEvent(ProcessingState processingState, ExecutorRuleSetUserEvent currentEvent) 
        {
            EventProcessingResult eventProcessingResult = null;

            // User events stamped after the current time stay unconsumed, which stops the caller's
            // loop until a later time point.
            if (currentEvent != null && currentEvent.EventTimeStamp <= processingState.TimeBasedStream.TimeInStream)
            {
                eventProcessingResult = EventProcessor.ProcessLogbookRulesetUserEvent(currentEvent, processingState.State);

                processingState.TimeBasedStream.RuleSetUserEventStream.MoveNext();
            }

            return eventProcessingResult;
        }

        private void ProcessEntryEvent(ProcessingState processingState, LogbookEntryEvent currentEntryEvent)
        {
            var timeBasedStream = processingState.TimeBasedStream;
            // Read once, so the processing call and the same-time check below use one value.
            var timeForRequest = timeBasedStream.TimeInStream;

            if (processingState.ShouldRunStep && currentEntryEvent != null && currentEntryEvent.EventTimeStamp <= timeForRequest)
            {
                // The step runs only while no signal is raised. When it is skipped, the stream is
                // not advanced either.
                Run(processingState, ()=> EventProcessor.ProcessEntryEvent(currentEntryEvent,
                    timeForRequest,
                    timeBasedStream,
                    processingState.RuleExecutorExecuteResult.AccumulatedOutput,
                    processingState.State,
                    _ruleSetRuntimeHandlerFactory));

                // If the next entry shares this timestamp, the stream advances onto it. The
                // caller's loop then sees a new CurrentEvent and processes that entry too; a
                // different timestamp leaves the stream where it is.
                if (timeBasedStream.EntryEventStream.NextEvent?.EventTimeStamp == timeForRequest)
                {
                    timeBasedStream.EntryEventStream.MoveNext();
                }
            }
        }

        /// <summary>
        /// Builds one freshly initialised executor per prioritised runtime, in the runtimes' order.
        /// All of them share the same state, accumulated output and stream.
        /// </summary>
        private static List<IRuleSetRuntimeExecutor> CreateRuleSetRuleExecutors(RuleExecutorState state, RuleExecutorExecuteResult ruleExecutorExecuteResult, IQueryableRuleSetTimeBasedStream stream)
        {
            return state.Runtime.PrioritisedRuleSetRuntimes
                .Select(ruleSetRuntime =>
                {
                    IRuleSetRuntimeExecutor ruleSetRuleExecutor = new RuleSetRuntimeExecutor();
                    ruleSetRuleExecutor.Initialise(ruleSetRuntime, state, ruleExecutorExecuteResult.AccumulatedOutput,
                        stream);
                    return ruleSetRuleExecutor;
                })
                .ToList();
        }

        private static void Run(ProcessingState processingState, Func<EventProcessingResult> executeFunc)
        {
            var eventProcessingResult = executeFunc();
            
            // The merge must come before CheckSignal, because the signal is computed from all
            // signals gathered in Result, not only this call's.
            processingState.Result.Merge(eventProcessingResult);
            
            processingState.CheckSignal();
        }

        private delegate EventProcessingResult ProcessSingleEventDelegate<TEvent>(ProcessingState processingState,
            TEvent currentEvent) where TEvent : class, ILogbookEvent;

        /// <summary>
        /// Repeats the action while the stream's CurrentEvent changes. The action must advance the
        /// stream to consume an event, and an unchanged reference ends the loop. After a signal,
        /// steps are skipped, nothing advances, and the loop exits on its next check.
        /// </summary>
        private static void ProcessEventsForCurrentTimeInStream<TEvent>(ProcessingState processingState, IRuleSetEventStream<TEvent> eventStream,
            ProcessSingleEventDelegate<TEvent> action) where TEvent : class, ILogbookEvent
        {
            var currentEvent = eventStream.CurrentEvent;
            TEvent previousEvent = null;

            while (currentEvent != null && previousEvent != currentEvent)
            {
                if (processingState.ShouldRunStep)
                {
                    var eventProcessingResult = action(processingState, currentEvent);

                    processingState.Result.Merge(eventProcessingResult);

                    processingState.CheckSignal();
                }

                previousEvent = currentEvent;
                currentEvent = eventStream.CurrentEvent;
            }
        }

        /// <summary>
        /// Per-pass state shared by all steps. Result collects signals for the current time point,
        /// and Signal is recomputed from them after every step.
        /// </summary>
        private class ProcessingState
        {
            public RuleExecutorState State { get; set; }
            public RuleExecutorExecuteResult RuleExecutorExecuteResult { get; set; }
            public IRuleSetTimeBasedStream TimeBasedStream { get; set; }
            public RuleExecutorAccumulatedOutput AccumulatedOutput { get; set; }
            public ResultSignal Signal { get; set; } = new ResultSignal();
            public EventProcessingResult Result { get; private set; } = new EventProcessingResult();

            public void Reset()
            {
                Signal.SignalType = SignalTypeEnum.None;
                Result = new EventProcessingResult();
            }

            /// <summary>
            /// Once any step signals, every guarded step at this time point is skipped until Reset.
            /// </summary>
            public bool ShouldRunStep => !Signal.IsSignalled;

            public void CheckSignal()
            {
                // The signal object is replaced rather than updated, so ShouldRunStep reflects
                // only SignalProcessor's latest verdict over every signal gathered so far.
                Signal = SignalProcessor.ProcessSignals(Result.Signals, TimeBasedStream, State);
            }
        }
    }

    /// <summary>
    /// Raised by ProcessStreamToComplete and, like any other failure, wrapped in
    /// RuleExecutorException by Execute.
    /// </summary>
    public class ReprocessingLoopDetectedException : Exception
    {
    }
}
