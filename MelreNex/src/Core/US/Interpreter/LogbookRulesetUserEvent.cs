using System;
using MelreNex.Core.Rules.Contract;
using MelreNex.US.BaseModels;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US.Interpreter
{
    /// <summary>
    /// A rule set selected or deselected by the driver, as stored and synced.
    /// </summary>
    public class LogbookRulesetUserEvent : BaseUuidModel
    {
        public long? Driver { get; set; }
        public string RuleSetCanonicalName { get; set; }
        public LogbookRuleSetUserEventTypeEnum EventType { get; set; }
        public DateTime EventTimeStamp { get; set; }
        public SyncStatus SyncStatus { get; set; }
    }

    /// <summary>
    /// A named parameter value of a rule set event.
    /// </summary>
    public class NameValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
