using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.US.Location;
using MelreNex.US.Segment;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Core.US.Managers
{
	/// <summary>
	/// The device's location for the app: the last fix, the addresses already found for fixes,
	/// and the update intervals, in milliseconds, of the background location service.
	/// </summary>
	public class GpsLocationManager : ILocationManager
	{
		private const double EarthRadiusKm = 6371;

		private readonly IMvxMessenger _messenger;
		private readonly List<ILocation> _addressCache = new List<ILocation>();

		public GpsLocationManager(IMvxMessenger messenger)
		{
			_messenger = messenger;
			MaximumAddressesToCache = 50;
		}

		public ILocation CurrentLocation { get; set; }

		public int MaximumAddressesToCache { get; set; }

		public long DurationBetweenUpdatesForeground { get { return 10 * 1000; } }

		public long DurationBetweenUpdatesBackground { get { return 5 * 60 * 1000; } }

		public long FastestInterval { get { return 5 * 1000; } }

		public void SendSegmentTrackGps(Segment.Model.Properties props)
		{
			_messenger.Publish(new SegmentTrackMessage(this, SegmentEvent.RetrievedGps, props));
		}

		/// <summary>
		/// The great-circle distance in km.
		/// </summary>
		public double DistanceBetweenLocations(double latitudeStart, double longitudeStart, double latitudeStop, double longitudeStop)
		{
			Func<double, double> radians = degrees => degrees * Math.PI / 180;
			var a = Math.Pow(Math.Sin(radians(latitudeStop - latitudeStart) / 2), 2)
				+ Math.Cos(radians(latitudeStart)) * Math.Cos(radians(latitudeStop)) * Math.Pow(Math.Sin(radians(longitudeStop - longitudeStart) / 2), 2);
			return 2 * EarthRadiusKm * Math.Asin(Math.Sqrt(a));
		}

		/// <summary>
		/// The address found before for the same coordinates, or null.
		/// </summary>
		public string GetAddressFromCache(ILocation location)
		{
			lock (_addressCache)
				return _addressCache.FirstOrDefault(l => l.Latitude == location.Latitude && l.Longitude == location.Longitude)?.LocationText;
		}

		/// <summary>
		/// Keeps the newest addresses, up to MaximumAddressesToCache.
		/// </summary>
		public void AddAddressToCache(ILocation location)
		{
			lock (_addressCache)
			{
				_addressCache.Insert(0, location);
				if (_addressCache.Count > MaximumAddressesToCache)
					_addressCache.RemoveRange(MaximumAddressesToCache, _addressCache.Count - MaximumAddressesToCache);
			}
		}
	}
}
