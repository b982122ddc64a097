namespace MelreNex.Core.Rules.Contract.Runtime
{
    /// <summary>
    /// Version to mimic a simple state machine.
    /// </summary>
    public enum RuleRuntimeModeEnum
    {
        /// <summary>
        /// Activated is the default value. Unlike a ruleset, a rule can also be Deactivated.
        /// </summary>
        Activated,
        Deactivated,
        Monitoring,
        Active = Activated
    }
}
