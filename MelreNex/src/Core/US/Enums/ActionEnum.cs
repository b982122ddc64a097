/*
 * Driver actions; None is 0, so it is the default value.
 */
namespace MelreNex.Core.US.Enums
{
	public enum ActionEnum
	{
		None,
		CertifyOldDays
	}
}
