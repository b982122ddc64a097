/*
 * Callback that receives an odometer reading, as text, to fill in.
 */
namespace MelreNex.Android.US.ViewControllers
{
	public delegate void OnAutoPopulateDistanceReading(string odometerReading);
}
