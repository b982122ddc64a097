/*
 * Receives GPS time-check results and retrieved locations, and reports whether GPS is enabled.
 */
using MelreNex.US.Location;

namespace MelreNex.Android.US.Location
{
	public interface ILocationRetrievedCallback
	{
		void GpsTimeCheckResult(bool isValid, string deviceTime);
		void AfterGpsRequest(ILocation location);
		bool IsGpsEnabled();
	}
}
