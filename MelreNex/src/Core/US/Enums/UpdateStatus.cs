/*
 * Update support levels; Supported is 0, so it is the default.
 */
namespace MelreNex.Core.US.Enums
{
	public enum UpdateStatus
	{
		Supported = 0,
		Deprecated = 1,
		Unsupported = 2
	}
}
