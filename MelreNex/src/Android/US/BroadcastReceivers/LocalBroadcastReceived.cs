/*
 * Callback signature that receives a local broadcast's context and intent.
 */
using Android.Content;

namespace MelreNex.Android.US.BroadcastReceivers
{
	public delegate void LocalBroadcastReceived(Context context, Intent intent);
}
