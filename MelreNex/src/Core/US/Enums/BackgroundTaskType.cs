/*
 * Background task kinds; the only member is 1, so the default value 0 is unnamed.
 */
namespace MelreNex.Core.US.Enums
{
	public enum BackgroundTaskType
	{
		StateChange = 1
	}
}
