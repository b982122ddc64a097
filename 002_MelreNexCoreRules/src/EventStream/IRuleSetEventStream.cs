using MelreNex.Core.Rules.Contract;

namespace MelreNex.Core.Rules.EventStream
{
    /// <summary>
    /// Untyped view, so streams of different event types can be read together.
    /// </summary>
    public interface IRuleSetEventStream
    {
        ILogbookEvent CurrentLogbookEvent { get; }

        ILogbookEvent NextLogbookEvent { get; }

    }
}
