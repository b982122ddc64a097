/*
 * Offers a newer app version. The message includes the deadline as a short date when one was
 * passed in. Update now opens this package's store page and finishes the activity. Remind saves a
 * reminder time one day after the current UTC time from ITimeManager, then finishes. Cancel only
 * finishes. OpenStore is internal so that the mandatory update dialog can reuse it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using MelreNex.Android.US.Util;
using MelreNex.US.Time;
using MvvmCross.Platform;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Uri = Android.Net.Uri;

namespace MelreNex.Android.US.Dialogs
{
	/// <summary>
	/// A newer version is available, to be installed by the deadline when there is one. Remind
	/// asks again a day later.
	/// </summary>
	public class UpdateAvailableDialogFragment : AppCompatDialogFragment
	{
		private readonly DateTime? _deadline;

		public UpdateAvailableDialogFragment(DateTime? deadline)
		{
			_deadline = deadline;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// "d" formats the deadline with the current culture's short date pattern.
			var message = _deadline.HasValue
				? string.Format(Activity.GetString(Resource.String.UpdateAvailableDialogWithDateMessage), _deadline.Value.ToString("d"))
				: Activity.GetString(Resource.String.UpdateAvailableDialogMessage);
			return new AlertDialog.Builder(Activity)
				.SetTitle(Resource.String.UpdateAvailableDialogTitle)
				.SetMessage(message)
				.SetPositiveButton(Activity.GetString(Resource.String.UpdateAvailableDialogButtonUpdateNow), (s, e) => OpenStore(Activity))
				.SetNeutralButton(Activity.GetString(Resource.String.UpdateAvailableDialogButtonRemind), (s, e) =>
				{
					// The reminder time is the current UTC time plus one day: pressing Remind at
					// 10:00 UTC stores 10:00 UTC the following day.
					AppUtils.SetUpdateReminderDate(Activity.ApplicationContext, Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc.AddDays(1));
					Activity.Finish();
				})
				.SetNegativeButton(Activity.GetString(Resource.String.UpdateAvailableDialogButtonCancel), (s, e) => Activity.Finish())
				.Create();
		}

		/// <summary>
		/// Opens the app's page in the store.
		/// </summary>
		internal static void OpenStore(Activity activity)
		{
			// The market URI with the package name opens this app's store listing, and the
			// activity behind the dialog is then finished.
			activity.StartActivity(new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + activity.PackageName)));
			activity.Finish();
		}
	}
}
