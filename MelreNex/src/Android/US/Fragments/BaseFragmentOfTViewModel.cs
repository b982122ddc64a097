using MvvmCross.Core.ViewModels;

namespace MelreNex.Android.US.Fragments
{
	/// <summary>
	/// A tracked fragment bound to a view model of the given type.
	/// </summary>
	public abstract class BaseFragment<TViewModel> : BaseFragment where TViewModel : class, IMvxViewModel
	{
		public new TViewModel ViewModel
		{
			get { return (TViewModel)base.ViewModel; }
			set { base.ViewModel = value; }
		}
	}
}
