/*
 * Connectivity modes numbered 1 to 3, so the default value 0 names none of them.
 */
namespace MelreNex.Core.US.Enums
{
	public enum DeviceConnectivityEnum
	{
		Demo = 1,
		Offline = 2,
		Online = 3
	}
}
