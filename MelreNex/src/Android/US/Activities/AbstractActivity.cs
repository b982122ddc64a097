using Android.OS;
using Android.Support.V7.App;
using MelreNex.US.Logging;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// Base for the app's plain screens: sets the screen's layout on create, unless the screen
	/// makes its own content, and gives it the app's logger.
	/// </summary>
	public abstract class AbstractActivity : AppCompatActivity
	{
		private ILogger _logger;

		protected abstract int LayoutResource { get; }

		protected virtual bool LoadLayoutResource { get { return true; } }

		protected ILogger Logger { get { return _logger ?? (_logger = Mvx.Resolve<ILogger>()); } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			if (LoadLayoutResource)
			{
				SetContentView(LayoutResource);
			}
		}
	}
}
