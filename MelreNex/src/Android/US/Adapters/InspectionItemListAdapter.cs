/*
 * Lists the items of an inspection checklist and lets the driver set each item's result. Items
 * starts empty. LoadItems fetches either the stored inspection's items through the vehicle
 * inspection manager or the bundled US checklist JSON, and SetItems installs the list and redraws
 * the rows. ChooseResult opens a picker whose choice writes one of the Results codes into the
 * item, recomputes the failure flag on the hosting activity, and redraws. The hosting activity
 * must implement IInspectionChecklistActivity, since ChooseResult casts the context to it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using MelreNex.Android.US.Activities;
using MelreNex.Core.US.Managers.Interfaces;
using MelreNex.Core.US.Models;
using MvvmCross.Platform;
using Newtonsoft.Json;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace MelreNex.Android.US.Adapters
{
	/// <summary>
	/// The items of an inspection's checklist, a row each with its result: those of a stored
	/// inspection, or the US checklist for a new one.
	/// </summary>
	public class InspectionItemListAdapter : BaseAdapter<InspectionItem>
	{
		/// <summary>
		/// These are the stored result codes, in the same order as the picker's rows, so a tapped
		/// row's index selects the code here: row 1 stores "FAIL".
		/// </summary>
		private static readonly string[] Results = { "PASS", "FAIL", "N/A" };

		private readonly Activity _context;
		private readonly InspectionDetails _existingInspection;

		public InspectionItemListAdapter(Activity context, InspectionDetails existingInspection)
		{
			_context = context;
			_existingInspection = existingInspection;
		}

		/// <summary>
		/// Empty until SetItems runs, so Count is 0 and no rows are drawn before loading finishes.
		/// </summary>
		public List<InspectionItem> Items { get; private set; } = new List<InspectionItem>();

		public override int Count => Items.Count;

		public override InspectionItem this[int position] => Items[position];

		public override long GetItemId(int position) => position;

		/// <summary>
		/// Read off the UI thread by InspectionItemListViewInitTask.
		/// </summary>
		public List<InspectionItem> LoadItems()
		{
			// A stored inspection takes precedence over the bundled checklist. The cast requires
			// the manager to return a List.
			if (_existingInspection != null)
				return (List<InspectionItem>)Mvx.Resolve<ILogbookVehicleInspectionManager>().GetAllLocalInspectionItems(_existingInspection.Id);

			// The raw resource holds the whole item list as JSON. The using disposes the reader,
			// and with it the resource stream.
			using (var reader = new StreamReader(_context.Resources.OpenRawResource(Resource.Raw.checklist_us)))
				return JsonConvert.DeserializeObject<List<InspectionItem>>(reader.ReadToEnd());
		}

		public void SetItems(List<InspectionItem> items)
		{
			Items = items;
			NotifyDataSetChanged();
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var row = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.InspectionListItem, parent, false);
			row.FindViewById<TextView>(Resource.Id.InspectionTitleText).Text = Items[position].Title;
			row.FindViewById<TextView>(Resource.Id.InspectionStatusButton).Text = ResultText(Items[position].InspectionResult);
			return row;
		}

		/// <summary>
		/// Asks for the item's result: pass, fail or not applicable.
		/// </summary>
		public void ChooseResult(int position)
		{
			new AlertDialog.Builder(_context)
				.SetTitle(Items[position].Title)
				.SetItems(Results.Select(ResultText).ToArray(), (s, e) =>
				{
					// The failure flag is recomputed over every item, so switching the only failed
					// item to pass or N/A clears it.
					Items[position].InspectionResult = Results[e.Which];
					((IInspectionChecklistActivity)_context).HasAnyItemBeenMarkedAsFailure = Items.Any(i => i.InspectionResult == "FAIL");
					NotifyDataSetChanged();
				})
				.Show();
		}

		private string ResultText(string result)
		{
			// Any code other than PASS or FAIL, including an unset null result, is shown as not
			// applicable.
			return result == "PASS" ? _context.GetString(Resource.String.pass)
				: result == "FAIL" ? _context.GetString(Resource.String.fail)
				: _context.GetString(Resource.String.NotApplicableText);
		}
	}
}
