using System;
using Android.App;
using Android.Content;
using Android.Net;
using MelreNex.US.Messages;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace MelreNex.Android.US.BroadcastReceivers
{
	/// <summary>
	/// Hears the device's network come and go, and tells the screens that show it; once it is
	/// back, what waits for a connection is sent.
	/// </summary>
	[BroadcastReceiver]
	[IntentFilter(new[] { "android.net.conn.CONNECTIVITY_CHANGE" })]
	public class ConnectivityBroadcastReceiver : BroadcastReceiver
	{
		public static event EventHandler OnConnectivityChanged;

		public override void OnReceive(Context context, Intent intent)
		{
			OnConnectivityChanged?.Invoke(this, EventArgs.Empty);
			var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
			if (connectivityManager.ActiveNetworkInfo != null)
			{
				Mvx.Resolve<IMvxMessenger>().Publish(new OnNetworkConnected(this));
			}
		}
	}
}
