/*
 * Lists an inspection's items through InspectionItemListAdapter, and
 * InspectionItemListViewInitTask fills the list once the adapter is attached. For a new
 * inspection, tapping an item goes to the adapter's ChooseResult, and submitting builds an
 * InspectionDetails from the intent's extras and the adapter's items.
 * HasAnyItemBeenMarkedAsFailure is set from outside this class and decides whether the result is
 * PASS or FAIL. An existing inspection comes from the static property or, when that is null, from
 * the last stored inspection, and its submit button is hidden.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using MelreNex.Android.US.Adapters;
using MelreNex.Android.US.ViewControllers;
using MelreNex.Core.US.Enums;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MelreNex.Core.US.Utils;
using MelreNex.Core.US.Utils.Interfaces;
using MelreNex.US.Driver;
using MelreNex.US.Time;
using MvvmCross.Platform;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// An inspection's checklist: each item passed, failed or not applicable. A new inspection is
	/// saved on submit; an existing one is only shown.
	/// </summary>
	[Activity(Label = "Inspection")]
	public class InspectionChecklistView : BaseActivity, IInspectionChecklistActivity
	{
		/// <summary>
		/// The inspection to show; null starts a new one.
		/// </summary>
		public static InspectionDetails ExistingInspectionViewModel { get; set; }

		/// <summary>
		/// Set to this in OnCreate.
		/// </summary>
		public AppCompatActivity ActivityContext { get; set; }

		/// <summary>
		/// Other code can only write this; SubmitInspection is the only place that reads it.
		/// </summary>
		public bool HasAnyItemBeenMarkedAsFailure { private get; set; }

		private InspectionItemListAdapter _adapter;

		protected override int LayoutResource { get { return Resource.Layout.InspectionChecklistScreen; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			ActivityContext = this;

			var isNewInspection = Intent.GetBooleanExtra("new_inspection", false);
			// For an existing inspection the value can still be null, and the rego then falls back
			// to the intent's "registration" extra.
			var existingInspection = isNewInspection ? null : ExistingInspectionViewModel ?? Mvx.Resolve<ILogbookVehicleInspectionManager>().GetLastInspectionDetails();
			FindViewById<TextView>(Resource.Id.InspectionRegoText).Text = existingInspection?.RegistrationPlate ?? Intent.GetStringExtra("registration");

			var itemList = FindViewById<ListView>(Resource.Id.InspectionItemList);
			_adapter = new InspectionItemListAdapter(this, existingInspection);
			itemList.Adapter = _adapter;

			var submitButton = FindViewById<Button>(Resource.Id.InspectionSubmitButton);
			if (isNewInspection)
			{
				// Only a new inspection accepts taps and submits.
				itemList.ItemClick += (s, e) => _adapter.ChooseResult(e.Position);
				submitButton.Click += delegate { SubmitInspection(); };
			}
			else
			{
				submitButton.Visibility = ViewStates.Gone;
			}

			new InspectionItemListViewInitTask(_adapter).Execute();
		}

		/// <summary>
		/// The odometer comes in the user's unit and is stored in kilometres; SaveInspectionDataTask
		/// closes the screen once the inspection is stored.
		/// </summary>
		private void SubmitInspection()
		{
			// A missing or unparsable "odo" extra becomes 0.
			var odo = Mvx.Resolve<ICommonFunctions>().ParseOdometerReading(Intent.GetStringExtra("odo")) ?? 0;
			// The category is taken from the first item, or null when the list is empty. The
			// overall result is FAIL if any item was flagged as a failure, and PASS otherwise.
			var inspection = new InspectionDetails
			{
				DriverId = Mvx.Resolve<IDriverManager>().CurrentDriver?.DepotId,
				RegistrationPlate = Intent.GetStringExtra("registration"),
				Trailer = Intent.GetStringExtra("trailer"),
				Odo = LocalisedDistance.ConvertToKmFromUserInput(odo),
				Location = Intent.GetStringExtra("location"),
				Category = _adapter.Items.Count > 0 ? _adapter.Items[0].Category : null,
				OverallResult = HasAnyItemBeenMarkedAsFailure ? "FAIL" : "PASS",
				CreatedTimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTimeUtc,
				Status = InspectionSendingStatus.New
			};

			// Disabled so that a second tap cannot start another save while the task runs.
			FindViewById<Button>(Resource.Id.InspectionSubmitButton).Enabled = false;
			new SaveInspectionDataTask(this, inspection, _adapter.Items).Execute();
		}
	}
}
