using Android.Content;
using Android.OS;
using MelreNex.Android.US.Activities;
using MelreNex.US.Http;

namespace MelreNex.Android.US.Services
{
	/// <summary>
	/// Acts on what the fleet's server answered a sync: a mandatory update opens the update
	/// screen, a refused device loses its pairing, and work that failed offline is tried again
	/// later.
	/// </summary>
	public static class WebServiceHelpers
	{
		private const long RetryDelayMillis = 60000;

		public static void HandleWebServiceResponse(Context context, WebServiceResultModel result, Intent retryIntent, bool retryIfOffline)
		{
			if (Handle(context, result, retryIfOffline))
			{
				new Handler(Looper.MainLooper).PostDelayed(() => context.StartService(retryIntent), RetryDelayMillis);
			}
		}

		public static void HandleWebServiceResponseForBroadcastReceivers(Context context, WebServiceResultModel result, Intent retryIntent, bool retryIfOffline)
		{
			if (Handle(context, result, retryIfOffline))
			{
				new Handler(Looper.MainLooper).PostDelayed(() => context.SendBroadcast(retryIntent), RetryDelayMillis);
			}
		}

		/// <summary>
		/// Returns whether the work is to be tried again.
		/// </summary>
		private static bool Handle(Context context, WebServiceResultModel result, bool retryIfOffline)
		{
			switch (result.WebServiceResultStatus)
			{
				case WebServiceResultStatus.MandatoryUpdate:
					var intent = new Intent(context, typeof(UpdateScreenActivity));
					intent.AddFlags(ActivityFlags.NewTask);
					intent.PutExtra("GARROTODriver.AppUpdateMandatory", true);
					context.StartActivity(intent);
					return false;
				case WebServiceResultStatus.Unauthorized:
					RemoveAssociationScreenActivity.RemoveAssociation(context);
					return false;
				case WebServiceResultStatus.DeviceOffline:
				case WebServiceResultStatus.ServerDowntime:
					return retryIfOffline;
				default:
					return false;
			}
		}
	}
}
