using Android.App;
using MelreNex.US.DemoDriver;

namespace MelreNex.Android.US.Activities.DemoDriver
{
	/// <summary>
	/// The first screen of a device that is not paired: the region, the demo sign-up and the
	/// pairing with a fleet.
	/// </summary>
	[Activity(Label = "Sign Up")]
	public class DriverSignUpOptionsView : AbstractMvxActivity<DriverSignUpOptionsViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.DriverSignUpOptions; } }
	}
}
