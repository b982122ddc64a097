/*
 * Callback given the old and new text of an overridden distance reading.
 */
using MelreNex.Android.US.Fragments;

namespace MelreNex.Android.US.ViewControllers
{
	public delegate void OnDistanceReadingOverride(string oldValue, string newValue);
}
