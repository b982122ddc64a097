using MelreNex.Core.Rules.Contract.Runtime;
using MelreNex.Core.Rules.EventStream;

namespace MelreNex.Core.Rules.Contract
{
    /// <summary>
    /// What a run leaves for the next one: the rule runtimes with their counters, the system
    /// events and where the stream stopped.
    /// </summary>
    public class RuleExecutorState
    {
        public RuleExecutorRuntime Runtime { get; set; } = new RuleExecutorRuntime(new RuleRuntimeFactory());
        public RuleExecutorSystemEvents SystemEvents { get; set; } = new RuleExecutorSystemEvents();
        public TimeBlockStreamMarker StreamMarker { get; set; }

        public RuleExecutorState DeepCopy()
        {
            return new RuleExecutorState
            {
                Runtime = Runtime.DeepCopy(),
                SystemEvents = SystemEvents.DeepCopy(),
                StreamMarker = StreamMarker?.DeepCopy()
            };
        }
    }
}
