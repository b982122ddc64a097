// Stand-in for the device's services as Mono.Android and Google Play services expose them:
// location (Android.Locations and Android.Gms.Location; fixes come from the host through
// AndroidDevice.ReportLocation), the Play services API client, GCM push (messages come from the
// host through AndroidDevice.DeliverPush; the instance ID token is kept in the data folder),
// network and telephony state, media playback and text-to-speech written to the output.
// Also Plugin.CurrentActivity (the activity on top, set by the device) and the two classes of
// the SuperToasts Java library that JavaInterop's generated binding names.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Locations
{
    public enum Accuracy
    {
        Fine = 1,
        Coarse = 2
    }

    public enum Power
    {
        Low = 1,
        Medium = 2,
        High = 3
    }

    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }

    public class Criteria : Java.Lang.Object
    {
        public virtual Accuracy Accuracy { get; set; }
        public virtual Power PowerRequirement { get; set; }
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
            Provider = provider;
        }

        public virtual string Provider { get; set; }
        public virtual double Latitude { get; set; }
        public virtual double Longitude { get; set; }
        public virtual float Accuracy { get; set; }
        public virtual float Speed { get; set; }

        /// <summary>Milliseconds since 1970 (UTC).</summary>
        public virtual long Time { get; set; }
    }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    /// <summary>Listeners hear each fix the host reports, on the main thread.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        private static readonly List<(ILocationListener Listener, bool Single)> Listeners = new List<(ILocationListener, bool)>();

        internal static Location LastKnown { get; private set; }

        /// <summary>
        /// Any criteria and enabledOnly value give the GPS provider in this stub, unlike Android,
        /// which chooses among the device's providers by the criteria.
        /// </summary>
        public virtual string GetBestProvider(Criteria criteria, bool enabledOnly) => GpsProvider;

        /// <summary>
        /// Every provider counts as enabled here, whereas on Android the answer follows the user's
        /// location settings.
        /// </summary>
        public virtual bool IsProviderEnabled(string provider) => true;

        /// <summary>
        /// minTime, minDistance and looper are ignored in this stub, so the listener hears every
        /// fix the host reports; Android throttles updates by the time and distance given.
        /// </summary>
        public virtual void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener, Looper looper)
        {
            lock (Listeners)
                Listeners.Add((listener, false));
        }

        public virtual void RequestSingleUpdate(string provider, ILocationListener listener, Looper looper)
        {
            lock (Listeners)
                Listeners.Add((listener, true));
        }

        public virtual void RemoveUpdates(ILocationListener listener)
        {
            lock (Listeners)
                Listeners.RemoveAll(l => l.Listener == listener);
        }

        internal static void Reset()
        {
            LastKnown = null;
            lock (Listeners)
                Listeners.Clear();
            Android.Gms.Location.FusedLocationProvider.Reset();
        }

        internal static void Deliver(Location location)
        {
            LastKnown = location;
            List<ILocationListener> listeners;
            lock (Listeners)
            {
                listeners = Listeners.Select(l => l.Listener).ToList();
                Listeners.RemoveAll(l => l.Single);
            }
            foreach (var listener in listeners)
                AndroidDevice.Post(() => listener.OnLocationChanged(location));
        }
    }
}

namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// The active network is always Wi-Fi in this stub, where Android reports the type of the
        /// network actually in use.
        /// </summary>
        public virtual ConnectivityType Type => ConnectivityType.Wifi;
    }

    /// <summary>Connected on Wi-Fi while AndroidDevice.NetworkConnected, else no active network.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public virtual NetworkInfo ActiveNetworkInfo => AndroidDevice.NetworkConnected ? new NetworkInfo() : null;
    }

    public class Uri : Java.Lang.Object
    {
        private readonly string _value;

        private Uri(string value)
        {
            _value = value;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _value;
    }
}

namespace Android.Telephony
{
    public enum NetworkType
    {
        Unknown = 0,
        Gprs = 1,
        Edge = 2,
        Umts = 3,
        Cdma = 4,
        Evdo0 = 5,
        EvdoA = 6,
        OneXrtt = 7,
        Hsdpa = 8,
        Hsupa = 9,
        Hspa = 10,
        Iden = 11,
        EvdoB = 12,
        Lte = 13,
        Ehrpd = 14,
        Hspap = 15
    }

    public class TelephonyManager : Java.Lang.Object
    {
        /// <summary>
        /// Always LTE in this stub, while Android reports the current data network type.
        /// </summary>
        public virtual NetworkType NetworkType => NetworkType.Lte;
    }
}

namespace Android.Media
{
    /// <summary>Playing a sound writes its name to the output; it completes at once.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        private readonly string _name;

        private MediaPlayer(string name)
        {
            _name = name;
        }

        public event EventHandler Completion;

        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer(ResourceTable.Name("raw", resid));

        public virtual void Start()
        {
            AndroidDevice.Write("sound", _name);
            // Completion is posted right after Start in this stub, while Android raises it only
            // when playback reaches its end.
            AndroidDevice.Post(() => Completion?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Reset and Release do nothing here; on Android Reset returns the player to its idle state
        /// and Release frees the player.
        /// </summary>
        public virtual void Reset()
        {
        }

        public virtual void Release()
        {
        }
    }
}

namespace Android.Speech.Tts
{
    public enum OperationResult
    {
        Error = -1,
        Success = 0
    }

