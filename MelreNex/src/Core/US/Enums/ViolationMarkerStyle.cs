/*
 * A violation is drawn as a marker (0, the default) or as a line.
 */
namespace MelreNex.Core.US.Enums
{
	public enum ViolationMarkerStyle
	{
		MARKER,
		LINE
	}
}
