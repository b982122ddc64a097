/*
 * Turns web service outcomes into Android intents and hands them on. The two response methods wrap
 * the retry type as an intent action and pass it, with the application context, to
 * WebServiceHelpers. The force-logout path opens ForceLogoutScreenActivity directly.
 */
using Android.App;
using Android.Content;
using MelreNex.Android.US.Activities;
using MelreNex.Android.US.Services;
using MelreNex.Core.US.Http;
using MelreNex.US.Driver;
using MelreNex.US.Http;
using MelreNex.US.Sync;
using Newtonsoft.Json;

namespace MelreNex.Android.US.Http
{
    public class WebServiceResponseHandler : IWebServiceResponseHandler
    {
        public void HandleWebServiceResponse(string retryType, WebServiceResultModel result, bool retryIfOffline)
        {
            var intent = new Intent(retryType);
            WebServiceHelpers.HandleWebServiceResponse(Application.Context, result, intent, retryIfOffline);
        }

        public void HandleWebServiceResponseForBroadcastReceivers(SyncType retryType, WebServiceResultModel result, bool retryIfOffline)
        {
            // The action string is the SyncType member's name, as produced by ToString.
            var intent = new Intent(retryType.ToString());
            WebServiceHelpers.HandleWebServiceResponseForBroadcastReceivers(Application.Context, result, intent, retryIfOffline);
        }

        public void HandleWebServiceForceLogout(DriverLoginResponse loginResponse)
        {
            var intent = new Intent(Application.Context, typeof(ForceLogoutScreenActivity));
            // NewTask is needed because the activity is started from the application context
            // rather than from an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra("loginResponse", JsonConvert.SerializeObject(loginResponse));
            Application.Context.StartActivity(intent);
        }
    }
}
