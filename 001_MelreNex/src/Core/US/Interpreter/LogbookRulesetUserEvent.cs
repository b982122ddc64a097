using MelreNex.US.BaseModels;

namespace MelreNex.Core.US.Interpreter
{
    /// <summary>
    /// A rule set selected or deselected by the driver, as stored and synced.
    /// </summary>
    public class LogbookRulesetUserEvent : BaseUuidModel
    {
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
