using System;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Dialogs
{
	/// <summary>
	/// Tells the driver that the pairing is locked after too many refused codes, and for how many
	/// minutes, counted up.
	/// </summary>
	public class LockedAppDialog : AppCompatDialogFragment
	{
		private readonly TimeSpan _remaining;

		public LockedAppDialog(TimeSpan remaining)
		{
			_remaining = remaining;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			return new AlertDialog.Builder(Activity)
				.SetTitle(Resource.String.AppLockdownTitle)
				.SetMessage(string.Format(Activity.GetString(Resource.String.AppLockdownText), Math.Ceiling(_remaining.TotalMinutes)))
				.SetPositiveButton(Activity.GetString(Resource.String.Ok), null)
				.Create();
		}
	}
}
