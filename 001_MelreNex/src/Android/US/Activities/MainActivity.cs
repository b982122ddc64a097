using Android.App;
using Android.Content;
using MvvmCross.Core.ViewModels;
using MelreNex.Android.US.ViewControllers;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// The main screen: hosts the landing page and the screens opened from it, and asks for a
	/// driver's login before a screen that needs one.
	/// </summary>
	[Activity(Label = "MelreNex")]
	public class MainActivity : BaseActivity, IFragmentHost
	{
		/// <summary>
		/// The screen to open once a driver has logged in.
		/// </summary>
		public enum ScreenRequest
		{
			None,
			Logbook,
			Inspection
		}

		public ScreenRequest ScreenRequested { get; set; }

		protected override int LayoutResource { get { return Resource.Layout.LandingScreen; } }

		public void LoginDriver()
		{
			StartActivity(new Intent(this, typeof(LoginScreenActivity)));
		}

		public bool ShowFragmentViewModel(MvxViewModelRequest request)
		{
			return false;
		}

		public void CloseFragmentViewModel()
		{
		}
	}
}
