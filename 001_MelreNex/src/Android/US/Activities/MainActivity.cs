using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MelreNex.Android.US.Fragments;
using MelreNex.Android.US.ViewControllers;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.Association;
using MelreNex.US.DemoDriver;
using MelreNex.US.Driver;
using MelreNex.US.Help;
using MelreNex.US.TermsAndConditions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using Fragment = Android.Support.V4.App.Fragment;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// The main screen: shows the landing page, and in its place the screens opened from it or
	/// from its menu. A screen that needs a driver is asked for again once one has logged in.
	/// </summary>
	[Activity(Label = "MelreNex")]
	public class MainActivity : AbstractMvxActivity<LandingPageViewModel>, IFragmentHost
	{
		private const int LoginRequestCode = 1;

		/// <summary>
		/// The screen to open once a driver has logged in.
		/// </summary>
		public enum ScreenRequest
		{
			None,
			Logbook,
			Inspection
		}

		/// <summary>
		/// The view models that this screen shows as fragments, and their fragments.
		/// </summary>
		private static readonly Dictionary<Type, Type> FragmentViews = new Dictionary<Type, Type>
		{
			{ typeof(InspectionViewModel), typeof(InspectionScreenFragment) },
			{ typeof(TermsAndConditionsViewModel), typeof(TermsAndConditionsView) },
			{ typeof(HelpViewModel), typeof(LogbookHelpView) },
		};

		public ScreenRequest ScreenRequested { get; set; }

		protected override int LayoutResource { get { return Resource.Layout.LandingScreen; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var presenter = Mvx.Resolve<IEROADAndroidPresenter>();
			foreach (var viewModelType in FragmentViews.Keys)
			{
				presenter.Register(viewModelType, this);
			}

			SupportFragmentManager.BeginTransaction()
				.Replace(Resource.Id.MainContent, new LandingPageFragment { ViewModel = ViewModel })
				.Commit();
		}

		/// <summary>
		/// The navigation menu; its demo driver's items show only in the demo, and the messages
		/// with the depot only for a device whose fleet has messaging.
		/// </summary>
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.navigation_menu, menu);
			menu.SetGroupVisible(Resource.Id.group_demo_driver, Mvx.Resolve<IDemoDriverManager>().IsDemoDriver);
			if (Mvx.Resolve<IAssociationManager>().GetActiveAssociation()?.IsMessagingEnabled == true)
			{
				MenuInflater.Inflate(Resource.Menu.MessagingActionBar, menu);
			}
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.nav_request_information:
					Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(RequestMoreInformationViewModel), null, null, null));
					return true;
				case Resource.Id.nav_terms_and_conditions:
					Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(TermsAndConditionsViewModel), null, null, null));
					return true;
				case Resource.Id.nav_messaging:
					SupportFragmentManager.BeginTransaction().Replace(Resource.Id.MainContent, new MessagingMainScreenFragment()).AddToBackStack(null).Commit();
					return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Asks for a driver's login; the requested screen opens once it succeeds.
		/// </summary>
		public void LoginDriver()
		{
			StartActivityForResult(new Intent(this, typeof(LoginScreenActivity)), LoginRequestCode);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (requestCode != LoginRequestCode || Mvx.Resolve<IDriverManager>().CurrentDriver == null)
			{
				return;
			}

			var screenRequested = ScreenRequested;
			ScreenRequested = ScreenRequest.None;
			if (screenRequested == ScreenRequest.Logbook)
			{
				ViewModel.ShowLogbookCommand.Execute(null);
			}
			else if (screenRequested == ScreenRequest.Inspection)
			{
				ViewModel.ShowVehicleInspectionCommand.Execute(null);
			}
		}

		public bool ShowFragmentViewModel(MvxViewModelRequest request)
		{
			Type fragmentType;
			if (!FragmentViews.TryGetValue(request.ViewModelType, out fragmentType))
			{
				return false;
			}

			var fragment = (BaseFragment)Activator.CreateInstance(fragmentType);
			fragment.ViewModel = Mvx.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
			SupportFragmentManager.BeginTransaction()
				.Replace(Resource.Id.MainContent, fragment)
				.AddToBackStack(null)
				.Commit();
			return true;
		}

		public void CloseFragmentViewModel()
		{
			SupportFragmentManager.PopBackStackImmediate();
		}

		public override void OnBackPressed()
		{
			if (!SupportFragmentManager.PopBackStackImmediate())
			{
				base.OnBackPressed();
			}
		}
	}
}
