using Android.Support.V7.App;

namespace MelreNex.Android.US.Activities
{
	/// <summary>
	/// Flags for use in the fragment.
	/// </summary>
	public interface IInspectionChecklistActivity
	{
		/// <summary>
		/// The fragment reaches the hosting activity through this property.
		/// </summary>
		AppCompatActivity ActivityContext { get; set; }

		// Some types will need to have a separate flag for this: basically, anything with a checkbox.
		bool HasAnyItemBeenMarkedAsFailure { set; }
	}
}
