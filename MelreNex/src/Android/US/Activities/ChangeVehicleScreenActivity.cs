/*
 * Shows the current vehicle's rego and odometer, lets the driver pick or type a new rego, odometer
 * and location, and on save checks all three before handing the old vehicle, the new one and a
 * location to ChangeVehicleTask. Odometers are kept in kilometres: they are converted to the
 * user's unit for display and back to kilometres from what the driver types. The location fragment
 * is committed in OnCreate and read by SaveVehicle, so saving depends on OnCreate having run.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using MelreNex.Android.US.Controls;
using MelreNex.Android.US.Fragments;
using MelreNex.Android.US.ViewControllers;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Utils;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.US.Time;
using MelreNex.US.Vehicle;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// Changes the driver's vehicle, before a drive or during the day: the new vehicle's rego, its
	/// odometer (filled from the fleet's server when a known vehicle is picked) and the location.
	/// </summary>
	[Activity(Label = "Change Vehicle")]
	public class ChangeVehicleScreenActivity : BaseActivity
	{
		/// <summary>
		/// Set in OnCreate and read again when the driver saves.
		/// </summary>
		private AutoCompleteTextView _regoText;
		private EditText _odoText;
		private LogbookLocationInputFragment _locationInputFragment;

		/// <summary>
		/// Whether driving starts once the vehicle is changed.
		/// </summary>
		public bool StartDrive { get { return Intent.GetBooleanExtra("start_drive", false); } }

		protected override int LayoutResource { get { return Resource.Layout.ChangeVehicleScreen; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			var vehicleManager = Mvx.Resolve<IVehicleManager>();
			var commonFunctions = Mvx.Resolve<ICommonFunctions>();

			var currentVehicle = vehicleManager.CurrentVehicle;
			// With no current vehicle, both fields are left empty.
			FindViewById<TextView>(Resource.Id.LogbookCurrentVehicleRegoText).Text = currentVehicle?.Registration;
			FindViewById<TextView>(Resource.Id.LogbookCurrentVehicleOdoText).Text = currentVehicle == null ? null
				: commonFunctions.FormatOdometer(LocalisedDistance.ConvertKmForDisplayToUserLocale(currentVehicle.LastOdoReading, 2));

			_regoText = FindViewById<AutoCompleteTextView>(Resource.Id.LogbookNewVehicleAutoComplete);
			_odoText = FindViewById<EditText>(Resource.Id.LogbookNewVehicleOdoText);
			// Suggestions are the regos of every vehicle the vehicle manager returns.
			_regoText.Adapter = new ArrayAdapter<string>(this, Resource.Layout.autocomplete_list_item, vehicleManager.GetRegoForAllVehicles());
			_regoText.ItemClick += delegate
			{
				// This runs only when a suggestion is picked, not when a rego is typed. A rego
				// with no vehicle behind it leaves the odometer as the driver entered it.
				var vehicle = vehicleManager.GetVehicleByRegistration(_regoText.Text);
				if (vehicle != null)
					new AutoPopulateDistanceReading(this, vehicle.DepotId, _odoText, null, null, false).Execute();
			};

			_locationInputFragment = LogbookLocationInputFragment.NewInstance(GetString(Resource.String.location), true);
			SupportFragmentManager.BeginTransaction().Replace(Resource.Id.ChangeVehicle_LocationInputFragment, _locationInputFragment).Commit();

			var saveButton = FindViewById<Button>(Resource.Id.LogbookSubmitButton);
			// currentVehicle is captured when the screen is created, so saving uses the vehicle
			// shown at that moment.
			saveButton.Click += delegate { SaveVehicle(saveButton, currentVehicle); };
			FindViewById<Button>(Resource.Id.ChangeVehicleCancelButton).Click += delegate { Finish(); };
		}

		private void SaveVehicle(Button saveButton, VehicleModel currentVehicle)
		{
			string odoError;
			// All three checks run before the early return, so every invalid field shows its error
			// at the same time. A valid field has its error cleared to null.
			_regoText.Error = string.IsNullOrEmpty(_regoText.Text) ? GetString(Resource.String.NewVehicleRegoEmptyMessageTextUs) : null;
			_odoText.Error = ViewHelper.ValidateOdometerValue(this, _odoText.Text, out odoError) ? null : odoError;
			_locationInputFragment.EditText.Error = string.IsNullOrEmpty(_locationInputFragment.Text) ? GetString(Resource.String.LocationEnterHintText) : null;
			if (_regoText.Error != null || _odoText.Error != null || _locationInputFragment.EditText.Error != null)
				return;

			// A known rego reuses its model, but only when the lookup returns a VehicleModel; in
			// every other case a new VehicleModel is built from the typed rego.
			var newVehicle = Mvx.Resolve<IVehicleManager>().GetVehicleByRegistration(_regoText.Text) as VehicleModel ?? new VehicleModel(_regoText.Text, null);
			// The value has already passed validation; a null parse result still falls back to 0
			// km.
			newVehicle.LastOdoReading = LocalisedDistance.ConvertToKmFromUserInput(Mvx.Resolve<ICommonFunctions>().ParseOdometerReading(_odoText.Text) ?? 0);
			var time = new System.DateTimeOffset(Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc).ToUnixTimeMilliseconds();
			// The location has zero coordinates and carries only the typed text, stamped with the
			// time manager's UTC now in Unix milliseconds.
			var location = new DeviceLocation(0, 0, time, null, _locationInputFragment.Text, 0, 0, null);

			new ChangeVehicleTask(this, saveButton, currentVehicle, newVehicle, location).Execute();
		}
	}
}
