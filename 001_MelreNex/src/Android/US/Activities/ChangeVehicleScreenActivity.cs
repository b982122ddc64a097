using Android.App;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// Changes the driver's vehicle, before a drive or during the day.
	/// </summary>
	[Activity(Label = "Change Vehicle")]
	public class ChangeVehicleScreenActivity : BaseActivity
	{
		/// <summary>
		/// Whether driving starts once the vehicle is changed.
		/// </summary>
		public bool StartDrive { get { return Intent.GetBooleanExtra("start_drive", false); } }

		protected override int LayoutResource { get { return Resource.Layout.ChangeVehicleScreen; } }
	}
}
