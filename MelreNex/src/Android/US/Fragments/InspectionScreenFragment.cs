/*
 * A screen for vehicle inspections: the driver picks a registration, gets an auto-filled odometer,
 * enters a trailer and a location, then starts a new checklist or reopens the last one, while a
 * summary of the last inspection is shown below. OnCreate resolves the services and subscribes to
 * driver changes. OnCreateView inflates the layout, wires the handlers, starts loading the last
 * inspection and adds the location child fragment. OnAttach starts the background location
 * service, OnDetach stops it, and OnDestroy drops both message subscriptions. The last inspection
 * is held in _inspection, which the display methods and UpdateDriverDetails all read, and a
 * non-cancelled return from the checklist reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Text;
using Android.Views.Animations;
using Android.Widget;
using MelreNex.Android.US.Activities;
using MelreNex.Android.US.Controls;
using MelreNex.Android.US.DependencyInjection;
using MelreNex.Android.US.Location;
using MelreNex.Android.US.Listeners;
using MelreNex.Android.US.Filters;
using MelreNex.Android.US.ViewControllers;
using MvvmCross.Platform;

using MvvmCross.Binding.BindingContext;
using MelreNex.Core.US.Rules;

using MvvmCross.Binding.Droid.BindingContext;
using MelreNex.Core.US.ViewModels;
using System.Threading.Tasks;
using MelreNex.Android.US.Messages;
using MelreNex.US.Logging;
using MelreNex.US.Messages;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Enums;
using MelreNex.US.Vehicle;
using Android.Views.InputMethods;
using Java.Lang;
using MvvmCross.Plugins.Messenger;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.US.Time;

using MelreNex.US.Driver;
using MelreNex.US.Location;
using Newtonsoft.Json.Serialization;
using MelreNex.US.Insights;

namespace MelreNex.Android.US.Fragments
{
	using FragmentTransaction = global::Android.Support.V4.App.FragmentTransaction;
	using Fragment = global::Android.Support.V4.App.Fragment;

	using Context = global::Android.Content.Context;
	using Intent = global::Android.Content.Intent;
	using BroadcastReceiver = global::Android.Content.BroadcastReceiver;
	using IntentFilter = global::Android.Content.IntentFilter;

	using Bundle = global::Android.OS.Bundle;

	using Color = global::Android.Graphics.Color;
	using Paint = global::Android.Graphics.Paint;

	using View = global::Android.Views.View;
	using ViewGroup = global::Android.Views.ViewGroup;
	using LayoutInflater = global::Android.Views.LayoutInflater;
	using IMenu = global::Android.Views.IMenu;
	using IMenuItem = global::Android.Views.IMenuItem;
	using MenuInflater = global::Android.Views.MenuInflater;

	/// <summary>
	/// Of the ILocationRetrievedCallback members, only IsGpsEnabled does any work;
	/// GpsTimeCheckResult and AfterGpsRequest are empty.
	/// </summary>
	public class InspectionScreenFragment : BaseFragment<InspectionViewModel>, ILocationRetrievedCallback
	{
		private AutoCompleteTextView _vehicleAutoComplete;
		/// <summary>
		/// Tag under which the location child fragment is registered with ChildFragmentManager.
		/// </summary>
		private const string KeyLocationInputFragment = "LocationInputFragmentKey";

		private View _odoAutoPopulateImageView;
		private EditText _trailerText;
		private EditText _vehicleOdoText;
		/// <summary>
		/// Created in OnCreateView, after the button handlers are wired but before the view is
		/// returned, so its Text and EditText are set by the time either button can be clicked.
		/// </summary>
		private LogbookLocationInputFragment _locationInputFragment;

		private LinearLayout _lastInspectionLayout;
		private TextView _passedTextView;
		private TextView _failedTextView;
		private TextView _naTextView;
		private TextView _vehicleText;
		private TextView _categoryText;
		private TextView _dateText;
        private TextView _driverText;
        private Button _overallStatusButton;
		private Button _newInspectionButton;
		private Button _viewDetailsButton;

        private IInsightsUtils _insightsUtils;
        private ILogger _logger;
        private IVehicleManager _vehicleManager;
        /// <summary>
        /// Last inspection, assigned on a worker thread by LoadLastInspectionDetails; it stays null
        /// until that finishes or when there is none, and UpdateDriverDetails checks it.
        /// </summary>
        private InspectionDetails _inspection;
		private ITimeManager _timeManager;
        private IDriverManager _driverManager;

        /// <summary>
        /// The view inflated by this instance of the fragment.
        /// </summary>
        private View _rootView;

        /// <summary>
        /// Set in OnCreate and released in OnDestroy.
        /// </summary>
        MvxSubscriptionToken _currentDriverUpdatedMessageToken;

		/// <summary>
		/// Set in OnAttach but released in OnDestroy, not in OnDetach.
		/// </summary>
		MvxSubscriptionToken _backgroundLocationServerRestartMessageToken;
		IMvxMessenger _mvxMessenger;

        /// <summary>
        /// Caches the child views of _rootView, so it must run after the layout is inflated in
        /// OnCreateView.
        /// </summary>
        private void SetupViews()
		{
			_lastInspectionLayout = _rootView.FindViewById<LinearLayout>(Resource.Id.inspection_content);
			_vehicleAutoComplete = _rootView.FindViewById<AutoCompleteTextView>(Resource.Id.inspection_vehicle_rego_autocomplete);
			_trailerText = _rootView.FindViewById<EditText>(Resource.Id.inspection_trailer_text);


			_odoAutoPopulateImageView = _rootView.FindViewById(Resource.Id.inspection_vehicle_odo_autopopulate_image);
			_vehicleOdoText = _rootView.FindViewById<EditText>(Resource.Id.inspection_vehicle_odo_text);
			_vehicleOdoText.SetFilters(
				   new IInputFilter[] { new DecimalDigitsInputFilter(10000000) }
			   );
			_passedTextView = _rootView.FindViewById<TextView>(Resource.Id.passed_text);
			_failedTextView = _rootView.FindViewById<TextView>(Resource.Id.failed_text);
			_naTextView = _rootView.FindViewById<TextView>(Resource.Id.na_text);

			_overallStatusButton = _rootView.FindViewById<Button>(Resource.Id.overall_status);
			_vehicleText = _rootView.FindViewById<TextView>(Resource.Id.vehicle_text);
			_categoryText = _rootView.FindViewById<TextView>(Resource.Id.category_text);
			_dateText = _rootView.FindViewById<TextView>(Resource.Id.date);
            _driverText = _rootView.FindViewById<TextView>(Resource.Id.driver_text);

            _newInspectionButton = _rootView.FindViewById<Button>(Resource.Id.new_inspection);
			_viewDetailsButton = _rootView.FindViewById<Button>(Resource.Id.view_details);
		}

        public override void OnCreate (Bundle savedInstanceState)
        {
			base.OnCreate (savedInstanceState);

            _timeManager = Mvx.Resolve<ITimeManager>();
            _driverManager = Mvx.Resolve<IDriverManager>();
            _mvxMessenger = Mvx.Resolve<IMvxMessenger>();
            _insightsUtils = Mvx.Resolve<IInsightsUtils>();

			_logger = Mvx.Resolve<ILogger> ();
			_vehicleManager = Mvx.Resolve<IVehicleManager> ();

            // The subscription delivers on the main thread, so UpdateDriverDetails can set view
            // text, which Android allows only from the UI thread.
            _currentDriverUpdatedMessageToken = _mvxMessenger.SubscribeOnMainThread<CurrentDriverUpdatedMessage>(m => UpdateDriverDetails());

        }

        public override void OnResume ()
        {
			base.OnResume ();

			_logger.LogMessage ("Resuming Inspection Main Screen - OnResume.", LogLevel.Information, "GARROTODriver.InspectionScreenFragment");
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			inflater.Inflate(Resource.Menu.inspection, menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId != Resource.Id.nav_change_vehicle)
				return base.OnOptionsItemSelected(item);

			// OnActivityResult does not look at the request code, so a non-cancelled result from
			// this screen also reloads the inspection summary.
			StartActivityForResult(new Intent(Activity, typeof(ChangeVehicleScreenActivity)), Convert.ToInt16(RequestCode.ChangeVehicle));
			return true;
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            // Setting the theme before inflation lets the inflated layout pick up its attributes.
            Activity.SetTheme(Resource.Style.AppTheme);
			base.OnCreateView (inflater, container, savedInstanceState);

            HasOptionsMenu = true;
			IList<string> regoList = _vehicleManager.GetRegoForAllVehicles ();

            _rootView = inflater.Inflate(Resource.Layout.inspection_screen_fragment, container, false);

            SetupViews();
            // This local is captured by the ItemClick closure, which overwrites it with the depot
            // id of the picked vehicle.
            long? vehicleId = _vehicleManager.CurrentVehicle?.DepotId;
            // The override callback does nothing; it only meets the AutoPopulateDistanceReading
            // constructor.
            var distanceReadingOverride = new OnDistanceReadingOverride((oldValue, newValue) => {});
            _vehicleAutoComplete.SetOnEditorActionListener(new HideKeyboardOnDoneActionListener(Activity, _vehicleAutoComplete));

            // Every change to the registration text clears the odometer, including the
            // programmatic assignment below, so a stale reading never stays next to a different
            // vehicle.
            _vehicleAutoComplete.TextChanged += delegate
            {
                _vehicleOdoText.Text = string.Empty;
            };

            // When a suggestion is picked, the keyboard is hidden and the vehicle is looked up by
            // the selected text. If there is no match or the result is not a VehicleModel, nothing
            // else happens; otherwise the odometer is auto-filled, with the sixth argument true,
            // whereas the start-up call passes false.
            _vehicleAutoComplete.ItemClick += delegate
                {
                    InputMethodManager inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                    inputManager.HideSoftInputFromWindow(_vehicleAutoComplete.WindowToken, HideSoftInputFlags.None);
                    var selectedVehicle = _vehicleManager.GetVehicleByRegistration(_vehicleAutoComplete.Text) as VehicleModel;
                    if (null == selectedVehicle) return;
                    vehicleId = selectedVehicle.DepotId;
                    new AutoPopulateDistanceReading(Activity,
                                                    vehicleId,
                                                    _vehicleOdoText,
                                                    _odoAutoPopulateImageView,
                                                    distanceReadingOverride,
                                                    false,
                                                    true,
                                                    null).Execute();
                };


			_vehicleAutoComplete.Adapter =  new ArrayAdapter<string>(Activity, Resource.Layout.autocomplete_list_item, regoList);
            // Assigning Text fires the TextChanged handler above and clears the odometer, which is
            // why the start-up auto-fill must come after this line.
            _vehicleAutoComplete.Text = _vehicleManager.CurrentVehicle != null ? _vehicleManager.CurrentVehicle.Registration : "";

            // The start-up auto-fill runs only when the current vehicle has a depot id.
            if (vehicleId.HasValue) {
                new AutoPopulateDistanceReading(Activity,
                                                vehicleId,
                                                _vehicleOdoText,
                                                _odoAutoPopulateImageView,
                                                distanceReadingOverride,
                                                false,
                                                false,
                                                null).Execute();
            }

            _newInspectionButton.Click += delegate {
				ValidateAndStartInspectionForm();
			};

            // Sends the same extras as a new inspection, but with new_inspection false, without
            // validation and without clearing InspectionChecklistView.ExistingInspectionViewModel.
            _viewDetailsButton.Click += delegate 
            {
				var intent = new Intent(Activity, typeof(InspectionChecklistView));
				intent.PutExtra("registration", _vehicleAutoComplete.Text);
				intent.PutExtra("trailer", _trailerText.Text);
				intent.PutExtra("odo", _vehicleOdoText.Text);
				intent.PutExtra("location", _locationInputFragment.Text);
				intent.PutExtra("new_inspection", false);

				StartActivityForResult(intent, Convert.ToInt16(RequestCode.VehicleInspectionForm));
			};

            // The call is async void, so it returns at its first await; the summary views are
            // filled later, on the UI thread.
            LoadLastInspectionDetails();

            _locationInputFragment = LogbookLocationInputFragment.NewInstance (GetString(Resource.String.location), true);
            FragmentTransaction transaction =  ChildFragmentManager.BeginTransaction ();
            transaction.Replace (Resource.Id.location_fragment, _locationInputFragment, KeyLocationInputFragment);
            // The child transaction goes on the back stack under no name.
            transaction.AddToBackStack (null);
            transaction.Commit ();
            
            FusedLocationUtils.ShowGmsUpdateDialogIfNeeded(Activity);
			return _rootView;
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);

			// Started here and stopped in OnDetach, so the service runs only while this fragment
			// is attached.
			Activity.StartService(new Intent(Activity, typeof(BackgroundLocationService)));
			// The messenger is resolved directly because OnAttach runs before OnCreate, so
			// _mvxMessenger is still unassigned at this point.
			_backgroundLocationServerRestartMessageToken = Mvx.Resolve<IMvxMessenger>()
															  .SubscribeOnMainThread<BackgroundLocationServerRestartMessage>(OnRestartLocationService);
		}

		/// <summary>
		/// Logs the event and starts BackgroundLocationService again through the attached Activity.
		/// </summary>
		void OnRestartLocationService(BackgroundLocationServerRestartMessage msg)
		{
			Mvx.Resolve<ILogger>().LogMessage("Restart Background Location Service", LogLevel.Information, "MelreNex.Android.US.InspectionScreen");

			Activity.StartService(new Intent(Activity, typeof(BackgroundLocationService)));
		}

		public override void OnDetach()
		{
			// The service is stopped before base.OnDetach, while Activity is still set.
			Activity.StopService(new Intent(Activity, typeof(BackgroundLocationService)));
			base.OnDetach();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
			_logger.LogMessage("Destroying InspectionScreenFragment - OnDestroy.", LogLevel.Information, "GARROTODriver.LogbookMainScreenFragment");

			// The null checks cover the case where a subscription was never made.
			if (_backgroundLocationServerRestartMessageToken != null)
				_mvxMessenger.Unsubscribe<BackgroundLocationServerRestartMessage>(_backgroundLocationServerRestartMessageToken);

            if (_currentDriverUpdatedMessageToken != null)
                _mvxMessenger.Unsubscribe<CurrentDriverUpdatedMessage>(_currentDriverUpdatedMessageToken);
		}

		public override void OnActivityResult (int requestCode, int resultCode, Intent data)
		{
			// Reload when returning from checklist since it would have been updated..
			if (resultCode == 0) return; // ~RESULT_CANCELLED
			
			// Any result other than cancelled reloads the summary, and the status button and the
			// three counters are then animated to draw attention to the new values.
			LoadLastInspectionDetails ();

			var animation = AnimationUtils.LoadAnimation (Activity, Resource.Animation.popup_show_half_seconds);
			_overallStatusButton.StartAnimation (animation);

			var pulse = AnimationUtils.LoadAnimation (Activity, Resource.Animation.pulse);

			_passedTextView.StartAnimation (pulse);
			_failedTextView.StartAnimation (pulse);
			_naTextView.StartAnimation (pulse);
		}

		/// <summary>
		/// All three checks are worked out before any error is set, so every invalid field is
		/// flagged at once and valid fields get their error cleared with null. The checklist starts
		/// only when all three pass; clearing the static ExistingInspectionViewModel before that
		/// makes the checklist open a new inspection.
		/// </summary>
		private void ValidateAndStartInspectionForm ()
		{
			string errorMessage;
			bool isRegoValid = !string.IsNullOrEmpty (_vehicleAutoComplete.Text);
			// ValidateOdometerValue returns the message that is shown when the odometer fails.
			bool isVehicleOdoValid = ViewHelper.ValidateOdometerValue(Activity, _vehicleOdoText.Text, out errorMessage);
			bool isLocationValid = !string.IsNullOrEmpty(_locationInputFragment.Text);

            string fieldError = isRegoValid ? null : this.GetString(Resource.String.errormissingrego);
			SetTextViewErrorFormatted (_vehicleAutoComplete, fieldError);

			fieldError = isVehicleOdoValid ? null : errorMessage;
			SetTextViewErrorFormatted (_vehicleOdoText, fieldError);

            fieldError = isLocationValid ? null : GetString(Resource.String.LocationEnterHintText);
            SetTextViewErrorFormatted(_locationInputFragment.EditText, fieldError);

			if (!(isRegoValid && isVehicleOdoValid != false && isLocationValid))
                return;

			_vehicleAutoComplete.Error = null;
			InspectionChecklistView.ExistingInspectionViewModel = null;

			Intent intent = new Intent (Activity, typeof (InspectionChecklistView));
			intent.PutExtra ("registration", _vehicleAutoComplete.Text);
			intent.PutExtra ("trailer", _trailerText.Text);
			intent.PutExtra ("odo", _vehicleOdoText.Text);
			intent.PutExtra ("location", _locationInputFragment.Text);
			intent.PutExtra ("new_inspection", true);

			StartActivityForResult (intent, Convert.ToInt16(RequestCode.VehicleInspectionForm));
		}

		private async void LoadLastInspectionDetails()
		{
			// The manager call runs on the thread pool; the code after the await resumes on the UI
			// thread, where it can update the views.
			await Task.Run (() => { _inspection = Mvx.Resolve<MelreNex.Core.US.Managers.Interfaces.ILogbookVehicleInspectionManager>().GetLastInspectionDetails(); });

			// With no previous inspection, the layout's visibility and the summary views are left
			// as they are.
			if (_inspection == null) return;

			_lastInspectionLayout.Visibility = global::Android.Views.ViewStates.Visible;
			LoadInspectionDetails();
			SetStatusButtons ();
			LoadInspectionItems ();
		}

		private void SetStatusButtons ()
		{
			// Only the exact string "PASS" gets the pass style; any other value, null included,
			// shows as fail.
			if (_inspection.OverallResult == "PASS") {
				_overallStatusButton.SetBackgroundResource (Resource.Drawable.fitness_button);
				_overallStatusButton.Text = this.GetString (Resource.String.pass);
			} else {
				_overallStatusButton.SetBackgroundResource (Resource.Drawable.unfit_button);
				_overallStatusButton.Text = this.GetString (Resource.String.fail);
			}
		}

		/// <summary>
		/// Counts the items of the loaded inspection by result. "PASS" and "FAIL" are counted as
		/// such, and every other value, null included, counts as N/A, so results PASS, FAIL, null
		/// and "NA" give 1, 1 and 2.
		/// </summary>
		private void LoadInspectionItems()
		{
			int passedCount = 0;
			int failedCount = 0;
			int naCount = 0;

			var inspectionItems = (List<InspectionItem>)Mvx.Resolve<MelreNex.Core.US.Managers.Interfaces.ILogbookVehicleInspectionManager>().GetAllLocalInspectionItems(_inspection.Id);

			foreach (var inspectionItem in inspectionItems) 
            {
				switch (inspectionItem.InspectionResult) 
                {
					case "PASS":
						passedCount++;
						break;
					case "FAIL":
						failedCount++;
						break;
					default:
						naCount++;
						break;
				}
			}

			_passedTextView.Text = System.String.Format("{0}", passedCount);
			_failedTextView.Text = System.String.Format("{0}", failedCount);
			_naTextView.Text = System.String.Format("{0}", naCount);
		}

        private void LoadInspectionDetails()
        {
			_vehicleText.Text = System.String.Format("Vehicle: {0}", _inspection.RegistrationPlate);
			_categoryText.Text = _inspection.Category;

            // A missing DriverId is looked up as 0; if the lookup gives no DriverModel, the label
            // reads just "Driver:".
            var driver = _driverManager.GetDriverByDepotId(_inspection.DriverId ?? 0) as DriverModel;
            _driverText.Text = (null != driver) ? System.String.Format("Driver: {0} {1}", driver.FirstName, driver.LastName) : "Driver:";

			// A missing timestamp converts the zero DateTime, so the date shows the time manager's
			// zero point rather than being blank.
			System.DateTime t = _timeManager.ToLocalDateTime(_inspection.CreatedTimeStamp ?? default(System.DateTime));

			// Shows the abbreviated month, the two-digit day and the four-digit year, then a slash
			// and the time in Main.TimeFormat.
			_dateText.Text = t.ToString("MMM dd yyyy / " + Main.TimeFormat);
        }

		public void GpsTimeCheckResult(bool isValid, string gpsTime)
		{
		}

		public void AfterGpsRequest(ILocation location)
		{
		}

		public bool IsGpsEnabled()
		{
			global::Android.Locations.LocationManager locationManager = (global::Android.Locations.LocationManager)Activity.GetSystemService(Context.LocationService);
			// Reports whether the "gps" provider is enabled, and false when no location service is
			// returned.
			return null != locationManager && locationManager.IsProviderEnabled("gps");
		}

        /// <summary>
        /// Shows the current driver from the driver manager, not the driver stored on the
        /// inspection, and does nothing until an inspection is loaded.
        /// </summary>
        private void UpdateDriverDetails()
        {
            if (null == _inspection)
                return;

            var driver = _driverManager.CurrentDriver;
            if (null != _driverText)
                _driverText.Text = (null != driver) ? System.String.Format("Driver: {0} {1}", driver.FirstName, driver.LastName) : "Driver:";
        }
    }

}
