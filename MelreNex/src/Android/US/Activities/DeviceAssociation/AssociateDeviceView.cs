using Android.App;
using Android.OS;
using Android.Widget;
using MelreNex.Android.US.Dialogs;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.DeviceAssociation;
using MelreNex.US.Http;

namespace MelreNex.Android.US.Activities.DeviceAssociation
{
	/// <summary>
	/// Pairs the device with a fleet: the fleet's authorization code, then its terms. A paired
	/// device goes on to the main screen with nothing to go back to; a refused code shows why on
	/// the code field, and a locked pairing for how many minutes it stays locked.
	/// </summary>
	[Activity(Label = "Pair Device")]
	public class AssociateDeviceView : AbstractMvxActivity<AssociateDeviceViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.AssociateDeviceScreen; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			ViewModel.AssociationFailed += HandleAssociationFailed;
			ViewModel.Associated += (sender, e) => ViewModel.ShowViewModelWithoutBackStack<LandingPageViewModel>();
			ViewModel.AppLocked += (sender, remaining) => LockedAppDialog.NewInstance(remaining).Show(SupportFragmentManager, AndroidConstants.LockedAppAlertDialogTag);
		}

		private void HandleAssociationFailed(object sender, WebServiceResultStatus status)
		{
			RunOnUiThread(() => FindViewById<EditText>(Resource.Id.AuthTokenEditText).Error = string.Format(GetString(Resource.String.AuthenticationFailedText), status));
		}
	}
}
