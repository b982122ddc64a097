using Android.App;
using MelreNex.US.TermsAndConditions;

namespace MelreNex.Android.US.Activities.DeviceAssociation
{
	/// <summary>
	/// The terms that a fleet's driver agrees to before the device is paired.
	/// </summary>
	[Activity(Label = "Terms and Conditions")]
	public class AssociateDeviceTermsAndConditionsView : AbstractMvxActivity<AssociateDeviceTermsAndConditionsViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.TermsAndConditionsFullScreen; } }
	}
}
