/*
 * None is 3, so an unset value reads as CoDriver (0).
 */
namespace MelreNex.Core.US.Enums
{
	public enum WorkDayInfoType
	{
		CoDriver = 0,
		Trailer = 1,
		BillOfLading = 2,
		None = 3
	}
}
