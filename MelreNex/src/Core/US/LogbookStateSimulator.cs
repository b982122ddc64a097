/*
 * Runs the rules as a dry run over a caller-supplied list of entries and returns only the
 * resulting violations. Unlike the interpreter's ExecuteRules, it takes no lock, does not reduce
 * entries to one per minute, adds no StartTimeOfDayOffSet parameter and records no run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.Core.Rules;
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.Rules.DomainObjects;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.BaseModels;
using MelreNex.US.Logbook;
using MelreNex.US.Time;

namespace MelreNex.Core.US
{
    public class LogbookStateSimulator : ILogbookStateSimulator
    {
        private readonly ILogbookRuleInterpreter _ruleInterpreter;
        private readonly IRuleExecutor _ruleExecutor;
        private readonly ILogbookRuleManager _logbookRuleManager;

        public LogbookStateSimulator(IRuleExecutor ruleExecutor, ILogbookRuleInterpreter ruleInterpreter, ILogbookRuleManager logbookRuleManager)
        {
            _ruleExecutor = ruleExecutor;
            _ruleInterpreter = ruleInterpreter;
            _logbookRuleManager = logbookRuleManager;
        }

        public SimulateRuleRunResult SimulateRuleRun(DateTime now, List<LogbookEntry> entries)
        {
            var result = new SimulateRuleRunResult();

            // Nothing here sorts the entries, so the events keep the order in which the caller
            // passed them.
            var events = _ruleInterpreter.MapLogbookEvents(entries);

            var ruleSetEvents = _ruleInterpreter.GetRulesetUserEventsToApply();

            var request = new RuleExecutorRequest
            {
                EndTimeForRequest = now,
                OrderedEvents = events,
                OrderedRuleSetUserEvents = ruleSetEvents,
                RuleSetConfigurations = _logbookRuleManager.RuleSetConfigurations.ToList()
            };

            // A new RuleExecutorState is used instead of one passed in, so no live executor state
            // is given to this run.
            var state = new RuleExecutorState();

            var executorResult = _ruleExecutor.Execute(request, state);

            result.Violations = _ruleInterpreter.InterpretViolations(executorResult);

            return result;
        }
    }
}
