using Android.App;
using MelreNex.US.DemoDriver;

namespace MelreNex.Android.US.Activities.DemoDriver
{
	/// <summary>
	/// The demo driver's name and email; Next opens the terms.
	/// </summary>
	[Activity(Label = "Sign Up")]
	public class DemoDriverSignUpView : SignUpViewBase<DemoDriverSignUpViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.DemoDriverSignUp; } }
	}
}
