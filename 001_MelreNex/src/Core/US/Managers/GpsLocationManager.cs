using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.US.Location;
using MelreNex.US.Segment;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers
{
	/// <summary>
	/// The device's last known position, the addresses found for recent positions, and how often
	/// the background location service asks for a fix.
	/// </summary>
	public class GpsLocationManager : ILocationManager
	{
		private const double EarthRadiusKm = 6371;
		private readonly IMvxMessenger _mvxMessenger;
		private readonly List<ILocation> _addressCache = new List<ILocation>();

		public GpsLocationManager(IMvxMessenger mvxMessenger)
		{
			_mvxMessenger = mvxMessenger;
		}

		public ILocation CurrentLocation { get; set; }

		public int MaximumAddressesToCache { get; set; } = 20;

		public long DurationBetweenUpdatesForeground => 10000;

		public long DurationBetweenUpdatesBackground => 60000;

		public long FastestInterval => 5000;

		public void SendSegmentTrackGps(Segment.Model.Properties props)
		{
			_mvxMessenger.Publish(new SegmentTrackMessage(this, SegmentEvent.RetrievedGps, props));
		}

		/// <summary>
		/// The great-circle distance in kilometres.
		/// </summary>
		public double DistanceBetweenLocations(double latitudeStart, double longitudeStart, double latitudeStop, double longitudeStop)
		{
			Func<double, double> radians = degrees => degrees * Math.PI / 180;
			var a = Math.Pow(Math.Sin(radians(latitudeStop - latitudeStart) / 2), 2)
				+ Math.Cos(radians(latitudeStart)) * Math.Cos(radians(latitudeStop)) * Math.Pow(Math.Sin(radians(longitudeStop - longitudeStart) / 2), 2);
			return 2 * EarthRadiusKm * Math.Asin(Math.Sqrt(a));
		}

		/// <summary>
		/// The address of a cached position within 100 metres, or null.
		/// </summary>
		public string GetAddressFromCache(ILocation location)
		{
			return _addressCache.LastOrDefault(c => DistanceBetweenLocations(c.Latitude, c.Longitude, location.Latitude, location.Longitude) < 0.1)?.LocationText;
		}

		public void AddAddressToCache(ILocation location)
		{
			_addressCache.Add(location);
			if (_addressCache.Count > MaximumAddressesToCache)
				_addressCache.RemoveAt(0);
		}
	}
}
