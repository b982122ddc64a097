namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// What a rule handler returns; its signal asks the executor to reprocess or take in new
    /// system events.
    /// </summary>
    public class RuleHandlerResult
    {
        public IRuleHandler Handler { get; private set; }
        public ResultSignal Signal { get; set; } = new ResultSignal();

        public static RuleHandlerResult Create(IRuleHandler handler)
        {
            return new RuleHandlerResult { Handler = handler };
        }
    }
}
