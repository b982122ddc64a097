using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Dialogs
{
	/// <summary>
	/// This version may no longer be used: the only way on is the update.
	/// </summary>
	public class UpdateMandatoryAlertDialogFragment : AppCompatDialogFragment
	{
		public UpdateMandatoryAlertDialogFragment()
		{
			Cancelable = false;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			return new AlertDialog.Builder(Activity)
				.SetTitle(Resource.String.UpdateMandatoryDialogTitle)
				.SetMessage(Activity.GetString(Resource.String.UpdateMandatoryDialogMessage))
				.SetPositiveButton(Activity.GetString(Resource.String.UpdateMandatoryDialogUpdateNow), (s, e) => UpdateAvailableDialogFragment.OpenStore(Activity))
				.Create();
		}
	}
}
