using MelreNex.US.Driver;
using MelreNex.US.Http;
using MelreNex.US.Sync;

namespace MelreNex.Core.US.Http
{
	/// <summary>
	/// Decides what to do with a web service result. retryIfOffline controls whether a failure from
	/// being offline is queued for retry.
	/// </summary>
	public interface IWebServiceResponseHandler
	{
		void HandleWebServiceResponse(string retryType, WebServiceResultModel result, bool retryIfOffline);

		/// <summary>
		/// The broadcast receiver variant takes a SyncType where the other takes a string retry
		/// type.
		/// </summary>
		void HandleWebServiceResponseForBroadcastReceivers(SyncType retryType, WebServiceResultModel result,
			bool retryIfOffline);

		/// <summary>
		/// The server's answer that the driver's session is on another device.
		/// </summary>
		void HandleWebServiceForceLogout(DriverLoginResponse loginResponse);
	}
}
