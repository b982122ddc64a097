/*
 * Starts a driver login in one of two ways. When the intent carries a driver id for automatic
 * login, it logs in silently; otherwise it shows LoginFragment in the layout's container.
 */
using Android.App;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using MelreNex.US.Logging;
using ActionBar = Android.Support.V7.App.ActionBar;
using MelreNex.Android.US.Fragments;
using Android.Content;
using Android.Views;

namespace MelreNex.Android.US.Activities
{
    [Activity(Label = "  Driver Login", Icon = "@drawable/ic_launcher_garroto", Theme = "@style/eroadstandardscreen", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LoginScreenActivity : BaseActivity
    {
        public const string IntentParamAutologinDriverId = "auto_login_driver_id";


		protected override int LayoutResource { get { return Resource.Layout.LoginFragment; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// The auto-login path runs LoginFragment.LoginTask directly and never adds the
			// fragment. long.MinValue is only the fallback if the extra cannot be read as a long.
			if (Intent.HasExtra(IntentParamAutologinDriverId))
			{
				new LoginFragment.LoginTask(this, Intent.GetLongExtra(IntentParamAutologinDriverId, long.MinValue)).Execute();
			}
			else
			{
				Logger.LogMessage("Starting Login Screen Activity - OnCreate.", LogLevel.Information, "GARROTODriver.LoginActivity");
                // Touches outside the window do not close it.
                SetFinishOnTouchOutside(false);
                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.login_fragment_container, new LoginFragment()).Commit();
			}
		}
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case global::Android.Resource.Id.Home:
					Logger.LogMessage("OnMenu Called - starting Landing Screen activity", LogLevel.Information, "GARROTODriver.MessageThreadScreen");
					var landingScreenIntent = new Intent(this, typeof(MainActivity));
                    // ClearTop removes any activities above MainActivity in the task, so Home
                    // returns to it instead of stacking another screen.
                    landingScreenIntent.AddFlags(ActivityFlags.ClearTop);
					StartActivity(landingScreenIntent);
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
    }
}
