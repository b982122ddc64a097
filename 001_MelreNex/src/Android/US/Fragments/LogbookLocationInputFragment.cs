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
	/// A labelled location field; it shows each fix that the background location service
	/// publishes.
	/// </summary>
	public class LogbookLocationInputFragment : Fragment
	{
		private string _label;
		private MvxSubscriptionToken _gpsReceivedUpdateMessageToken;

		public static LogbookLocationInputFragment NewInstance(string label, bool isEditable)
		{
			return new LogbookLocationInputFragment { _label = label };
		}

		public TextView EditText { get; private set; }

		public string Text { get { return EditText?.Text; } }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			EditText = new EditText(Activity) { Hint = _label };
			_gpsReceivedUpdateMessageToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<GpsReceivedUpdateMessage>(OnGpsReceivedUpdate);
			return EditText;
		}

		private void OnGpsReceivedUpdate(GpsReceivedUpdateMessage message)
		{
			if (message.Location == null)
			{
				EditText.Error = message.Error;
				return;
			}

			EditText.Error = null;
			EditText.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00000}, {1:0.00000}", message.Location.Latitude, message.Location.Longitude);
		}
	}
}
