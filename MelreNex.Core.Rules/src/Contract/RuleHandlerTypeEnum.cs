namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// The main type of rule hanlder. Different rule handlers can also derive from this type if they need to.
    /// This is done so that the user rule runtime
    /// </summary>
    public enum RuleHandlerTypeEnum
    {
        /// <summary>
        /// Triggers an increment of its underlying counter.
        /// </summary>
        Counter,

        /// <summary>
        /// Resets a counter once its tripped.
        /// </summary>
        Restart,

        /// <summary>
        /// Outputs an in logbook notification
        /// </summary>
        Notification,

        /// <summary>
        /// Outputs a violation checking if it should create/record one
        /// </summary>
        Violation,

        /// <summary>
        /// A handler for a ruleset rule... as opposed to a general rule like TDL, TDWL etc.
        /// </summary>
        RuleSetCondition    
    }
}
