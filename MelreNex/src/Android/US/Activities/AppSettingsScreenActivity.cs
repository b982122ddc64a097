using Android.App;
using Android.OS;
using MelreNex.Android.US.Fragments;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// The app's preferences, opened from the main screen's menu.
	/// </summary>
	[Activity(Label = "Settings")]
	public class AppSettingsScreenActivity : AbstractActivity
	{
		protected override int LayoutResource { get { return Resource.Layout.AppSettingsScreen; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			FragmentManager.BeginTransaction().Replace(Resource.Id.AppSettingsContainer, new AppSettings()).Commit();
		}
	}
}
