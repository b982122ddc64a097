/*
 * Day view modes; List is 0, so it is the default.
 */
namespace MelreNex.Core.US.Enums
{
	public enum DayViewType
	{
		List,
		Calendar,
		Map
	}
}
