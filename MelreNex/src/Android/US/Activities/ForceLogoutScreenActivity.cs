/*
 * Shows a force-logout dialog over an invisible, title-less activity, using a serialized driver
 * login response passed in the launching intent. OnCreate restores the JSON from the saved state
 * or the intent and deserializes it into a static field. It then installs a BlankView that hides
 * the window's root view, so only the dialog fragment is seen. In offline mode the current driver
 * is cleared before the dialog is shown. Otherwise the activity finishes without a dialog when
 * there is no response and the launch did not come from the debug reset.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using MelreNex.Android.US.Dialogs;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.US.Logging;
using MvvmCross.Platform;
using Newtonsoft.Json;
using MelreNex.US.Driver;


namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// NoHistory drops the activity from the back stack once the user leaves it.
	/// </summary>
	[Activity (Theme = "@style/Theme.AppCompat.Light.Dialog", NoHistory = true, LaunchMode = LaunchMode.SingleTask)]
	public class ForceLogoutScreenActivity : AbstractActivity
	{
		protected override bool LoadLayoutResource { get { return false; } }

		protected override int LayoutResource { get { return -1; } }

        /// <summary>
        /// Static, so the value is shared by every instance and stays set until the next OnCreate
        /// overwrites it.
        /// </summary>
        private static DriverLoginResponse _driverLoginResponse;

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Copies the raw JSON from the intent rather than the deserialized field, so a
            // recreated activity can restore it in OnCreate.
            outState.PutString("loginResponse", this.Intent.GetStringExtra("loginResponse"));
        }

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);


            // A value in the saved bundle wins; with no bundle, or no saved key, the intent extra
            // is used.
            var savedLoginResponse = (bundle == null || bundle?.GetString("loginResponse") == null) ? this.Intent.GetStringExtra("loginResponse") : bundle.GetString("loginResponse");
            
            // A missing JSON string leaves the response null, which the checks below treat as
            // empty.
            _driverLoginResponse = (Intent != null && savedLoginResponse != null) ? JsonConvert.DeserializeObject<DriverLoginResponse>(savedLoginResponse) : null;

            Logger.LogMessage("Starting GARROTO Driver Force Logout Screen - OnCreate.", LogLevel.Debug, "GARROTODriver.ForceLogoutScreenActivity");


            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(new BlankView(this));

            if (Mvx.Resolve<IAppSettingsManager>().IsInOfflineMode)
            {
                var driverManager = Mvx.Resolve<IDriverManager>();
                driverManager.CurrentDriver = null;
                var settingsManager = new AppSettingsManager();
                await settingsManager.ClearCurrentDriverAsync();

                var offlineLogoutDialog = new ForceLogoutDialog(_driverLoginResponse);
                // CommitAllowingStateLoss avoids an exception if the activity state was saved
                // while the await above was pending.
                SupportFragmentManager.BeginTransaction().Add(offlineLogoutDialog, "forceLogoutProgressDialog").CommitAllowingStateLoss();
                return;
            }
            
            var fromDebugResetButton = Intent.GetBooleanExtra("FromDebugReset", false);
            // A debug reset still shows the dialog even when the response is null.
            if (!fromDebugResetButton && EmptyDriverLoginResponse(_driverLoginResponse))
            {
                Finish();
                return;

            }

            var forceLogoutDialog = new ForceLogoutDialog(_driverLoginResponse);
            var fragmentTransaction = SupportFragmentManager.BeginTransaction();
            fragmentTransaction.Add(forceLogoutDialog, null);
            fragmentTransaction.CommitAllowingStateLoss();
        }

        private bool EmptyDriverLoginResponse(DriverLoginResponse loginResponse)
        {
            if (loginResponse == null)
            {
                return true;
            }
            return false;
        }

        private class BlankView : View
        {
            public BlankView(global::Android.Content.Context context) : base(context)
            {
            }

            protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
            {
                var activity = (AppCompatActivity)Context;

                // Before the decor view exists there is nothing to hide, so this layout pass
                // leaves the window as it is.
                if (activity?.Window.PeekDecorView() == null)
                {
                    return;
                }

                if (activity.Window.DecorView.RootView == null)
                {
                    return;
                }

                activity.Window.DecorView.RootView.Visibility = ViewStates.Invisible;
            }
        }
    }
}
