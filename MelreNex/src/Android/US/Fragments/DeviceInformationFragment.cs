/*
 * Fragment showing the connection mode, the active association's friendly name and vehicle
 * registration, and a progress bar while sync services run. It subscribes to three static events
 * in OnAttach and removes them in OnDetach; the handlers refresh the views built in OnCreateView
 * and do nothing when no view exists. It derives from MvxFragment, not BaseFragment, so its
 * lifecycle calls are not reported to insights tracking.
 */
using System;
using Android.Views;
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content.PM;
using Android.Content;
using MelreNex.US.Association;
using MvvmCross.Platform;
using MelreNex.Core.US.Managers;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Android.US.BroadcastReceivers;
using MelreNex.Android.US.Services;
using MvvmCross.Droid.Support.V7.Fragging.Fragments;

namespace MelreNex.Android.US.Fragments
{
	public class DeviceInformationFragment : MvxFragment
	{
		private IAssociationManager _assocMan;

		private IAppSettingsManager _appSettingsManager;

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// The events are static, so they hold this fragment until the matching removal in
			// OnDetach; the managers are resolved here because OnCreateView, which runs after
			// attach, reads them.
			ConnectivityBroadcastReceiver.OnConnectivityChanged += OnDeviceConnectivityChanged;
			SettingsManager.OnSettingsChanged += OnSettingsChanged;
			BaseApplicationSyncService.OnRunningServiceCountChanged += UpdateSyncServiceStatus;
			_assocMan = Mvx.Resolve<IAssociationManager>();
			_appSettingsManager = Mvx.Resolve<IAppSettingsManager>();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_device_information, container, false);
			var association = _assocMan.GetActiveAssociation();

			var connectionStatus = view.FindViewById<TextView>(Resource.Id.ConnectionStatusTextView);
			var connectionImage = view.FindViewById<ImageView>(Resource.Id.ConnectionStatusImageView);

			// Offline mode takes precedence: DEMO is shown whatever the real connectivity, and
			// only otherwise does DeviceManager.IsOnline pick ONLINE or OFFLINE.
			if (_appSettingsManager.IsInOfflineMode)
			{
				connectionImage.SetBackgroundResource(Resource.Drawable.mode_demo);
				connectionStatus.Text = "DEMO";
			}
			else
			{
				if (DeviceManager.IsOnline)
				{
					connectionImage.SetBackgroundResource(Resource.Drawable.mode_online);
					connectionStatus.Text = "ONLINE";
				}
				else
				{
					connectionImage.SetBackgroundResource(Resource.Drawable.mode_offline);
					connectionStatus.Text = "OFFLINE";
				}
			}

			var deviceName = view.FindViewById<TextView>(Resource.Id.DeviceNameTextView);
			// The name keeps its layout value when there is no active association or the layout
			// lacks the view.
			if (deviceName != null && association != null)
			{
				deviceName.Text = _assocMan.GetActiveAssociation().FriendlyName;
			}

			// Any running sync service, e.g. a count of 1, shows the spinner; a count of zero
			// hides it and frees its layout space.
			if (Main.GetRunningServicesCount(Activity) > 0)
			{
				view.FindViewById<ProgressBar>(Resource.Id.progressBar1).Visibility = ViewStates.Visible;
			}
			else
			{
				view.FindViewById<ProgressBar>(Resource.Id.progressBar1).Visibility = ViewStates.Gone;
			}

			return view;
		}

		/// <summary>
		/// The vehicle may have changed on another screen while the panel was out of sight.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();
			var association = _assocMan.GetActiveAssociation();

			if (association != null)
			{
				View.FindViewById<TextView>(Resource.Id.VehicleRegistrationTextView).Text = association.VehicleRegistration;
			}
		}

		public override void OnDetach()
		{
			// Removing the handlers stops the static events from calling into a detached fragment
			// or keeping it alive.
			base.OnDetach();

			ConnectivityBroadcastReceiver.OnConnectivityChanged -= OnDeviceConnectivityChanged;
			SettingsManager.OnSettingsChanged -= OnSettingsChanged;
			BaseApplicationSyncService.OnRunningServiceCountChanged -= UpdateSyncServiceStatus;
		}

		#region Event Handlers

		public void OnDeviceConnectivityChanged(object sender, EventArgs e)
		{
			if (View == null)
			{
				return;
			}

			var connectionStatus = View.FindViewById<TextView>(Resource.Id.ConnectionStatusTextView);
			var connectionImage = View.FindViewById<ImageView>(Resource.Id.ConnectionStatusImageView);

			// In offline mode the DEMO indicator set in OnCreateView is kept, so connectivity
			// changes leave it untouched.
			if (!_appSettingsManager.IsInOfflineMode)
			{
				if (DeviceManager.IsOnline)
				{
					connectionImage.SetBackgroundResource(Resource.Drawable.mode_online);
					connectionStatus.Text = "ONLINE";
				}
				else
				{
					connectionImage.SetBackgroundResource(Resource.Drawable.mode_offline);
					connectionStatus.Text = "OFFLINE";
				}
			}
		}

		public void OnSettingsChanged(object sender, EventArgs e)
		{
			if (View != null)
			{
				var deviceName = View.FindViewById<TextView>(Resource.Id.DeviceNameTextView);
				if (Activity != null && deviceName != null)
				{
					// The text change is posted to the UI thread, and the association is read when
					// the posted action runs, so the name reflects the state at that moment.
					Activity.RunOnUiThread(() =>
					{
						var association = _assocMan.GetActiveAssociation();
						if (association != null)
						{
							deviceName.Text = association.FriendlyName;
						}
					});
				}
			}
		}

		public void UpdateSyncServiceStatus(object sender, EventArgs e)
		{
			if (View != null)
			{
				var status = View.FindViewById<ProgressBar>(Resource.Id.progressBar1);
				if (Activity != null && status != null)
				{
					// The count is taken on the thread that raised the event, before posting; only
					// the visibility change runs on the UI thread.
					var count = Main.GetRunningServicesCount(Activity);
					Activity.RunOnUiThread(() =>
					{
						if (count > 0)
						{
							status.Visibility = ViewStates.Visible;
						}
						else
						{
							status.Visibility = ViewStates.Gone;
						}
					});
				}
			}
		}
		#endregion
	}
}
