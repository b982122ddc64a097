using Android.App;
using Android.Content;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Association;
using MelreNex.US.Logging;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Services
{
	/// <summary>
	/// Sends the device's push notification id to the fleet's server and fetches the device's
	/// settings.
	/// </summary>
	[Service]
	public class SettingsSyncService : BaseApplicationSyncService
	{
		private const string Tag = "SettingsSyncService";

		public SettingsSyncService()
			: base("SettingsSyncService")
		{
		}

		protected override void HandleSync(Intent intent)
		{
			var logger = Mvx.Resolve<ILogger>();
			if (intent.GetStringExtra(AndroidConstants.GCMIntentAction) == AndroidConstants.UpdateNotificationIDServiceIntent)
			{
				// An unpaired device only keeps the id, to send once it is paired.
				var sent = Mvx.Resolve<IAssociationManager>().UpdateRegistrationIdAsync(intent.GetStringExtra(AndroidConstants.ExtraRegistrationID)).Result;
				if (!sent.Success)
				{
					logger.LogMessage("Notification id not sent: " + sent.WebServiceResultStatus, LogLevel.Info, Tag);
					return;
				}
			}

			var settings = Mvx.Resolve<IWebServiceManager>().UpdateSettings();
			if (settings.WebServiceResult.Success)
			{
				Mvx.Resolve<ISettingsManager>().SaveSettings(settings.Data);
			}
			else
			{
				logger.LogMessage("Settings not fetched: " + settings.WebServiceResult.WebServiceResultStatus, LogLevel.Error, Tag);
			}
		}
	}
}