    public enum QueueMode
    {
        Flush = 0,
        Add = 1
    }

    /// <summary>Speech is written to the output.</summary>
    public class TextToSpeech : Java.Lang.Object
    {
        public TextToSpeech(Context context, IOnInitListener listener)
        {
            // Initialization always reports Success in this stub, while Android can report Error
            // when the speech engine fails to start.
            AndroidDevice.Post(() => listener?.OnInit(OperationResult.Success));
        }

        /// <summary>
        /// queueMode and params are ignored here and each text is written at once, whereas on
        /// Android Flush drops speech still queued.
        /// </summary>
        public virtual OperationResult Speak(string text, QueueMode queueMode, IDictionary<string, string> @params)
        {
            AndroidDevice.Write("speech", text);
            return OperationResult.Success;
        }

        public virtual void Shutdown()
        {
        }

        public interface IOnInitListener : IJavaObject
        {
            void OnInit(OperationResult status);
        }
    }
}

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
    }

    /// <summary>
    /// The stand-in device has Play services, up to date unless the AppContext value
    /// MelreNex.PlayServices is "outdated".
    /// </summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public virtual int IsGooglePlayServicesAvailable(Context context)
            => AppContext.GetData("MelreNex.PlayServices") as string == "outdated" ? ConnectionResult.ServiceVersionUpdateRequired : ConnectionResult.Success;
    }
}

namespace Android.Gms.Common.Apis
{
    public class Api : Java.Lang.Object
    {
    }

    /// <summary>Connect reports OnConnected on the main thread.</summary>
    public abstract class GoogleApiClient : Java.Lang.Object
    {
        public abstract bool IsConnected { get; }
        public abstract bool IsConnecting { get; }
        public abstract void Connect();
        public abstract void Disconnect();
        public abstract void UnregisterConnectionCallbacks(IConnectionCallbacks callback);
        public abstract void UnregisterConnectionFailedListener(IOnConnectionFailedListener listener);

        public interface IConnectionCallbacks : IJavaObject
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener : IJavaObject
        {
            void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly IConnectionCallbacks _callbacks;

            public Builder(Context context, IConnectionCallbacks connectedListener, IOnConnectionFailedListener connectionFailedListener)
            {
                _callbacks = connectedListener;
            }

            /// <summary>
            /// The api is ignored in this stub, and the client built from this builder connects
            /// whatever APIs were added.
            /// </summary>
            public Builder AddApi(Api api) => this;

            public GoogleApiClient Build() => new Client(_callbacks);
        }

        private sealed class Client : GoogleApiClient
        {
            private IConnectionCallbacks _callbacks;
            private bool _connected;
            private bool _connecting;

            public Client(IConnectionCallbacks callbacks)
            {
                _callbacks = callbacks;
            }

            public override bool IsConnected => _connected;
            public override bool IsConnecting => _connecting;

            public override void Connect()
            {
                if (_connected || _connecting)
                    return;
                _connecting = true;
                AndroidDevice.Post(() =>
                {
                    if (!_connecting)
                        return;
                    _connecting = false;
                    _connected = true;
                    _callbacks?.OnConnected(null);
                });
            }

            public override void Disconnect()
            {
                _connecting = false;
                _connected = false;
            }

            public override void UnregisterConnectionCallbacks(IConnectionCallbacks callback)
            {
                if (_callbacks == callback)
                    _callbacks = null;
            }

            // This client never fails to connect, so it holds no failure listener to remove.
            public override void UnregisterConnectionFailedListener(IOnConnectionFailedListener listener)
            {
            }

        }
    }
}

namespace Android.Gms.Location
{
    using Android.Gms.Common.Apis;
    using Location = Android.Locations.Location;

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
    }

    public class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;
        public const int PriorityBalancedPowerAccuracy = 102;

        public static LocationRequest Create() => new LocationRequest();

        public int Priority { get; private set; } = PriorityBalancedPowerAccuracy;
        public long Interval { get; private set; } = 3600000;
        public long FastestInterval { get; private set; }
        public float SmallestDisplacement { get; private set; }

        public LocationRequest SetPriority(int priority)
        {
            Priority = priority;
            return this;
        }

        public LocationRequest SetInterval(long millis)
        {
            Interval = millis;
            return this;
        }

        public LocationRequest SetFastestInterval(long millis)
        {
            FastestInterval = millis;
            return this;
        }
    }

    public interface IFusedLocationProviderApi : IJavaObject
    {
        Location GetLastLocation(GoogleApiClient client);
        Java.Lang.Object RemoveLocationUpdates(GoogleApiClient client, ILocationListener listener);
        Java.Lang.Object RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener);
    }

    public static class LocationServices
    {
        public static Api API { get; } = new Api();
        public static IFusedLocationProviderApi FusedLocationApi { get; } = new FusedLocationProvider();
    }

    internal sealed class FusedLocationProvider : Java.Lang.Object, IFusedLocationProviderApi
    {
        private static readonly List<ILocationListener> Listeners = new List<ILocationListener>();

        public Location GetLastLocation(GoogleApiClient client) => Android.Locations.LocationManager.LastKnown;

        public Java.Lang.Object RemoveLocationUpdates(GoogleApiClient client, ILocationListener listener)
        {
            lock (Listeners)
                Listeners.Remove(listener);
            return null;
        }

        /// <summary>
        /// The client and the request's priority and intervals are ignored here, so the listener
        /// hears every fix, and null comes back where Play services returns a pending result.
        /// </summary>
        public Java.Lang.Object RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener)
        {
            lock (Listeners)
                Listeners.Add(listener);
            return null;
        }

        internal static void Reset()
        {
            lock (Listeners)
                Listeners.Clear();
        }

        internal static void Deliver(Location location)
        {
            List<ILocationListener> listeners;
            lock (Listeners)
                listeners = Listeners.ToList();
            foreach (var listener in listeners)
                AndroidDevice.Post(() => listener.OnLocationChanged(location));
        }
    }
}

