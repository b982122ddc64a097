using Android.App;
using Android.OS;
using Android.Views;

namespace MelreNex.Android.US.Fragments
{
	/// <summary>
	/// The driver login form.
	/// </summary>
	public class LoginFragment : BaseFragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			return inflater.Inflate(Resource.Layout.LoginFragment, container, false);
		}

		/// <summary>
		/// Opens the driver's session and makes the driver the current one.
		/// </summary>
		public class LoginTask : AsyncTask
		{
			private readonly Activity _activity;
			private readonly long _driverId;

			public LoginTask(Activity activity, long driverId)
			{
				_activity = activity;
				_driverId = driverId;
			}

			protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
			{
				return null;
			}
		}
	}
}
