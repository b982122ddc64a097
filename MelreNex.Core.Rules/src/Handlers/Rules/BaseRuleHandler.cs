namespace MelreNex.Core.Rules.Handlers.Rules
{
    /// <summary>
    /// Shared members for rule handlers; none are needed yet.
    /// </summary>
    public static class BaseRuleHandler
    {
    }
}
