/*
 * Runs the rules over the given entries at a given time and returns a simulation result.
 */
using System;
using System.Collections.Generic;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US
{
	public interface ILogbookStateSimulator
	{
		SimulateRuleRunResult SimulateRuleRun(DateTime now, List<LogbookEntry> entries);
	}
}
