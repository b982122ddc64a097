using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MelreNex.Android.US.Fragments;
using MelreNex.Android.US.ViewControllers;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Http;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.ViewModels;
using MelreNex.US.Association;
using MelreNex.US.DemoDriver;
using MelreNex.US.Driver;
using MelreNex.US.Help;
using MelreNex.US.TermsAndConditions;
using MelreNex.US.Time;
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
		private const int LogoutRequestCode = 2;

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
				.Replace(Resource.Id.DeviceConnectivityStatusContainer, new DeviceInformationFragment())
				.Replace(Resource.Id.MainContent, new LandingPageFragment { ViewModel = ViewModel })
				.Commit();
			CheckForUpdate();
			// Sends this device's push token to the fleet and fetches the device's settings.
			StartService(new Intent(this, typeof(GCM.RegistrationIntentService)));
		}

		protected override void OnStart()
		{
			base.OnStart();
			CheckDriverSession();
		}

		/// <summary>
		/// Asks the server whether this version may still be used: an old one gets the update
		/// prompt, and a refused pairing is removed.
		/// </summary>
		private async void CheckForUpdate()
		{
			var update = await Task.Run(() => Mvx.Resolve<IWebServiceManager>().CheckForUpdate(GetType().Assembly.GetName().Version.ToString()));
			if (!update.WebServiceResult.Success)
			{
				Mvx.Resolve<IWebServiceResponseHandler>().HandleWebServiceResponse(AndroidConstants.CheckForUpdatesServiceIntent, update.WebServiceResult, false);
			}
			else if (update.Data.Status != UpdateStatus.Supported)
			{
				var intent = new Intent(this, typeof(UpdateScreenActivity));
				intent.PutExtra(AndroidConstants.IsAppUpdateMandatoryExtra, update.Data.Status == UpdateStatus.Unsupported);
				intent.PutExtra(AndroidConstants.AppUpdateDeadlineExtra, update.Data.Deadline?.ToIso8601Format());
				StartActivity(intent);
			}
		}

		/// <summary>
		/// Asks the server whether the driver's session is still on this device; a driver who
		/// has logged in on another device is logged out here.
		/// </summary>
		private async void CheckDriverSession()
		{
			var driverId = Mvx.Resolve<IDriverManager>().CurrentDriver?.DepotId;
			if (driverId == null)
			{
				return;
			}
			var session = await Mvx.Resolve<IWebServiceManager>().CheckIfDriverLoggedInToAnyDeviceAsync(driverId.Value);
			if (!session.WebServiceResult.Success)
			{
				Mvx.Resolve<IWebServiceResponseHandler>().HandleWebServiceResponse(null, session.WebServiceResult, false);
			}
			else if (!string.IsNullOrEmpty(session.Data?.DeviceId) && session.Data.DeviceId != DeviceManager.DeviceID)
			{
				Mvx.Resolve<IWebServiceResponseHandler>().HandleWebServiceForceLogout(session.Data);
			}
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
				case Resource.Id.nav_help:
					return ShowFragmentViewModel(new MvxViewModelRequest(typeof(HelpViewModel), null, null, null));
				case Resource.Id.nav_device_information:
					StartActivity(typeof(DeviceInformationScreenActivity));
					return true;
				case Resource.Id.AppSettings:
					StartActivity(typeof(AppSettingsScreenActivity));
					return true;
				case Resource.Id.nav_logout:
					StartActivityForResult(new Intent(this, typeof(LogoutScreenActivity)), LogoutRequestCode);
					return true;
			}
			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Asks for a driver's login; the requested screen opens once it succeeds.
		/// </summary>
		public void LoginDriver()
		{
			var intent = new Intent(this, typeof(LoginScreenActivity));
			// A demo driver logs in without the form: no server lists the drivers.
			var demoDriver = Mvx.Resolve<IDemoDriverManager>().IsDemoDriver ? Mvx.Resolve<IDemoDriverManager>().DemoDriver : null;
			if (demoDriver?.DepotId != null)
			{
				intent.PutExtra(LoginScreenActivity.IntentParamAutologinDriverId, demoDriver.DepotId.Value);
			}
			StartActivityForResult(intent, LoginRequestCode);
		}

		protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (requestCode == LogoutRequestCode && resultCode == Result.Ok)
			{
				await Mvx.Resolve<IDriverManager>().LogoutAsync(true);
				return;
			}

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
