using MelreNex.US.Location;

namespace MelreNex.Core.US.Managers
{
	/// <summary>
	/// Location source with an address cache and update intervals.
	/// </summary>
	public interface ILocationManager
	{
		void SendSegmentTrackGps(Segment.Model.Properties props);

		/// <summary>
		/// Distances the between locations.
		/// </summary>
		/// <returns>The between locations.</returns>
		/// <param name="latitudeStart">Latitude start.</param>
		/// <param name="longitudeStart">Longitude start.</param>
		/// <param name="latitudeStop">Latitude stop.</param>
		/// <param name="longitudeStop">Longitude stop.</param>
		double DistanceBetweenLocations(double latitudeStart, double longitudeStart, double latitudeStop, double longitudeStop);

		ILocation CurrentLocation { get; set; }

		string GetAddressFromCache(ILocation location);

		void AddAddressToCache(ILocation location);

		/// <summary>
		/// Upper bound on the number of cached addresses.
		/// </summary>
		int MaximumAddressesToCache { get; set; }

		/// <summary>
		/// Foreground, background and fastest update intervals. They are long values and their unit
		/// is not given here.
		/// </summary>
		long DurationBetweenUpdatesForeground { get; }

		long DurationBetweenUpdatesBackground { get; }

		long FastestInterval { get; }
	}
}
