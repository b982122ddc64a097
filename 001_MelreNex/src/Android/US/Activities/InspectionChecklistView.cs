using Android.App;
using Android.Support.V7.App;
using MelreNex.Core.US.Models;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// An inspection's checklist: each item passed, failed or not applicable.
	/// </summary>
	[Activity(Label = "Inspection")]
	public class InspectionChecklistView : BaseActivity, IInspectionChecklistActivity
	{
		/// <summary>
		/// The inspection to show; null starts a new one.
		/// </summary>
		public static InspectionDetails ExistingInspectionViewModel { get; set; }

		public AppCompatActivity ActivityContext { get; set; }

		public bool HasAnyItemBeenMarkedAsFailure { private get; set; }

		protected override int LayoutResource { get { return Resource.Layout.InspectionChecklistScreen; } }
	}
}
