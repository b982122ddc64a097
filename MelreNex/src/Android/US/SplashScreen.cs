using Android.App;
using MvvmCross.Droid.Views;

namespace MelreNex.Android.US
{
	/// <summary>
	/// The launcher: runs Setup, then the app's start opens the first screen.
	/// </summary>
	[Activity(Label = "MelreNex", MainLauncher = true, NoHistory = true)]
	public class SplashScreen : MvxSplashScreenActivity
	{
	}
}
