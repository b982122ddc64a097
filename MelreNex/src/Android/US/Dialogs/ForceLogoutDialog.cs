using Android.App;
using Android.OS;
using Android.Support.V7.App;
using MelreNex.US.Driver;
using MvvmCross.Platform;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Dialogs
{
	/// <summary>
	/// Tells the driver that the session was closed because the driver logged in on another
	/// device; Ok logs the driver out here and closes the screen behind it.
	/// </summary>
	public class ForceLogoutDialog : AppCompatDialogFragment
	{
		private readonly DriverLoginResponse _driverLoginResponse;

		public ForceLogoutDialog(DriverLoginResponse driverLoginResponse)
		{
			_driverLoginResponse = driverLoginResponse;
			Cancelable = false;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var activity = Activity;
			return new AlertDialog.Builder(activity)
				.SetTitle(Resource.String.ForceLogoutShortText)
				.SetMessage(Activity.GetString(Resource.String.ForceLogoutText))
				.SetPositiveButton(Activity.GetString(Resource.String.Ok), async (s, e) =>
				{
					await Mvx.Resolve<IDriverManager>().LogoutAsync(false);
					activity.Finish();
				})
				.Create();
		}
	}
}
