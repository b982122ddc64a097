/*
 * Reports device traits to the shared layer: phone or tablet from a boolean resource, screen size
 * in density-independent units, orientation derived from that size, and a data connection label.
 * Each property either catches exceptions itself and falls back to Unknown, -1 or "Unknown", or,
 * like Orientation, is built on properties that do. The connectivity and telephony managers are
 * fetched from the current activity on first use and cached in fields.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Net;
using Android.Telephony;
using MelreNex.US.Device;
using Plugin.CurrentActivity;

namespace MelreNex.Android.US.Device
{
    public class DeviceInfo : IDeviceInfo
    {
        private ConnectivityManager _connectivityManager;
        private TelephonyManager _telephonyManager;

        public MelreNex.US.Device.DeviceType DeviceType
        {
            get
            {
                try
                {
                    // The isTablet boolean resource decides the type; if there is no current
                    // activity or the lookup throws, the catch returns Unknown.
                    bool isTablet = CrossCurrentActivity.Current.Activity.Resources.GetBoolean(Resource.Boolean.isTablet);

                    return isTablet ? MelreNex.US.Device.DeviceType.Tablet : MelreNex.US.Device.DeviceType.Phone;
                }
                catch (Exception ex)
                {
                    return MelreNex.US.Device.DeviceType.Unknown;
                }
            }
        }

        public int Height
        {
            get
            {
                try
                {
                    // Pixels divided by density gives dp, so 1920 px at density 3.0 yields 640.
                    // Height and Width read the system resources, not the activity's.
                    return Convert.ToInt32(Resources.System.DisplayMetrics.HeightPixels / Resources.System.DisplayMetrics.Density);
                }
                catch (Exception ex)
                {
                    return -1;
                }
            }
        }

        public int Width
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Resources.System.DisplayMetrics.WidthPixels / Resources.System.DisplayMetrics.Density);
                }
                catch (Exception ex)
                {
                    return -1;
                }
            }
        }

        public int ScreenDensity
        {
            get
            {
                try
                {
                    var metrics = CrossCurrentActivity.Current.Activity.Resources.DisplayMetrics;
                    var widthPixels = Convert.ToInt32(metrics.WidthPixels / metrics.Density);
                    var heightPixels = Convert.ToInt32(metrics.HeightPixels / metrics.Density);

                    // Returns the shorter screen side in dp from the activity's metrics: 1080x1920
                    // px at density 3.0 gives min(360, 640) = 360.
                    return Math.Min(widthPixels, heightPixels);
                }
                catch (Exception ex)
                {
                    return -1;
                }
            }
        }

        public MelreNex.US.Device.Orientation Orientation
        {
            get
            {
                // Equal sides count as Landscape, and so does the case where both Height and Width
                // failed and returned -1.
                return Height > Width ? MelreNex.US.Device.Orientation.Portrait : MelreNex.US.Device.Orientation.Landscape;
            }
        }

        private ConnectivityManager ConnectivityManager
        {
            // "connectivity" is the Android service name for ConnectivityManager. The result is
            // cached, so later calls reuse the manager taken from the activity that was current at
            // first access.
            get { return _connectivityManager ?? (_connectivityManager = (ConnectivityManager)CrossCurrentActivity.Current.Activity.GetSystemService("connectivity")); }
        }

        private TelephonyManager TelephonyManager
        {
            get { return _telephonyManager ?? (_telephonyManager = (TelephonyManager)CrossCurrentActivity.Current.Activity.GetSystemService("phone")); }
        }

        public string DataConnection
        {
            get
            {
                try
                {
                    // Wi-Fi is checked first and wins over any cellular type. A null
                    // ActiveNetworkInfo makes the comparison false and falls through to the
                    // cellular mapping.
                    if (ConnectivityManager.ActiveNetworkInfo?.Type == ConnectivityType.Wifi)
                    {
                        return "WiFi";
                    }

                    // Maps cellular radio types to generation labels; any type not listed here,
                    // unknown included, gives "Unknown".
                    switch (TelephonyManager.NetworkType)
                    {
                        case NetworkType.Gprs:
                        case NetworkType.Edge:
                        case NetworkType.Cdma:
                        case NetworkType.Iden:
                        case NetworkType.OneXrtt:
                            return "2G";

                        case NetworkType.Evdo0:
                        case NetworkType.Umts:
                        case NetworkType.Hsdpa:
                        case NetworkType.Hsupa:
                        case NetworkType.Hspa:
                        case NetworkType.EvdoA:
                        case NetworkType.EvdoB:
                        case NetworkType.Hspap:
                        case NetworkType.Ehrpd:
                            return "3G";

                        case NetworkType.Lte:
                            return "4G";

                        default:
                            return "Unknown";
                    }
                }
                catch (Exception ex)
                {
                    return "Unknown";
                }
            }
        }
    }
}
