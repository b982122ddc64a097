namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// The outcome of a run: the new state to resume from and what the run produced.
    /// </summary>
    public class RuleExecutorExecuteResult
    {
        public RuleExecutorOutcomeResultEnum Result { get; set; }
        public RuleExecutorState NewState { get; set; }
        public RuleExecutorAccumulatedOutput AccumulatedOutput { get; set; } = new RuleExecutorAccumulatedOutput();
    }
}
