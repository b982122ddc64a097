/*
 * Exposes a day-view screen's context, edit state and entry removal by id.
 */
using Android.Content;

namespace MelreNex.Android.US.Activities {
	public interface ILogbookEditableDayViewScreenActivity {
		Context Context { get; }
		bool IsInEditMode { get; }
		void RemoveEntry(string id);
		bool AllowRemoveEntry { get; }
	}
}
