using System;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Dialogs
{
	/// <summary>
	/// Tells the driver that the pairing is locked after too many refused codes, and for how many
	/// minutes (its arguments' LockedOutRemainingMinsTextTag), counted up.
	/// </summary>
	public class LockedAppDialog : AppCompatDialogFragment
	{
		public static LockedAppDialog NewInstance(TimeSpan remaining)
		{
			var arguments = new Bundle();
			arguments.PutInt(AndroidConstants.LockedOutRemainingMinsTextTag, (int)Math.Ceiling(remaining.TotalMinutes));
			return new LockedAppDialog { Arguments = arguments };
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			return new AlertDialog.Builder(Activity)
				.SetTitle(Resource.String.AppLockdownTitle)
				.SetMessage(string.Format(Activity.GetString(Resource.String.AppLockdownText), Arguments.GetInt(AndroidConstants.LockedOutRemainingMinsTextTag)))
				.SetPositiveButton(Activity.GetString(Resource.String.Ok), null)
				.Create();
		}
	}
}
