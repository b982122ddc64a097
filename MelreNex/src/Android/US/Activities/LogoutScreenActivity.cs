/*
 * Asks the driver to confirm logout and reports the answer to the starting activity as its result:
 * Ok for yes, Canceled for cancel.
 */
using Android.App;
using MelreNex.US.Logging;
using MelreNex.US.Persistance.Managers.Interfaces;

namespace MelreNex.Android.US.Activities
{
	[Activity(Label = "Logout", Theme = "@style/eroadinputdialog")]
	public class LogoutScreenActivity : BaseActivity
	{
		protected override int LayoutResource { get { return Resource.Layout.LogoutScreen; } }

		protected override void OnCreate(global::Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);

			Logger.LogMessage("Starting Logout Screen Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LogoutScreen");
			SetFinishOnTouchOutside(false);

			var titleTextView = FindViewById<global::Android.Widget.TextView>(Resource.Id.logoutText);
			var cancelButton = FindViewById<global::Android.Widget.Button>(Resource.Id.logoutCancelButton);
			cancelButton.Click += (sender, e) => {
				SetResult(global::Android.App.Result.Canceled);
				Finish();
			};

			var logoutButton = FindViewById<global::Android.Widget.Button>(Resource.Id.logoutYesButton);
			logoutButton.Click += (sender, e) => {
				var resultIntent = new global::Android.Content.Intent();
				// The result intent carries no extras, so the caller can only tell Ok from
				// Canceled.
				SetResult(global::Android.App.Result.Ok, resultIntent);
				Finish();
			};

			titleTextView.Text = GetString(Resource.String.str_confirm_logout);

			// Cancel is made visible whatever the layout's default is.
			cancelButton.Visibility = global::Android.Views.ViewStates.Visible;

			// The extra notice is filled in only when the device is offline; when online, the
			// offline text view keeps whatever the layout sets.
			if (!MelreNex.Core.US.Managers.DeviceManager.IsOnline)
			{
				var offlineTextView = FindViewById<global::Android.Widget.TextView>(Resource.Id.logoutOfflineText);
				offlineTextView.Text = "**IMPORTANT: In the future, an Internet connection will be required to log out of your device.";
			}
			
		}


	}
}
