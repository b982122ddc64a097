using Android.App;
using Android.OS;
using MelreNex.Android.US.Controls;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.DemoDriver;

namespace MelreNex.Android.US.Activities.DemoDriver
{
	/// <summary>
	/// The demo's terms: Accept signs the demo driver up, and the app then goes on to the main
	/// screen with nothing to go back to; Cancel goes back to the sign-up options.
	/// </summary>
	[Activity(Label = "Terms and Conditions")]
	public class DemoDriverTermsAndConditionsView : AbstractMvxActivity<DemoDriverTermsAndConditionsViewModel>
	{
		private const string TermsFileName = "demodriver_termsconditions.html";

		protected override int LayoutResource { get { return Resource.Layout.DemoDriverTermsAndConditions; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			FindViewById<BindableWebView>(Resource.Id.DemoDriverTermsAndConditionsWebView).AssestsUrl = TermsFileName;
			ViewModel.TermsAndConditionsAccepted += (sender, e) => ViewModel.ShowViewModelWithoutBackStack<LandingPageViewModel>();
		}
	}
}
