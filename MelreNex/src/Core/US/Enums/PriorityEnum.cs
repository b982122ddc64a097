/*
 * Priority levels 1 to 3, so the default value 0 is none of them.
 */
namespace MelreNex.Core.US.Enums
{
	public enum PriorityEnum
	{
		Low = 1,
		Medium = 2,
		High = 3
	}
}
