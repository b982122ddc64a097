/*
 * Delivers device location to the rest of the app over the MvvmCross messenger from an unexported
 * Android service. On creation it resolves its dependencies and builds one LocationRequest from
 * the location manager's intervals. If Play services are present it prepares a GoogleApiClient;
 * otherwise it registers straight away with the platform LocationManager. Messenger subscriptions
 * let other code ask for last-known or immediate fixes, switch between background and foreground
 * intervals, and ping the service. Every fix or failure, from either path, goes through
 * UpdateDependencies and is published as a GpsReceivedUpdateMessage, while _isInProgress records
 * an outstanding Connect() call.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using Android.Runtime;
using Android.Locations;
using MelreNex.Core.US.Managers;
using MelreNex.US.Driver;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.US.Insights;
using MelreNex.US.Logging;
using MelreNex.US.Time;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Location
{
    /// <summary>
    /// The class implements both the Play-services and the platform ILocationListener, so the same
    /// instance is handed to FusedLocationApi and to LocationManager, and fixes from both arrive in
    /// the single OnLocationChanged method.
    /// </summary>
    [Service(Exported=false)]
    public class BackgroundLocationService : Service, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener, global::Android.Gms.Location.ILocationListener, global::Android.Locations.ILocationListener
    {
        private const string Tag = "MelreNex.Android.US.BackgroundLocationService";

        /// <summary>
        /// Chooses in RetrieveLocationWithoutGms between a one-shot RequestSingleUpdate and a
        /// recurring RequestLocationUpdates registration.
        /// </summary>
        enum NonGmsLocationUpdateType
        {
            Single,
            Recurring,
        }

        GoogleApiClient _googleApiClient;
        /// <summary>
        /// Shared by both paths: the fused path sends it as is, and the platform path reuses its
        /// Interval and SmallestDisplacement, so it must exist before RetrieveLocationWithoutGms
        /// runs.
        /// </summary>
        LocationRequest _locationRequest;
        ILocationManager _locationManager;
        IInsightsUtils _insightsUtils;
        /// <summary>
        /// Set when Connect() is issued and cleared only in OnConnectionFailed and OnDestroy; while
        /// set, OnStartCommand does not connect again.
        /// </summary>
        bool _isInProgress;
        /// <summary>
        /// Cached availability result, re-checked in OnCriteriaUpdate and RequestImmediateUpdate so
        /// that Play services appearing later can move the service onto the fused path.
        /// </summary>
        bool _isServicesAvailable;

        #region MvxMessage
        private IMvxMessenger _mvxMessenger;
        /// <summary>
        /// Disposing a token ends its subscription, which is how OnDestroy stops message handling.
        /// </summary>
        MvxSubscriptionToken _gpsRequestUpdateMessageToken;
        MvxSubscriptionToken _gpsChangeCriteriaMessageToken;
        MvxSubscriptionToken _pingMessageToken;
        #endregion

        public override void OnCreate()
        {
            base.OnCreate();

            // Obtain the Messenger from Mvx
            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();

            // Set Initial params
            _isInProgress = false;

            // Obtain GpsLocationManager from Mvx
            _locationManager = Mvx.Resolve<ILocationManager>();

            // Create a new instance of the Location Request
            CreateLocationRequest();

            // Obtain InsightsUtils from Mvx
            _insightsUtils = Mvx.Resolve<IInsightsUtils>();

            // CreateLocationRequest must already have run because the platform path reads
            // _locationRequest, and it in turn needs _locationManager for its intervals. With Play
            // services present only the client object is built here and connecting is left to
            // OnStartCommand.
            _isServicesAvailable = IsGoogleApiServiceAvailable();
            if (_isServicesAvailable)
                SetUpGoogleApiClientIfNeeded();
            else
                RetrieveLocationWithoutGms(NonGmsLocationUpdateType.Recurring);

            // Subscribe to Messages
            _gpsRequestUpdateMessageToken = _mvxMessenger.SubscribeOnMainThread<GpsRequestUpdateMessage>(OnRequestUpdate);
            // Handlers for these messages are invoked on the main thread.
            _gpsChangeCriteriaMessageToken = _mvxMessenger.SubscribeOnMainThread<GpsChangeCriteriaMessage>(OnCriteriaUpdate);
            _pingMessageToken = _mvxMessenger.SubscribeOnMainThread<BackgroundLocationServerPingMessage>(OnPing);
        }

        /// <summary>
        /// Every branch returns Sticky, asking Android to recreate the service after it is killed.
        /// It returns early when Play services are missing (the platform path is already
        /// registered), when the client is connected, or while a connect is outstanding; otherwise
        /// it builds the client if absent and connects with _isInProgress set.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            base.OnStartCommand(intent, flags, startId);

            // Check if Services are available
            if (!_isServicesAvailable || 
                (_googleApiClient != null && _googleApiClient.IsConnected) 
                || _isInProgress)
            {
                return StartCommandResult.Sticky;
            }

            // Set up the Api Client 
            SetUpGoogleApiClientIfNeeded();

            // Verify that the Api Client is not null, not connected and not progress currently.
            if (!_googleApiClient.IsConnected 
                || (_googleApiClient != null 
                    && !_googleApiClient.IsConnecting 
                    && !_isInProgress))
            {
                _isInProgress = true;
                _googleApiClient.Connect();
            }

            return StartCommandResult.Sticky;
        }

        /// <summary>
        /// Tears down both sources: fused updates are removed only while connected, and platform
        /// updates are removed whichever path was in use.
        /// </summary>
        public override void OnDestroy()
        {
            _isInProgress = false;

            // Make sure the service is no longer requesting updates on destroy.
            if (_googleApiClient != null)
            {
                // Fused updates can only be removed while connected; the client is then
                // disconnected, which also ends a pending connection.
                if (_googleApiClient.IsConnected)
                    LocationServices.FusedLocationApi.RemoveLocationUpdates(_googleApiClient, this);
                // Unregistering this instance before Disconnect detaches the service from the
                // client's callbacks before the client is dropped.
                _googleApiClient.UnregisterConnectionCallbacks(this);
                _googleApiClient.UnregisterConnectionFailedListener(this);
                _googleApiClient.Disconnect();
                _googleApiClient = null;
            }
            ((LocationManager)GetSystemService(LocationService)).RemoveUpdates(this);

            // Unregister all messages.
            _gpsRequestUpdateMessageToken?.Dispose();
            _gpsChangeCriteriaMessageToken?.Dispose();
        }

        /// <summary>
        /// Returns null because the service is started, not bound.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        private bool IsGoogleApiServiceAvailable()
        {
            // Only ConnectionResult.Success counts; any other status, including one that needs an
            // update, sends the service down the platform path.
            return (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this) == ConnectionResult.Success);
        }

        // See if the Api Client is available and initialize it if it isn't
        private void SetUpGoogleApiClientIfNeeded()
        {
            // The existing client is reused; this instance serves as both connection and failure
            // listener.
            if (_googleApiClient == null)
            {
                _googleApiClient = new GoogleApiClient.Builder(this, this, this)
                    .AddApi(global::Android.Gms.Location.LocationServices.API)
                    .Build();
            }
        }

        // Update Receieved / Criteria Changed / Update Rquested
        private void OnPing(BackgroundLocationServerPingMessage msg)
        {
            // Replies with a message carrying this instance so the sender can tell the service is
            // running.
            _mvxMessenger.Publish(new BackgroundLocationServerPingResponseMessage(this));
        }
        private void OnRequestUpdate(GpsRequestUpdateMessage msg)
        {

            // Only LastKnown and Now are acted on; any other update type is ignored.
            if (msg.UpdateType == GpsRequestUpdateMessage.GpsUpdateType.LastKnown)
                RetrieveLastKnownLocation();

            if (msg.UpdateType == GpsRequestUpdateMessage.GpsUpdateType.Now)
                RequestImmediateUpdate();
        }

        /// <summary>
        /// Uses balanced-power priority, starts at the background interval, and sets the fastest
        /// interval from the manager so more frequent fused deliveries are capped.
        /// </summary>
        private void CreateLocationRequest()
        {
            // Create a new Location request
            _locationRequest = LocationRequest.Create();

            // Set the criteria of the request
            int accuracy = LocationRequest.PriorityBalancedPowerAccuracy;
            _locationRequest.SetPriority(accuracy);
            _locationRequest.SetInterval(_locationManager.DurationBetweenUpdatesBackground);
            _locationRequest.SetFastestInterval(_locationManager.FastestInterval);
        }

        /// <summary>
        /// A Background or Foreground speed picks the matching duration; any other value leaves the
        /// interval unchanged. The new interval reaches the fused provider only when
        /// RequestLocationUpdates is called again with the same listener, which replaces the
        /// earlier request.
        /// </summary>
        private void OnCriteriaUpdate(GpsChangeCriteriaMessage msg)
        {
            // if the request has not been created yet, create it.
            if (_locationRequest == null)
                CreateLocationRequest();

            // Check the speed criteria for the update
            if (msg.UpdateSpeed == GpsChangeCriteriaMessage.GpsUpdateSpeed.Background)
            {
                _locationRequest.SetInterval(_locationManager.DurationBetweenUpdatesBackground);

                Mvx.Resolve<ILogger>().LogMessage($"OnCriteriaUpdate :: Background", LogLevel.Info, Tag);
            }

            if (msg.UpdateSpeed == GpsChangeCriteriaMessage.GpsUpdateSpeed.Foreground)
            {
                _locationRequest.SetInterval(_locationManager.DurationBetweenUpdatesForeground);
                Mvx.Resolve<ILogger>().LogMessage($"OnCriteriaUpdate :: Foreground", LogLevel.Info, Tag);
            }

            // If Play services have become available since the last check, the client is connected
            // and OnConnected later requests updates with the already adjusted _locationRequest.
            if (!_isServicesAvailable) // Not now.  Can now?
            {
                _isServicesAvailable = IsGoogleApiServiceAvailable();
                if (_isServicesAvailable)
                {
                    RetryConnecting();
                    return;
                }
            }

            // Now that we have the client and the request, lets attach them and RequestUpdates
            if (_isServicesAvailable)
            {
                if (_googleApiClient != null && _googleApiClient.IsConnected)
                {
                    LocationServices.FusedLocationApi.RequestLocationUpdates(_googleApiClient, _locationRequest, this);

                    Mvx.Resolve<ILogger>().LogMessage($"FusedLocationApi :: RequestLocationUpdates", LogLevel.Info, Tag);
                }
                else
                {
                    // When not connected only the client is ensured; the updated request is
                    // applied by OnConnected once a connect happens.
                    SetUpGoogleApiClientIfNeeded();
                }
            }
            else
            {
                // The platform path re-registers this listener, picking up the new interval.
                RetrieveLocationWithoutGms(NonGmsLocationUpdateType.Recurring);
            }
        }

        // Criteria Reqested an immediately update
        private void RequestImmediateUpdate()
        {
            if (!_isServicesAvailable) // Not now.  Can now?
            {
                _isServicesAvailable = IsGoogleApiServiceAvailable();
                if (_isServicesAvailable)
                {
                    RetryConnecting();
                    return;
                }
            }

            // Immediate updates reuse the recurring fused request; otherwise the platform listener
            // is registered for recurring updates.
            if (_isServicesAvailable && _googleApiClient.IsConnected)
            {
                LocationServices.FusedLocationApi.RequestLocationUpdates(_googleApiClient, _locationRequest, this);
            }
            else
            {
                RetrieveLocationWithoutGms(NonGmsLocationUpdateType.Recurring);
            }
        }

        // Criteria Requested Last Location
        private void RetrieveLastKnownLocation()
        {
            // A null fused last location publishes nothing. On the platform path a recurring
            // registration is made instead, so the answer arrives later through OnLocationChanged
            // as a Changed message rather than LastKnown.
            if (_isServicesAvailable && _googleApiClient != null && _googleApiClient.IsConnected)
            {
                global::Android.Locations.Location location = LocationServices.FusedLocationApi.GetLastLocation(_googleApiClient);
                if (location != null)
                {
                    UpdateDependencies(location, GpsRequestUpdateMessage.GpsUpdateType.LastKnown);
                }
            }
            else
            {
                RetrieveLocationWithoutGms(NonGmsLocationUpdateType.Recurring);
            }
        }

        private void RetrieveLocationWithoutGms(NonGmsLocationUpdateType updateType)
        {
            Mvx.Resolve<ILogger>().LogMessage($"RetrieveLocationWithoutGms :: RequestLocationUpdates", LogLevel.Info, Tag);

            // GetBestProvider with enabledOnly set to true returns an enabled provider matching
            // coarse accuracy and medium power, or null when none qualifies.
            var criteria = new Criteria { Accuracy = Accuracy.Coarse, PowerRequirement = Power.Medium };
            var locationManager = (LocationManager)GetSystemService(LocationService);
            string provider = locationManager.GetBestProvider(criteria, true);

            if (!string.IsNullOrEmpty(provider))
            {
                if (updateType == NonGmsLocationUpdateType.Single)
                    locationManager.RequestSingleUpdate(provider, this, null);
                else
                    locationManager.RequestLocationUpdates(provider, _locationRequest.Interval, _locationRequest.SmallestDisplacement, this, null);
            }
            else
            {
                Mvx.Resolve<ILogger>().LogMessage($"No location provider available", LogLevel.Error, Tag);
                // With no provider, a no-location message is published right away so subscribers
                // get an error instead of waiting indefinitely.
                UpdateDependencies(null, GpsRequestUpdateMessage.GpsUpdateType.Now);
            }
        }

        #region LocationListener

        /// <summary>
        /// Provider enable and disable events and status changes publish no message.
        /// </summary>
        public void OnProviderEnabled(string provider)
        {
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        /// <summary>
        /// Receives fixes from both the fused and the platform registrations; each one is published
        /// as a Changed update.
        /// </summary>
        public void OnLocationChanged(global::Android.Locations.Location location)
        {
            Mvx.Resolve<ILogger>().LogMessage($"OnLocationChanged :: lat:{location.Latitude} long:{location.Longitude}", LogLevel.Debug, "MelreNex.Core.US");
            UpdateDependencies(location, GpsRequestUpdateMessage.GpsUpdateType.Now);
        }


        #endregion

        // Client Dependencies
        public void OnConnected(Bundle bundle)
        {
            // Fused updates start with the current _locationRequest, so interval changes made
            // while disconnected take effect here.
            if (_googleApiClient != null)
            {
                LocationServices.FusedLocationApi.RequestLocationUpdates(_googleApiClient, _locationRequest, this);
                Mvx.Resolve<ILogger>().LogMessage($"FusedLocationApi :: RequestLocationUpdates", LogLevel.Debug, Tag);
            }
        }
        public void OnConnectionSuspended(int cause)
        {
            // A suspended connection goes back through the same connect path as a retry.
            RetryConnecting();
        }
        public void OnConnectionFailed(ConnectionResult connectionResult)
        {
            // Clearing the flag lets a later start or retry connect again; a no-location error is
            // published and a report is sent, with a null depot value when there is no current
            // driver.
            _isInProgress = false;
            UpdateDependencies(null, GpsRequestUpdateMessage.GpsUpdateType.Now);

            _insightsUtils.Report(new System.Exception("Background Location Service Play Service Failed"), new Dictionary<string, string>()
            {
                {"driver_depotID", Mvx.Resolve<IDriverManager>().CurrentDriver?.DepotId.ToString()}
            }, ReportSeverity.Error);
        }

        // This resets the Api Client and RE-calls Connect() only if we are not already trying to reconnect.
        private void RetryConnecting()
        {
            // The client must exist before its state is read below.
            SetUpGoogleApiClientIfNeeded();

            // Connect() is called whenever the client is not connected, and _isInProgress records
            // the attempt.
            if (!_googleApiClient.IsConnected ||
                (!_googleApiClient.IsConnecting && !_isInProgress))
            {
                _isInProgress = true;
                _googleApiClient.Connect();
            }
        }

        // Create a Model and Publish it to the UI Thread (or where ever it's subscribed)
        private void UpdateDependencies(global::Android.Locations.Location location, GpsRequestUpdateMessage.GpsUpdateType updateType)
        {
            var retModel = new GpsReceivedUpdateMessage(this)
            {
                UpdateType = updateType == GpsRequestUpdateMessage.GpsUpdateType.LastKnown ? GpsReceivedUpdateMessage.GpsUpdateType.LastKnown : GpsReceivedUpdateMessage.GpsUpdateType.Changed
            };

            if (location == null)
            {
                Mvx.Resolve<ILogger>().LogMessage("Unable to determine your location.", LogLevel.Debug, Tag);
                // Subscribers receive this error text instead of a Location when no fix is
                // available.
                retModel.Error = "Sorry, I can't find you on the map";
            }
            else
            {
                // DeviceLocation takes longitude before latitude; Time is the fix time in
                // milliseconds since the Unix epoch.
                retModel.Location = new Core.US.Models.DeviceLocation(location.Longitude, location.Latitude, location.Time, "",
                    "", location.Accuracy, location.Speed, location.Provider);
                // Age of the fix in milliseconds: with now at 1,000,000 and a fix time of 995,000
                // the offset is 5,000; Abs keeps it positive if the fix time is ahead of the
                // device clock.
                retModel.GpsLastUpdatedOffset = System.Math.Abs(DateUtil.GetMillisecondsSinceEpochFromNow() - location.Time);
            }

            // Publish thye Model
            _mvxMessenger.Publish(retModel);
        }
    }
}
