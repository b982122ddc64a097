/*
 * Filter choices; the priority members use the same numbers, 1 to 3, as PriorityEnum's levels.
 */
namespace MelreNex.Core.US.Enums
{
public enum FilterOptionEnum
{
	None = 0,
	PriorityLow = 1,
	PriorityMedium = 2,
	PriorityHigh = 3
}
}
