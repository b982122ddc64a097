using Android.App;
using Android.OS;
using Android.Support.V7.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Dialogs
{
	/// <summary>
	/// Tells the driver that the device's pairing and data were removed; Ok closes the screen
	/// behind it.
	/// </summary>
	public class RemoveAssociationDialog : AppCompatDialogFragment
	{
		public RemoveAssociationDialog()
		{
			Cancelable = false;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			return new AlertDialog.Builder(Activity)
				.SetTitle(Resource.String.RemovingAssociationTitle)
				.SetMessage(Activity.GetString(Resource.String.RemovingAssociationText))
				.SetPositiveButton(Activity.GetString(Resource.String.Ok), (s, e) => Activity?.Finish())
				.Create();
		}
	}
}
