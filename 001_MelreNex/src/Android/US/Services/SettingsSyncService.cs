using Android.App;
using Android.Content;

namespace MelreNex.Android.US.Services
{
	/// <summary>
	/// Sends the device's push notification id to the fleet's server and fetches the device's
	/// settings.
	/// </summary>
	[Service]
	public class SettingsSyncService : BaseApplicationSyncService
	{
		public SettingsSyncService()
			: base("SettingsSyncService")
		{
		}

		protected override void HandleSync(Intent intent)
		{
		}
	}
}
