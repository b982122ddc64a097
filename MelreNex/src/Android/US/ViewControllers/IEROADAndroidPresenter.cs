/*
 * A presenter maps view-model types to fragment hosts, and those hosts show or close fragment view
 * models on request.
 */
using System;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;

namespace MelreNex.Android.US.ViewControllers
{
	public interface IEROADAndroidPresenter
	{
		void Register(Type viewModelType, IFragmentHost host);
	}

	public interface IFragmentHost
	{
		bool ShowFragmentViewModel(
			MvxViewModelRequest request);

		void CloseFragmentViewModel();
	}
}
