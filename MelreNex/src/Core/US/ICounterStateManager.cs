/*
 * Returns the current rule state, as a RuleStateUpdatedMessage, on request.
 */
using MelreNex.Core.US.Managers.Messages;

namespace MelreNex.Core.US
{
	public interface ICounterStateManager
	{
		RuleStateUpdatedMessage GetCurrentState();
	}
}
