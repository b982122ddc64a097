using System;
using Android.App;
using Android.Content;

namespace MelreNex.Android.US.BroadcastReceivers
{
	/// <summary>
	/// Hears the device's network come and go, and tells the screens that show it.
	/// </summary>
	[BroadcastReceiver]
	[IntentFilter(new[] { "android.net.conn.CONNECTIVITY_CHANGE" })]
	public class ConnectivityBroadcastReceiver : BroadcastReceiver
	{
		public static event EventHandler OnConnectivityChanged;

		public override void OnReceive(Context context, Intent intent)
		{
			OnConnectivityChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
