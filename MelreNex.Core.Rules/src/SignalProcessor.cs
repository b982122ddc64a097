/*
 * Turns rule result signals into stream actions and, for reprocessing, rewinds runtime state to
 * the start of a duty period or a driving window. ProcessSignals injects the state's system events
 * when any signal carries SystemEventAdded, and reduces the rest to one reprocess kind, with duty
 * period outranking driving window. The two ProcessSignalFor methods share one sequence: find the
 * window start, reset the window counter, its dependent rule counters and every rule-set condition
 * counter, record the earliest reprocess time, rewind the stream, then resync the runtime with the
 * rule sets in force at the new position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.Rules.EventStream;

namespace MelreNex.Core.Rules
{
    public static class SignalProcessor
    {
        public static ResultSignal ProcessSignals(List<ResultSignal> signals, IRuleSetTimeBasedStream stream, RuleExecutorState state)
        {
            var accumulatedResults = new ResultSignal();

            // SignalType is tested with HasFlag, so a single signal may carry several kinds at
            // once.
            if (signals.Any(s => s.SignalType.HasFlag(SignalTypeEnum.SystemEventAdded)))
            {
                stream.SystemEventStream.Inject(state.SystemEvents);
            }

            // Without a reprocess flag the returned signal keeps its default SignalType.
            if (signals.Any(s => s.SignalType.HasFlag(SignalTypeEnum.ReprocessFromStartOfDutyPeriod)))
            {
                accumulatedResults.SignalType = SignalTypeEnum.ReprocessFromStartOfDutyPeriod;
            }
            else if (signals.Any(s => s.SignalType.HasFlag(SignalTypeEnum.ReprocessFromStartOfDrivingWindow)))
            {
                accumulatedResults.SignalType = SignalTypeEnum.ReprocessFromStartOfDrivingWindow;
            }

            return accumulatedResults;
        }


        public static void ProcessSignalForDutyPeriodReprocess(RuleExecutorState state, RuleExecutorExecuteResult result, IRuleSetTimeBasedStream timeBasedStream, IRuleExecutorRuntimeManager ruleExecutorRuntimeManager)
        {
            // LastOrDefault over a newest-first order picks the earliest matching restart event.
            var recentDutyStartEvent = state.SystemEvents.OrderByDescending(e => e.EventTimeStamp).LastOrDefault(e => e.SystemEventType == RuleExecutorSystemEventTypeEnum.DutyPeriodWindowRestart);

            // Fallback order is the counter start, then that event's time, then DateTime.MinValue,
            // which rewinds to the very beginning.
            var startOfDutyPeriod = state.Runtime.DutyPeriodLimitRuleRuntime.Counter.WhenStarted ?? recentDutyStartEvent?.EventTimeStamp ?? DateTime.MinValue;

            // Dependent rule runtimes are found by this id, read before the reset.
            var oldWindowId = state.Runtime.DutyPeriodLimitRuleRuntime.WindowId;

            state.Runtime.DutyPeriodLimitRuleRuntime.ResetCounter();
            state.Runtime.RuleRuntimes.Where(rr => rr.DependentRuleRuntimeWindowId == oldWindowId).ApplyToAll(rr => rr.ResetCounter());
            state.Runtime.PrioritisedRuleSetRuntimes.SelectMany(rsr => rsr.ConditionRuntimes).ApplyToAll(rr => rr.ResetCounter());

            // Keeps the earliest reprocess time across calls; e.g. an existing 10:00 and a new
            // start of 08:00 give 08:00, and a null existing value counts as MaxValue so the start
            // wins.
            result.AccumulatedOutput.ReprocessTriggeredFrom = DateTimeHelpers.Min(startOfDutyPeriod, result.AccumulatedOutput.ReprocessTriggeredFrom ?? DateTime.MaxValue);

            // Only this path asks for a synthetic event at the rewind point.
            timeBasedStream.ResetStreamForReprocessing(startOfDutyPeriod, makeSyntheticEvent: true);

            // Read after the rewind, so the runtime is matched to the rule sets the stream reports
            // at the new position.
            var selectedRuleSets = timeBasedStream.CurrentRuleSets();

            ruleExecutorRuntimeManager.UpdateRuntimeToMatchSelectedRuleSets(selectedRuleSets, state.Runtime);
        }

        public static void ProcessSignalForDrivingWindowReprocess(RuleExecutorState state, RuleExecutorExecuteResult result, IRuleSetTimeBasedStream timeBasedStream, IRuleExecutorRuntimeManager ruleExecutorRuntimeManager)
        {
            var recentDrivingWindowStartEvent = state.SystemEvents.OrderByDescending(e => e.EventTimeStamp).LastOrDefault(e => e.SystemEventType == RuleExecutorSystemEventTypeEnum.DrivingWindowRestart);

            // WhenLastRestarted is an extra fallback between the counter start and the event time.
            var startOfDrivingWindowPeriod = state.Runtime.DrivingWindowLimitRuleRuntime.Counter.WhenStarted ?? state.Runtime.DrivingWindowLimitRuleRuntime.WhenLastRestarted ?? recentDrivingWindowStartEvent?.EventTimeStamp ?? DateTime.MinValue;

            var oldWindowId = state.Runtime.DrivingWindowLimitRuleRuntime.WindowId;

            state.Runtime.DrivingWindowLimitRuleRuntime.ResetCounter();
            state.Runtime.RuleRuntimes.Where(rr => rr.DependentRuleRuntimeWindowId == oldWindowId).ApplyToAll(rr => rr.ResetCounter());
            state.Runtime.PrioritisedRuleSetRuntimes.SelectMany(rsr => rsr.ConditionRuntimes).ApplyToAll(rr => rr.ResetCounter());

            // Violations and notifications tagged with the old window id are dropped from the
            // accumulated output before the rerun.
            result.AccumulatedOutput.RuleViolations.RemoveAll(v => v.DrivingWindowId == oldWindowId);
            result.AccumulatedOutput.RuleNotifications.RemoveAll(v => v.DrivingWindowId == oldWindowId);

            result.AccumulatedOutput.ReprocessTriggeredFrom = DateTimeHelpers.Min(startOfDrivingWindowPeriod, result.AccumulatedOutput.ReprocessTriggeredFrom ?? DateTime.MaxValue);

            timeBasedStream.ResetStreamForReprocessing(startOfDrivingWindowPeriod);

            var selectedRuleSets = timeBasedStream.CurrentRuleSets();

            ruleExecutorRuntimeManager.UpdateRuntimeToMatchSelectedRuleSets(selectedRuleSets, state.Runtime);
        }
    }
}
