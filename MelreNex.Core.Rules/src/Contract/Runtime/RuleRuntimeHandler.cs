/*
 * Pairs a rule handler with the rule runtime it acts on.
 */
namespace MelreNex.Core.Rules.Contract.Runtime
{
    public class RuleRuntimeHandler
    {
        public IRuleHandler RuleHandler { get; set; }
        public IRuleRuntime RuleRuntime { get; set; }

        public override string ToString()
        {
            // Both properties must be set before this is called, or it throws
            // NullReferenceException.
            return string.Format("{0} Handler ({1}) for rule {2} {3} (mode {4})", RuleHandler.HandlerType, RuleHandler.GetType().Name, RuleRuntime.RuleSetCanonicalName, RuleRuntime.RuleCanonicalName, RuleRuntime.Mode);
        }
    }
}
