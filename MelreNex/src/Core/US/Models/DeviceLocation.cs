/*
 * A plain data holder implementing ILocation, with settable properties and no logic. The empty
 * constructor suits object initializers and deserializers. The full constructor sets all eight
 * properties.
 */
using MelreNex.US.Location;

namespace MelreNex.Core.US.Models
{
    /// <summary>
    /// A location fix from the device, or one the driver typed in.
    /// </summary>
    public class DeviceLocation : ILocation
    {
        public DeviceLocation()
        {
        }

        /// <summary>
        /// The constructor takes longitude before latitude, so positional calls must keep that
        /// order or the coordinates are swapped.
        /// </summary>
        public DeviceLocation(double longitude, double latitude, long time, string locationText, string manualLocationText, float accuracy, float speed, string provider)
        {
            Longitude = longitude;
            Latitude = latitude;
            Time = time;
            LocationText = locationText;
            ManualLocationText = manualLocationText;
            Accuracy = accuracy;
            Speed = speed;
            Provider = provider;
        }

        public long Time { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public string LocationText { get; set; }
        public string ManualLocationText { get; set; }
        public float Accuracy { get; set; }
        public float Speed { get; set; }
        public string Provider { get; set; }
    }
}
