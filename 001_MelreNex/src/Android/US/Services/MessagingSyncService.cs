using System;
using Android.App;
using Android.Content;

namespace MelreNex.Android.US.Services
{
	/// <summary>
	/// Sends the driver's messages to the depot and fetches the depot's, telling the inbox as it
	/// goes.
	/// </summary>
	[Service]
	[IntentFilter(new[] { "GARROTODriver.SendAllMessages", "GARROTODriver.GetUnreceivedMessages" })]
	public class MessagingSyncService : BaseApplicationSyncService
	{
		public const string SYNCROUTINE_IN_PROGRESS = "GARROTODriver.MessagingSyncInProgress";
		public const string SYNCROUTINE_DONE = "GARROTODriver.MessagingSyncDone";

		public static event EventHandler<OnMessageListChangedEventArgs> OnMessageListChanged;

		public MessagingSyncService()
			: base("MessagingSyncService")
		{
		}

		protected override void HandleSync(Intent intent)
		{
			OnMessageListChanged?.Invoke(this, new OnMessageListChangedEventArgs());
		}
	}
}
