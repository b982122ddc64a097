/*
 * Safe is 0, so an unset status reads as Safe.
 */
namespace MelreNex.Core.US.Enums
{
	public enum VehicleSafetyStatus
	{
		Safe,
		NotSafe
	}
}
