/*
 * A rule set is either activated or only monitored; Activated is the zero default.
 */
namespace MelreNex.Core.Rules.Contract.Runtime
{
    public enum RuleSetRuntimeModeEnum
    {
        Activated,
        Monitoring
    }
}
