/*
 * Maps logbook entries to rule events, runs the rule executor for a given time and state, and
 * turns the result into violations and into state or violation messages.
 */
using MelreNex.Core.Rules.Contract;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.Core.US.Models;
using MelreNex.US.Logbook;
using System;
using System.Collections.Generic;

namespace MelreNex.Core.US
{
	public interface ILogbookRuleInterpreter
	{
		/// <summary>
		/// The executor's last run time, in UTC.
		/// </summary>
		DateTime LastExecutorRunTimeUtc { get; }
		RuleExecutorExecuteResult ExecuteRules(DateTime now, RuleExecutorState state);
		List<ExecutorRuleSetUserEvent> GetRulesetUserEventsToApply();
		List<LogbookEntryEvent> MapLogbookEvents(IEnumerable<LogbookEntry> entries);
		List<LogbookViolation> InterpretViolations(RuleExecutorExecuteResult result);

		RuleStateUpdatedMessage InterpretToRuleSetMessage(RuleExecutorExecuteResult result);

		RuleViolationsHaveBeenAddedMessage InterpretToViolationMessage(RuleExecutorExecuteResult result);
	}
}
