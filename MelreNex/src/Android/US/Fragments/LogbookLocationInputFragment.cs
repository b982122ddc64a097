/*
 * A fragment holding one text field, whose hint and editability come from NewInstance. While its
 * view exists, it listens for GPS update messages on the main thread and fills the field only
 * while the field is empty. It uses the location text, or coordinates when there is none. Text
 * reads the field and is null before OnCreateView.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MelreNex.Core.US.Managers.Messages;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Fragment = Android.Support.V4.App.Fragment;

namespace MelreNex.Android.US.Fragments
{
	/// <summary>
	/// A labelled location field; an empty field takes the position of the next GPS fix.
	/// </summary>
	public class LogbookLocationInputFragment : Fragment
	{
		private string _label;
		private bool _isEditable;
		private MvxSubscriptionToken _gpsReceivedUpdateMessageToken;

		public static LogbookLocationInputFragment NewInstance(string label, bool isEditable)
		{
			return new LogbookLocationInputFragment { _label = label, _isEditable = isEditable };
		}

		public TextView EditText { get; private set; }

		public string Text { get { return EditText?.Text; } }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			EditText = (TextView)inflater.Inflate(Resource.Layout.LogbookLocationInputFragment, container, false);
			EditText.Hint = _label;
			EditText.Enabled = _isEditable;
			_gpsReceivedUpdateMessageToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<GpsReceivedUpdateMessage>(OnGpsReceived);
			return EditText;
		}

		public override void OnDestroyView()
		{
			// The token is null if the view was never created, hence the conditional call.
			_gpsReceivedUpdateMessageToken?.Dispose();
			base.OnDestroyView();
		}

		private void OnGpsReceived(GpsReceivedUpdateMessage message)
		{
			// Once the field has any text, typed or from an earlier fix, later fixes leave it
			// alone.
			if (message.Location == null || !string.IsNullOrEmpty(EditText.Text))
				return;

			// Coordinates use invariant culture with at most five decimals, so 41.123456 and -87.6
			// become "41.12346, -87.6".
			EditText.Text = string.IsNullOrEmpty(message.Location.LocationText)
				? System.FormattableString.Invariant($"{message.Location.Latitude:0.#####}, {message.Location.Longitude:0.#####}")
				: message.Location.LocationText;
		}
	}
}
