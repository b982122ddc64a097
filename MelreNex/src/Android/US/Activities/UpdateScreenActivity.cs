/*
 * Uses intent extras to decide whether to show a mandatory-update dialog, an optional-update
 * dialog or nothing. A mandatory flag always wins. Otherwise the optional dialog, given the
 * deadline parsed from an ISO 8601 string, appears only once the current UTC time from the time
 * manager reaches the stored reminder date. When that date has not yet come, the activity finishes
 * at once. A broadcast receiver registered in OnCreate for ActionKillSelf lets other code close
 * this screen, and OnDestroy unregisters it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MelreNex.Android.US.Dialogs;
using MelreNex.Android.US.Util;
using MelreNex.US.Logging;
using MelreNex.US.Time;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Activities
{
	[Activity(Label = "Update Available", Theme = "@style/Theme.GarroTo.Transparent.Dialog", NoHistory = true, LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask)]
	public class UpdateScreenActivity : AbstractNoContentActivity
    {
		public const string ActionKillSelf = "com.garroto.driver.kill_update_screen";
		private KillSelfReceiver _killSelfReceiver;

		/// <summary>
		/// Holds the activity so that a received kill broadcast can call Finish on it.
		/// </summary>
		class KillSelfReceiver : BroadcastReceiver
		{
			private readonly UpdateScreenActivity _activity;
			public KillSelfReceiver(UpdateScreenActivity activity)
			{
				_activity = activity;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				_activity.Finish();
			}
		}

		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
			var filter = new IntentFilter();
			filter.AddAction(ActionKillSelf);
			_killSelfReceiver = new KillSelfReceiver(this);
			// Registration comes before any early Finish below, so OnDestroy always has a receiver
			// to unregister.
			RegisterReceiver(_killSelfReceiver, filter);
			var logger = Mvx.Resolve<ILogger>();
            logger.LogMessage("Starting GARROTO Driver Update Available Screen - OnCreate.", LogLevel.Debug, "GARROTODriver.UpdateScreen");
            RequestWindowFeature(WindowFeatures.NoTitle);

            var isMandatory = Intent.GetBooleanExtra("GARROTODriver.AppUpdateMandatory", false);
            var deadLineString = Intent.GetStringExtra("GARROTODriver.AppUpdateDeadline");
            // Stays null when the deadline extra is missing or empty; that null is what the
            // optional dialog receives.
            DateTime? deadLine = null;
            if (!string.IsNullOrEmpty(deadLineString))
            {
                deadLine = DateUtil.FromIso8601Format(deadLineString);
            }
            
            logger.LogMessage("Is Mandatory: " + isMandatory, LogLevel.Debug, "GARROTODriver.UpdateScreen");
            global::Android.Support.V7.App.AppCompatDialogFragment dialogFragment = null;
            if (isMandatory)
            {
                dialogFragment = new UpdateMandatoryAlertDialogFragment();
            }
            else if (Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc >= AppUtils.GetUpdateReminderDate(ApplicationContext))
            {
                dialogFragment = new UpdateAvailableDialogFragment(deadLine);
            }
            else
            {
                // In this branch dialogFragment stays null, so the Show call below is skipped by
                // the null-conditional.
                Finish();
            }
            dialogFragment?.Show(SupportFragmentManager, "updateAlertDialog");
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();
			// Unregistered in OnDestroy to match registration in OnCreate, so a stopped and
			// restarted instance still receives the broadcast.
			if(_killSelfReceiver != null)
			{
				UnregisterReceiver(_killSelfReceiver);
				_killSelfReceiver = null;
			}
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            Finish();
        }
    }
}
