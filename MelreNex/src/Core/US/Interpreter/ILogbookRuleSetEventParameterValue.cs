/*
 * Names a rule by its canonical name and holds its parameters as name-value pairs.
 */
using MelreNex.US.Logbook;
using System.Collections.Generic;

namespace MelreNex.Core.US.Interpreter
{
	interface ILogbookRuleSetEventParameterValue
	{
		string RuleCanonicalName { get; set; }
		List<NameValue> Parameters { get; set; }
	}
}