namespace Android.Gms.Gcm
{
    public class GoogleCloudMessaging : Java.Lang.Object
    {
        public const string InstanceIdScope = "GCM";
    }

    public abstract class GcmListenerService : Service
    {
        public virtual void OnMessageReceived(string from, Bundle data)
        {
        }

        public override IBinder OnBind(Intent intent) => null;
    }
}

namespace Android.Gms.Gcm.Iid
{
    /// <summary>One token per sender, made once and kept in the data folder.</summary>
    public class InstanceID : Java.Lang.Object
    {
        private readonly Context _context;

        private InstanceID(Context context)
        {
            _context = context;
        }

        public static InstanceID GetInstance(Context context) => new InstanceID(context);

        public virtual string GetToken(string authorizedEntity, string scope)
        {
            var preferences = _context.GetSharedPreferences("instance_id", FileCreationMode.Private);
            var key = authorizedEntity + "|" + scope;
            var token = preferences.GetString(key, null);
            if (token == null)
            {
                // The token is a random hexadecimal GUID made on the device, unlike Play services,
                // which obtains it from its server with a blocking network call.
                token = Guid.NewGuid().ToString("N");
                preferences.Edit().PutString(key, token).Apply();
            }
            return token;
        }
    }

    public abstract class InstanceIDListenerService : Service
    {
        /// <summary>
        /// As Play services does for an app that has no instance ID yet (new, or its data
        /// cleared): the app's listener service is started and told to refresh its token.
        /// </summary>
        internal static void RefreshIfNoInstanceId(Context context)
        {
            var preferences = context.GetSharedPreferences("instance_id", FileCreationMode.Private);
            var type = AndroidDevice.AppTypes().FirstOrDefault(t => typeof(InstanceIDListenerService).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null || preferences.GetString("id", null) != null)
                return;
            preferences.Edit().PutString("id", Guid.NewGuid().ToString("N")).Apply();
            context.StartService(new Intent(context, type));
            AndroidDevice.Post(() => ((InstanceIDListenerService)AndroidDevice.GetService(type)).OnTokenRefresh());
        }

        public virtual void OnTokenRefresh()
        {
        }

        public override IBinder OnBind(Intent intent) => null;
    }
}

namespace Android.Runtime
{
    using Android.Gms.Gcm;

    public static partial class AndroidDevice
    {
        /// <summary>A location fix from the device's GPS: every location listener hears it.</summary>
        public static void ReportLocation(double latitude, double longitude)
        {
            var location = new Android.Locations.Location(Android.Locations.LocationManager.GpsProvider)
            {
                Latitude = latitude,
                Longitude = longitude,
                Accuracy = 5,
                Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
            Android.Locations.LocationManager.Deliver(location);
            Android.Gms.Location.FusedLocationProvider.Deliver(location);
        }

        internal static IEnumerable<Type> AppTypes() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
            .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } });

        /// <summary>A push message: the app's GCM listener service is started and receives it.</summary>
        public static void DeliverPush(string from, IDictionary<string, string> data)
        {
            var type = AppTypes().FirstOrDefault(t => typeof(GcmListenerService).IsAssignableFrom(t) && !t.IsAbstract)
                ?? throw new InvalidOperationException("The app has no GCM listener service");
            var bundle = new Bundle();
            foreach (var pair in data)
                bundle.PutString(pair.Key, pair.Value);
            Application.Context.StartService(new Intent(Application.Context, type));
            AndroidDevice.Post(() => ((GcmListenerService)AndroidDevice.GetService(type)).OnMessageReceived(from, bundle));
        }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
    }

    /// <summary>The activity last created or resumed on the device.</summary>
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityHolder();

        private sealed class CurrentActivityHolder : ICurrentActivity
        {
            public Activity Activity { get; set; }
        }
    }
}

namespace Com.Github.Quasara.Supertoasts
{
    public class SuperToast : Java.Lang.Object
    {
    }

    public class SuperActivityToast : SuperToast
    {
    }
}
