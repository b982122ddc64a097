using Android.App;
using Android.Content;
using Android.Gms.Gcm.Iid;
using MelreNex.US.Logging;
using MvvmCross.Platform;

namespace MelreNex.Android.US.GCM
{
    /// <summary>
    /// This service gets called when the GCM id is changed then this method will be called
    /// Usually when the app is uninstalled or when data is cleared manually on the application.
    /// This method will then register again with GCM and get a new GCM id.
    /// </summary>
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.gms.iid.InstanceID" })]
    public class InstanceIdListenerService : InstanceIDListenerService
    {
        private const string TAG = "InstanceIdListenerService";

        public override void OnTokenRefresh()
        {
            var logger = Mvx.Resolve<ILogger>();
            logger.LogMessage("Refreshing instance ID token", LogLevel.Info, TAG);
            // The intent names the registration service directly, which requests a fresh token and
            // registers it again.
            var intent = new Intent(this, typeof(RegistrationIntentService));
            StartService(intent);
        }
    }
}
