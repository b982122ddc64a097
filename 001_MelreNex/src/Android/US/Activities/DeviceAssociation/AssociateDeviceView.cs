using Android.App;
using Android.OS;
using Android.Widget;
using MelreNex.US.DeviceAssociation;
using MelreNex.US.Http;

namespace MelreNex.Android.US.Activities.DeviceAssociation
{
	/// <summary>
	/// Pairs the device with a fleet: the fleet's authorization code, then its terms. A paired
	/// device shows its organisation and passphrase; a refused code shows why on the code field.
	/// </summary>
	[Activity(Label = "Pair Device")]
	public class AssociateDeviceView : AbstractMvxActivity<AssociateDeviceViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.AssociateDeviceScreen; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			ViewModel.AssociationFailed += HandleAssociationFailed;
		}

		private void HandleAssociationFailed(object sender, WebServiceResultStatus status)
		{
			RunOnUiThread(() => FindViewById<EditText>(Resource.Id.AuthTokenEditText).Error = string.Format(GetString(Resource.String.AuthenticationFailedText), status));
		}
	}
}
