using Android.OS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// Base for screens bound to a view model: the layout is inflated with the view model's
	/// bindings once the view model is loaded.
	/// </summary>
	public abstract class AbstractMvxActivity<TViewModel> : MvxAppCompatActivity<TViewModel> where TViewModel : class, IMvxViewModel
	{
		protected abstract int LayoutResource { get; }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(LayoutResource);
		}
	}
}
