/*
 * Watermark placement behind or over content; BEHIND is 0 and so is the default value.
 */
namespace MelreNex.Android.US.Controls
{
	public enum WatermarkPosition
	{
		BEHIND = 0,
		OVERLAY = 1
	}
}
